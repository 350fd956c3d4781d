using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// The value 0 means no operator and has no image. Each other member points to a logo resource
    /// through caminhoImagem.
    /// </summary>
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

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Enums(display = "Ame", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.Ame.png")]
        Ame = ame,
        [Enums(display = "Cielo", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.Cielo.png")]
        Cielo = cielo,
        [Enums(display = "Nenhum")]
        Indefinido = nenhum,
        [Enums(display = "Nenhum")]
        Nenhum = nenhum,
        [Enums(display = "Mercado Pago", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.MercadoPago.png")]
        MercadoPago = mercadopago,
        [Enums(display = "PagSeguro", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.PagSeguro.png")]
        PagSeguro = pagseguro,
        [Enums(display = "PicPay", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.PicPay.png")]
        PicPay = picpay,
        [Enums(display = "PicPay", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.PicPay.png")]
        Picpay = picpay,
        [Enums(display = "Pix", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Operadoras.Pix.png")]
        Pix = pix,
        [Enums(display = "DebitMastercard")]
        DebitMastercard = 7,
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
