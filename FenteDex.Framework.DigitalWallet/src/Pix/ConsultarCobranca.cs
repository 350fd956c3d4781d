/*
 * Describes the request and response for reading a single Pix charge. The request's
 * WalletAttribute binds it to the charge-read service with scope cob.read, a GET verb and the URL
 * template /cob/{txtid}. Each request property is tagged with where it goes: a header, the URL
 * path or the query string. The response mirrors the reply's JSON fields and nests Calendario,
 * Valor, Entidade, Loc, InformacaoAdicional and Pix objects.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix;

/// <summary>
/// Detalhe a Consultar a Cobrança na PIX
/// </summary>
[WalletAttribute(enum_DW_Services.PIX_CobrancaRead, scope = "cob.read", verb = enum_Verbs.GET, prametersUrl = "/cob/{txtid}")]

public class ConsultarCobranca_Req
{
    /// <summary>
    /// Tagged for the request headers, not the path, query string or body.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.Headers)]
    [DefaultValue("")]
    public string client_id { get; set; }

    /// <summary>
    /// Required path value; the template's only placeholder is {txtid}.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.Url)]
    [Required]
    public string txtId { get; set; }

    /// <summary>
    /// Nullable query value, so a caller may leave it unset.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.QueryString)]
    public int? revisao { get; set; }
}


/// <summary>
/// Detalhe de Resposta de Consultar a Cobrança na PIX.
/// </summary>
public class ConsultarCobranca_Resp
{
    [Required]
    public Calendario calendario { get; set; }

    /// <summary>
    /// Newtonsoft leaves this out when writing JSON if it is null or equals its DefaultValue; for a
    /// nullable enum only null can match, since the declared default is a string.
    /// </summary>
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
    /// devedor and loc carry no Required mark, unlike calendario and valor, so a validator accepts
    /// a reply without them.
    /// </summary>
    public Entidade devedor { get; set; }

    public Loc loc { get; set; }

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
    /// Not initialized, so it stays null unless the reply fills it.
    /// </summary>
    public Pix[] pix { get; set; }


    /// <summary>
    /// Creates an instance of the <see cref="ConsultarCobranca_Resp"/> class.
    /// This constructor is used to initialize a new instance of the <see cref="ConsultarCobranca_Resp"/> class.
    /// </summary>
    public ConsultarCobranca_Resp()
    {
    }
}
