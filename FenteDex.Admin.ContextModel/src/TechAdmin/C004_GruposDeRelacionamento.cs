/*
 * Holds one C004 row: its identity key, its description and the C003 rows that point to it through
 * C004_ID.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;

    public class C004_GruposDeRelacionamento
    {
        public C004_GruposDeRelacionamento()
        {
            // Starting with an empty set lets callers add C003 rows to a new instance without a
            // null check.
            this.C003_EntidadesDeRelacionamentos = new HashSet<C003_EntidadesDeRelacionamentos>();
	    }

        public string C004_Descricao { get; set; }

        public int C004_ID { get; set; }

        public virtual ICollection<C003_EntidadesDeRelacionamentos> C003_EntidadesDeRelacionamentos { get; set; }
    }
}
