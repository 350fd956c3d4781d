using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Bancos que efetuaram parceria
    /// </summary> 
    public enum enum_DW_Bancos
    {
        /// <summary>
        /// Each value is the bank's numeric code. The image resource name uses that code padded to
        /// three digits, so santander = 33 points to "033.jpg".
        /// </summary>
        [Enums(display = "Nenhum")]
        nenhum = 0,

        /// <summary>
        /// caminhoImagem is a dotted resource name under the assembly namespace. The final segment
        /// must match the bank value padded to three digits.
        /// </summary>
        [Enums(display = "Brasil", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.001.jpg")]
        brasil = 1,

        [Enums(display = "Santander", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.033.jpg")]
        santander = 33,

        [Enums(display = "Caixa", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.104.jpg")]
        caixa = 104,

        [Enums(display = "Bradesco", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.237.jpg")]
        bradesco = 237,

        [Enums(display = "Itau", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.341.jpg")]
        itau = 341,

        [Enums(display = "Sicoob", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.756.jpg")]
        sicoob = 756,

        /// <summary>
        /// Listed after 756 even though its value is lower. Order is irrelevant because the value
        /// is explicit.
        /// </summary>
        [Enums(display = "Sicredi", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.748.jpg")]
        sicredi = 748,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Enums(display = "Brasil", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.001.jpg")]
        BancoDoBrasil = brasil,
        [Enums(display = "Brasil", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.001.jpg")]
        Brasil = brasil,
        [Enums(display = "Bradesco", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.237.jpg")]
        Bradesco = bradesco,
        [Enums(display = "Caixa", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.104.jpg")]
        Caixa = caixa,
        [Enums(display = "Caixa", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.104.jpg")]
        CaixaEconomicaFederal = caixa,
        [Enums(display = "Nenhum")]
        Indefinido = nenhum,
        [Enums(display = "Nenhum")]
        Nenhum = nenhum,
        [Enums(display = "Itau", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.341.jpg")]
        Itau = itau,
        [Enums(display = "Itau", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.341.jpg")]
        eItau = itau,
        [Enums(display = "Santander", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.033.jpg")]
        Santander = santander,
        [Enums(display = "Santander", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.033.jpg")]
        eSantander = santander,
        [Enums(display = "Sicoob", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.756.jpg")]
        Sicoob = sicoob,
        [Enums(display = "Sicoob", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.756.jpg")]
        eSicoob = sicoob,
        [Enums(display = "Sicredi", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.748.jpg")]
        Sicredi = sicredi,
        [Enums(display = "Sicredi", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.748.jpg")]
        eSicredRS = sicredi,
        [Enums(display = "Cecred")]
        eCecredSC = 85,
        [Enums(display = "eLiquidezBP")]
        eLiquidezBP = 9001,
        [Enums(display = "eSicredRedecam")]
        eSicredRedecam = 9002,
    }
}
