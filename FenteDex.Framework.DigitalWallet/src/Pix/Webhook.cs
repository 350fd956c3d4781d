/*
 * Describes the messages for managing the webhook tied to a Pix key. Cancel, configure and show
 * each bind to /webhook/{chave} under scope webhook.read webhook.write, using DELETE, PUT and GET
 * respectively. Each sends chave as the required path value and client_id as a header. Configuring
 * also sends webhookUrl in the body. The callback type's WalletAttribute names only a service,
 * with no verb or URL, and the show response returns the key, creation value and URL.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix;


/// <summary>
/// Detalhe da requisição de Cancelar webhook.
/// </summary>
[WalletAttribute(enum_DW_Services.PIX_WebhookCancelar, scope = "webhook.read webhook.write", verb = enum_Verbs.DELETE, prametersUrl = "/webhook/{chave}")]
public class CancelarWebhook
{
    /// <summary>
    /// No property is tagged for the body, so the path key and header are all this request carries.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.Url)]
    [Required]
    public string chave { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Headers)]
    [DefaultValue("")]
    public string client_id { get; set; }
}

/// <summary>
/// Detalhe da requisição de configurar webhook.
/// </summary>
[WalletAttribute(enum_DW_Services.PIX_WebhookConfigurar, scope = "webhook.read webhook.write", verb = enum_Verbs.PUT, prametersUrl = "/webhook/{chave}")]
public class ConfigurarWebhook
{
    [ParametersAttribute(enum_DW_Parameters.Url)]
    [Required]
    public string chave { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Headers)]
    [DefaultValue("")]
    public string client_id { get; set; }

    /// <summary>
    /// The only body field among the webhook requests; Required makes a null URL fail validation.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.Body)]
    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string webhookUrl { get; set; }
}

/// <summary>
/// Detalhe do retorno do CallBack de configurar webhook.
/// </summary>
[WalletAttribute(enum_DW_Services.PIX_WebhookConfigurarCallback)]
public class ConfigurarWebhook_CallBack
{
    /// <summary>
    /// Not initialized, so it stays null unless the incoming callback JSON fills it.
    /// </summary>
    public Pix[] pix { get; set; }
}

/// <summary>
/// Detalhe da requisição de exibir webhook.
/// </summary>
[WalletAttribute(enum_DW_Services.PIX_WebhookExibir, scope = "webhook.read webhook.write", verb = enum_Verbs.GET, prametersUrl = "/webhook/{chave}")]
public class ExibirWebhookReq
{
    /// <summary>
    /// Same path and header shape as the cancel request, differing only in the verb given by the
    /// attribute.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.Url)]
    [Required]
    public string chave { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Headers)]
    [DefaultValue("")]
    public string client_id { get; set; }
}

/// <summary>
/// Detalhe do retorno do exibir webhook.
/// </summary>
public class ExibirWebhookResp
{
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string chave { get; set; }

    /// <summary>
    /// Typed as a plain string rather than a DateTime.
    /// </summary>
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string criacao { get; set; }

    /// <summary>
    /// Only webhookUrl is Required in this reply; chave and criacao may be absent.
    /// </summary>
    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string webhookUrl { get; set; }
}
