/*
 * Entity for a cloud backup server row, holding a name, a URL and a time value, plus the C003 rows
 * that reference it.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C020_ServidoresBackupCloud
    {
        public C020_ServidoresBackupCloud()
        {
            // Starting with an empty set lets code add related C003 rows to a new instance without
            // a null check.
            C003_EntidadesDeRelacionamentos = new HashSet<C003_EntidadesDeRelacionamentos>();
        }
        public DateTime C020_Horario { get; set; }
        public int C020_ID { get; set; }
        public string C020_Nome { get; set; }
        public string C020_Url { get; set; }

        public virtual ICollection<C003_EntidadesDeRelacionamentos> C003_EntidadesDeRelacionamentos { get; set; }
        public override string ToString() => C020_Nome;
    }
}
