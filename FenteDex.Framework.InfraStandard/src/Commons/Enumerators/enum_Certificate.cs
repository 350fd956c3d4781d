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
        Cer,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Display(Name = "PFX")]
        eCerticadoPFX = Pfx,
        [Display(Name = "CRT")]
        eCertificadoCRT = Crt,
        [Display(Name = "KEY")]
        eCertificadoPrivateKey = Key,
        [Display(Name = "CSR")]
        eCertificadoRequisicaoAssinaturaCertificado = Csr,
        [Display(Name = "PRIVATE")]
        eCertificadoPrivate = 7,
    }
}
