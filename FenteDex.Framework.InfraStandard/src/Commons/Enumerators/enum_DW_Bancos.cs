/*
 * Lists banks, each with a display label read through the Enums attribute and, for most, an
 * embedded logo resource path. Each logo file name is the member's value padded to three digits.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Bancos que efetuaram parceria
    /// </summary> 
    public enum enum_DW_Bancos
    {
        [Enums(display = "Nenhum")]
        nenhum = 0,

        /// <summary>
        /// For example, brasil = 1 uses logo file 001.jpg, and santander = 33 uses 033.jpg.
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

        [Enums(display = "Sicredi", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Bancos.748.jpg")]
        sicredi = 748,

        // Names used by the callers, as new values after the existing ones.
        [Enums(display = "Cecred")]
        eCecredSC = 85,
        /// <summary>
        /// eCecredSC above and these two members carry no caminhoImagem; 9001 and 9002 also fall
        /// outside the numbering used by the members above.
        /// </summary>
        [Enums(display = "eLiquidezBP")]
        eLiquidezBP = 9001,
        [Enums(display = "eSicredRedecam")]
        eSicredRedecam = 9002,
    }
}
