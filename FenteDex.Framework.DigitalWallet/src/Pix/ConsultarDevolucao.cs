/*
 * Describes the request and response for reading one Pix refund by id. The request's
 * WalletAttribute binds it to the refund-read service with scope pix.read, a GET verb and the
 * template /pix/{e2eid}/devolucao/{id}. Its two placeholders match the two required URL-tagged
 * properties, and client_id goes in the headers.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix;

/// <summary>
/// Detalhe da requisição de Consultar uma Devolução por id.
/// </summary>
[WalletAttribute(enum_DW_Services.PIX_DevolucaoRead, scope = "pix.read", verb = enum_Verbs.GET, prametersUrl = "/pix/{e2eid}/devolucao/{id}")]
public class ConsultarDevolucao_Req
{
    [ParametersAttribute(enum_DW_Parameters.Headers)]
    [DefaultValue("")]
    public string client_id { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Url)]
    [Required]
    public string e2eid { get; set; }


    /// <summary>
    /// Second path value, for the {id} placeholder; e2eid above fills {e2eid}.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.Url)]
    [Required]
    public string id { get; set; }
}

/// <summary>
/// Detalhe do retorno do Consultar uma Devolução por id.
/// </summary>
public class ConsultarDevolucao_Resp
{
    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string id { get; set; }

    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string rtrId { get; set; }

    /// <summary>
    /// The refund amount is typed as a string, not a number, so it keeps the textual form given in
    /// the JSON.
    /// </summary>
    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string valor { get; set; }

    [Required]
    public Horario horario { get; set; }

    /// <summary>
    /// Only null is left out when writing, since an enum value never equals the string default.
    /// </summary>
    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public enum_DW_Status_Devolucao? status { get; set; }
}
