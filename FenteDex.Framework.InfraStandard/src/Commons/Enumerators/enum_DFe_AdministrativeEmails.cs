namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    using System.ComponentModel.DataAnnotations;

    public enum enum_DFe_AdministrativeEmails {
        /// <summary>
        /// Implicit values 0 to 6 follow declaration order; Certificate is zero, the default.
        /// </summary>
        Certificate,
        Incidente,
        Backup,
        DFe,
        Boleto,
        Vendas,
        Faturas,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        Na = 7,
        TI = 8,
    }
}
