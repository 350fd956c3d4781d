/*
 * Describes the request and response for revising an existing Pix charge with a PATCH to
 * /cob/{txtid} under scope cob.read cob.write. The request accepts its status as an enum through
 * the write-only eStatus property and stores it in a private field. It exposes that status through
 * the read-only status property as the enum member's name, so the body carries it as text. Unlike
 * the create request, valor is optional here. The response mirrors the create response without the
 * QR code text.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix;

/// <summary>
/// Detalhe Requisição para Revisar a Cobrança.
/// </summary>
[WalletAttribute(enum_DW_Services.PIX_CobrancaRevisar, scope = "cob.read cob.write", verb = enum_Verbs.PATCH, prametersUrl = "/cob/{txtid}")]
public class RevisarCobranca_Req
{
    /// <summary>
    /// Backing field shared by eStatus and status. Until eStatus is given a value it holds
    /// default(enum_DW_Status_Pix), and status reports the name of that value.
    /// </summary>
    private enum_DW_Status_Pix _eStatus;

    [ParametersAttribute(enum_DW_Parameters.Url)]
    [Required]
    public string txtId { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Body)]
    public Calendario calendario { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Headers)]
    [DefaultValue("")]
    public string client_id { get; set; }

    /// <summary>
    /// Has no getter, so Newtonsoft cannot read it when serializing and it never appears in output;
    /// the value reaches the body only through status.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.Body)]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public enum_DW_Status_Pix? eStatus
    {
        set
        {
            // A null assignment is ignored, which keeps the earlier status instead of clearing it.
            if (value.HasValue)
            {
                _eStatus = value.Value;
            }
        }
    }


    [ParametersAttribute(enum_DW_Parameters.Body)]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string status
    {
        // Read-only and recomputed on every read from _eStatus, so callers set the status through
        // eStatus instead.
        get
        {
            // Returns the member name for the stored value, so a value whose member is named X
            // yields the string X. If no member has that value, Enum.GetName returns null, and
            // NullValueHandling.Ignore then leaves status out.
            return Enum.GetName(typeof(enum_DW_Status_Pix), _eStatus);
        }
    }

    [ParametersAttribute(enum_DW_Parameters.Body)]
    public Entidade devedor { get; set; }

    /// <summary>
    /// Optional in a revision, whereas the create request requires valor.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.Body)]
    public Valor valor { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Body)]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string chave { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Body)]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string solicitacaoPagador { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Body)]
    public InformacaoAdicional[] infoAdicionais { get; set; }


}


/// <summary>
/// Detalhe Resposta para Revisar a Cobrança.
/// </summary>
public class RevisarCobranca_Resp
{
    [Required]
    public Calendario calendario { get; set; }

    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public enum_DW_Status_Pix? status { get; set; }

    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string txid { get; set; }

    /// <summary>
    /// Present only in the reply; the revise request has no revisao property.
    /// </summary>
    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public int? revisao { get; set; }

    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string location { get; set; }

    public Entidade devedor { get; set; }

    [Required]
    public Valor valor { get; set; }

    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string chave { get; set; }

    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string solicitacaoPagador { get; set; }

    public InformacaoAdicional[] infoAdicionais { get; set; }


    /// <summary>
    /// Creates an instance of the <see cref="RevisarCobranca_Resp"/> class.
    /// This constructor is used to initialize a new instance of the <see cref="RevisarCobranca_Resp"/> class.
    /// </summary>
    public RevisarCobranca_Resp()
    {
    }


}
