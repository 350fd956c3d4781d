/*
 * Lists payment operators, each with an Enums display label. Values 1 to 6 also have a logo
 * resource under Logos.Operadoras, named after the display text without spaces: mercadopago shows
 * Mercado Pago and uses MercadoPago.png.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DW_Operadoras
    {
        [Enums(display = "Nenhum")]
        nenhum = 0,

        [Enums(display = "Pix", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.Pix.png")]
        pix = 1,

        [Enums(display = "Ame", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.Ame.png")]
        ame = 2,

        [Enums(display = "Mercado Pago", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.MercadoPago.png")]
        mercadopago = 3,

        [Enums(display = "PagSeguro", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.PagSeguro.png")]
        pagseguro = 4,

        [Enums(display = "PicPay", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.PicPay.png")]
        picpay = 5,

        [Enums(display = "Cielo", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.Cielo.png")]
        cielo = 6,

        // Names used by the callers, as new values after the existing ones.
        [Enums(display = "DebitMastercard")]
        DebitMastercard = 7,
        /// <summary>
        /// From DebitMastercard on, values 7 to 11 declare no caminhoImagem, only a label that
        /// matches the member name.
        /// </summary>
        [Enums(display = "PagamTech")]
        PagamTech = 8,
        [Enums(display = "SafraPay")]
        SafraPay = 9,
        [Enums(display = "Stone")]
        Stone = 10,
        [Enums(display = "Tectoy")]
        Tectoy = 11,
    }
}
