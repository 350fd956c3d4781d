/*
 * Entity for an AX001_RamosAtividade row: key, description and a boolean flag, with collections of
 * the C003 and R016 rows that point at it through AX001_Id. Both collections start as empty sets,
 * so a new instance can take children before it is saved.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration.Configuration;
using FenteDex.Admin.ContextModel.TechAdmin;

// ReSharper disable once CheckNamespace
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class AX001_RamosAtividade
    {
        public AX001_RamosAtividade()
        {
            C003_EntidadesDeRelacionamentos = new HashSet<C003_EntidadesDeRelacionamentos>();
            R016_C042xAX001 = new HashSet<R016_C042xAX001>();
        }
        public int AX001_Id { get; set; }
        public string AX001_Descricao { get; set; }
        public bool AX001_PossuiPropriedade { get; set; }

        public virtual ICollection<C003_EntidadesDeRelacionamentos> C003_EntidadesDeRelacionamentos { get; set; }
        public virtual ICollection<R016_C042xAX001> R016_C042xAX001 { get; set; }
    }
}
