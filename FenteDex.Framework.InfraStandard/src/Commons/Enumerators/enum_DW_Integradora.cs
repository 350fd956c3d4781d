/*
 * Lists integrators, each with an Enums display label; Techtef and Techpay also point at embedded
 * logo images.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DW_Integradora
    {
        [Enums(display = "Nenhum")]
        Nenhum = 0,

        [Enums(display = "Techtef", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Integradoras.Techtef.png")]
        Techtef = 1,

        [Enums(display = "Techpay", caminhoImagem = "FenteDex.Framework.InfraStandard.Logos.Integradoras.Techpay.png")]
        Techpay = 2,

        // Names used by the callers, as new values after the existing ones.
        [Enums(display = "Banco")]
        Banco = 3,
        /// <summary>
        /// Members from Banco down have only a label. Values 5 and 10 are not assigned, so casting
        /// either one yields an unnamed value.
        /// </summary>
        [Enums(display = "DigitSi")]
        DigitSi = 4,
        [Enums(display = "Pagarme")]
        Pagarme = 6,
        [Enums(display = "Pagseguro")]
        Pagseguro = 7,
        [Enums(display = "Pagveloz")]
        Pagveloz = 8,
        [Enums(display = "Positivo")]
        Positivo = 9,
        [Enums(display = "URL")]
        URL = 11,
        [Enums(display = "Wallet")]
        Wallet = 12,
    }
}
