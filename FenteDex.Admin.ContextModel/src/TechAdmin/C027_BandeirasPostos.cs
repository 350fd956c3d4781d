/*
 * Plain data for one C027_BandeirasPostos row, along with the C003 rows that point at it through
 * C027_ID.
 */
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public partial class C027_BandeirasPostos
    {
        public C027_BandeirasPostos()
        {
            // The empty set keeps the collection non-null on every new instance.
            this.C003_EntidadesDeRelacionamentos = new HashSet<C003_EntidadesDeRelacionamentos>();
        }

        public int C027_ID { get; set; }
        public string C027_Nome { get; set; }

        public virtual ICollection<C003_EntidadesDeRelacionamentos> C003_EntidadesDeRelacionamentos { get; set; }
    }
}
