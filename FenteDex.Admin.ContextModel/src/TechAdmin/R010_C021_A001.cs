/*
 * A link row between an A001 file and a C021 vehicle, told apart by R010_ChaveID. The virtual
 * navigations let EF6 lazy-load both ends.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using FenteDex.Framework.InfraStandard;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class R010_C021_A001
    {
        #region Propriedades de estância
        public int A001_ID { get; set; }
		public int C021_ID { get; set; }
		/// <summary>
		/// This is part of the composite key, so it must be non-null.
		/// </summary>
		public string R010_ChaveID { get; set; }
        #endregion

        #region Already done relations
        public virtual A001_Arquivos A001_Arquivos { get; set; }
		public virtual C021_Veiculos C021_Veiculos { get; set; }
		#endregion

    }
}
