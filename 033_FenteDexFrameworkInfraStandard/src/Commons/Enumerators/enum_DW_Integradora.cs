using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// caminhoImagem is a dotted resource name rooted at the assembly namespace. Nenhum has no
    /// image.
    /// </summary>
    public enum enum_DW_Integradora
    {
        [Enums(display = "Nenhum")]
        Nenhum = 0,

        [Enums(display = "Techtef", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Integradoras.Techtef.png")]
        Techtef = 1,

        [Enums(display = "Techpay", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Integradoras.Techpay.png")]
        Techpay = 2
    }
}
