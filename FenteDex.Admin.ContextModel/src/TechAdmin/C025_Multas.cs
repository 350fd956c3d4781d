/*
 * Plain data for one C025_Multas row: IDs of related C003, C021 and S025 rows, three dates, a
 * checked flag, points, an amount and an observation. Virtual navigations lead to those rows and
 * to its R002_C025_A001 links.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public partial class C025_Multas
    {
        public C025_Multas()
        {
            // Starting with an empty set keeps the collection non-null on a new instance, so links
            // can be added before the row is saved or loaded.
            this.R002_C025_A001 = new HashSet<R002_C025_A001>();
        }

        public int C003_ID { get; set; }
        public int C021_ID { get; set; }
        public int C025_ID { get; set; }
        public DateTime C025_Data_Autuacao { get; set; }
        public DateTime C025_Data_Movimento { get; set; }
        public DateTime C025_Data_Vencimento { get; set; }
        public bool C025_IsConferido { get; set; }
        public string C025_Observacao { get; set; }
        public int C025_Pontos { get; set; }
        public decimal C025_Valor { get; set; }
        public int S025_ID { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual C021_Veiculos C021_Veiculos { get; set; }
        public virtual S025_TiposDeMultas S025_TiposDeMultas { get; set; }
        public virtual ICollection<R002_C025_A001> R002_C025_A001 { get; set; }
    }
}
