/*
 * Holds one C007 row: its description, its identity key, a decimal value and the R006 rows that
 * require it.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;

    public class C007_IndexadoresFinanceiros
    {
        public C007_IndexadoresFinanceiros()
        {
            // Empty set, so R006 rows can be added to a new instance without a null check.
            this.R006_SobreFinanceiro = new HashSet<R006_SobreFinanceiro>();
	    }

        public string C007_Descricao { get; set; }

        public int C007_ID { get; set; }

        public decimal C007_Valor { get; set; }

        public virtual ICollection<R006_SobreFinanceiro> R006_SobreFinanceiro { get; set; }
    }
}
