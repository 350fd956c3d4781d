/*
 * Describes the query for listing Pix entries and its reply. The request's WalletAttribute points
 * the list service at GET /pix with scope pix.read. Apart from the client_id header, every
 * property is tagged as a query-string value. inicio and fim are the required bounds, while txId,
 * cpf, cnpj, status and the two paging values are optional. The reply holds a Parametro object
 * plus arrays of Pix and Cobranca records.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix;

/// <summary>
/// Detalhe da requisição de Consultar Lista de Cobranças.
/// </summary>
[WalletAttribute(enum_DW_Services.PIX_CobrancaLista, scope = "pix.read", verb = enum_Verbs.GET, prametersUrl = "/pix")]

public class ConsultarListaCobranca_Req
{
    [ParametersAttribute(enum_DW_Parameters.Headers)]
    [DefaultValue("")]
    public string client_id { get; set; }

    /// <summary>
    /// Optional filter with no JsonProperty settings, so Newtonsoft's defaults apply to it and a
    /// null value is not skipped.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.QueryString)]
    public string txId { get; set; }

    /// <summary>
    /// Start of the period; Required makes a null inicio fail validation, and fim below follows the
    /// same rule.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.QueryString)]
    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? inicio { get; set; }

    [ParametersAttribute(enum_DW_Parameters.QueryString)]
    [Required]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? fim { get; set; }

    /// <summary>
    /// cpf and cnpj are separate optional filters; nothing here prevents setting both.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.QueryString)]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string cpf { get; set; }

    [ParametersAttribute(enum_DW_Parameters.QueryString)]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public string cnpj { get; set; }

    [ParametersAttribute(enum_DW_Parameters.QueryString)]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public enum_DW_Status_Pix? status { get; set; }

    /// <summary>
    /// Page number and page size for the listing; both are nullable, so either may be left out.
    /// </summary>
    [ParametersAttribute(enum_DW_Parameters.QueryString)]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public int? paginacao_paginaAtual { get; set; }

    [ParametersAttribute(enum_DW_Parameters.QueryString)]
    [DefaultValue("")]
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
    public int? paginacao_itensPorPagina { get; set; }
}

/// <summary>
/// Detalhe da resposta de Consultar Lista de Cobranças.
/// </summary>
public class ConsultarListaCobranca_Resp
{
    /// <summary>
    /// All three reply members are Required, so a validator rejects a reply missing any of them.
    /// </summary>
    [Required]
    public Parametro parametros { get; set; }

    [Required]
    public Pix[] pix { get; set; }

    [Required]
    public Cobranca[] cob { get; set; }
}
