namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    using System.ComponentModel.DataAnnotations;

    public enum enum_Certificate {
        /// <summary>
        /// Display names give the upper-case format label without a dot; values follow declaration
        /// order.
        /// </summary>
        [Display(Name = "PEM")]
        Pem,
        [Display(Name = "CSR")]
        Csr,
        [Display(Name = "KEY")]
        Key,
        [Display(Name = "PFX")]
        Pfx,
        [Display(Name = "CRT")]
        Crt,
        [Display(Name = "P12")]
        P12,
        [Display(Name = "CER")]
        Cer
    }
}
