/*
 * Charge payload tagged by the Wallet attribute with enum_DW_Services.PIX_RecuperarPayload_Req.
 * Its members mirror Cobranca's but carry no Json.NET attributes, so null handling falls to the
 * serializer's settings, and revisao and status are non-nullable, so they default to 0 and the
 * enum's zero value rather than null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix
{
    [Wallet(enum_DW_Services.PIX_RecuperarPayload_Req)]
    public class RecuperarPayload
    {
        [Required]
        public string txid { get; set; }

        [Required]
        public Int32 revisao { get; set; }

        [Required]
        public Calendario calendario { get; set; }

        [Required]
        public enum_DW_Status_Pix status { get; set; }

        public Entidade devedor { get; set; }

        [Required]
        public Valor valor { get; set; }

        [Required]
        public string chave { get; set; }

        public string solicitacaoPagador { get; set; }

        public InformacaoAdicional[] infoAdicionais { get; set; }
    }
}
