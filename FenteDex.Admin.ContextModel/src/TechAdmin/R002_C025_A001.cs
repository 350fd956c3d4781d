/*
 * A link row between an A001 file and a C025 fine, told apart by R002_ChaveID. The virtual
 * navigations let EF6 lazy-load both ends.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using FenteDex.Framework.InfraStandard;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class R002_C025_A001
    {
        #region Propriedades de estância
        public int A001_ID { get; set; }
		public int C025_ID { get; set; }
		/// <summary>
		/// This is part of the composite key, so it must be non-null.
		/// </summary>
		public string R002_ChaveID { get; set; }
        #endregion

        #region Already done relations
        public virtual A001_Arquivos A001_Arquivos { get; set; }
		public virtual C025_Multas C025_Multas { get; set; }
        #endregion

    }
}
