/*
 * Describes the request for reading one Pix entry: a GET to /pix/{e2eid} under scope pix.read,
 * with client_id sent as a header and the required e2eid as the path value.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix;

/// <summary>
/// Detalhe da requisição de Consultar Pix.
/// </summary>
[WalletAttribute(enum_DW_Services.PIX_PixRead, scope = "pix.read", verb = enum_Verbs.GET, prametersUrl = "/pix/{e2eid}")]
public class ConsultarPix_Req
{
    [ParametersAttribute(enum_DW_Parameters.Headers)]
    [DefaultValue("")]
    public string client_id { get; set; }

    [ParametersAttribute(enum_DW_Parameters.Url)]
    [Required]
    public string e2eid { get; set; }
}
