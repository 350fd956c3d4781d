/*
 * Describes the request and response for creating a Pix charge. The request's WalletAttribute
 * binds it to the create service with a PUT to /cob/{txtid} and the combined scope cob.read
 * cob.write. txtId fills the path and client_id goes in the headers. All other request properties
 * are tagged as body content. The response repeats the charge fields and adds status, revision,
 * location and QR code image text.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix;

/// <summary>
/// Detalhe Requisição para Cria Cobrança.
/// </summary>
[WalletAttribute(enum_DW_Services.PIX_CobrancaCreate, scope = "cob.read cob.write", verb = enum_Verbs.PUT, prametersUrl = "/cob/{txtid}")]
public class CriaCobranca_Req
{
    /// <summary>
    /// The caller supplies the charge id in the path rather than taking it from the reply.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.Url)]
    [Required]
    public string txtId { get; set; }

    /// <summary>
    /// calendario and devedor are optional body fields, while valor is required.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.Body)]
    public Calendario calendario { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Headers)]
    [DefaultValue("")]
    public string client_id { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Body)]
    public Entidade devedor { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Body)]
    [Required]
    public Valor valor { get; set; }

    /// <summary>
    /// Omitted from the JSON body when null or equal to its DefaultValue, per the JsonProperty
    /// settings.
    /// </summary>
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
/// Detalhe Resposta para Cria Cobrança.
/// </summary>
public class CriaCobranca_Resp
{
    /// <summary>
    /// Required here is a DataAnnotations check; Newtonsoft does not enforce it and leaves the
    /// property null when the reply lacks it.
    /// </summary>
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

    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public int? revisao { get; set; }

    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string location { get; set; }

    /// <summary>
    /// Only the creation reply carries this field; the read and revise replies have none.
    /// </summary>
    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string textoImagemQRcode { get; set; }

    /// <summary>
    /// devedor and infoAdicionais are the reply's only object fields without a Required mark.
    /// </summary>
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
    /// Creates an instance of the <see cref="CriaCobranca_Resp"/> class.
    /// This constructor is used to initialize a new instance of the <see cref="CriaCobranca_Resp"/> class.
    /// </summary>
    public CriaCobranca_Resp()
    {
    }
}
