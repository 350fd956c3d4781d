/*
 * Holds one C005 row's identity and contact values plus the R003 rows linking it to C003 entities,
 * and prints as its name.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;

    public class C005_SobreResponsaveis
    {
        public C005_SobreResponsaveis()
        {
            // Initialized empty so links can be added to a new instance before it is saved.
            this.R003_SobreResponsaveis_EntidadesDeRelacionamentos = new HashSet<R003_SobreResponsaveis_EntidadesDeRelacionamentos>();
	    }

        public string C005_Celular { get; set; }

        public string C005_CPF { get; set; }

        public DateTime C005_DataNascimento { get; set; }

        public string C005_Nome { get; set; }

        public string C005_RG { get; set; }

        public string C005_Telefone { get; set; }

        public virtual ICollection<R003_SobreResponsaveis_EntidadesDeRelacionamentos> R003_SobreResponsaveis_EntidadesDeRelacionamentos { get; set; }
    	public override string ToString()
		{
			// Returns null when C005_Nome has not been set, as on a freshly constructed instance.
			return C005_Nome;
		}
	}
}
