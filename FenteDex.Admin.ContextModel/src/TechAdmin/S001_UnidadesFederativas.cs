/*
 * Entity class for S001_UnidadesFederativas. It holds the columns configured in S001Configuration
 * and the municipalities that reference it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S001_UnidadesFederativas
    {
        #region Construtores

        public S001_UnidadesFederativas()
        {
            // An empty set lets callers add municipalities to a new instance without a null check.
            this.C001_Municipios = new HashSet<C001_Municipios>();
        }

        #endregion

        #region Propriedades

        public string S001_Nome { get; set; }
        public string S001_Sigla { get; set; }
        /// <summary>
        /// Nullable to match the optional column set in S001Configuration.
        /// </summary>
        public long? S001_Codigo { get; set; }
        public bool S001_IsNFeContigencia { get; set; }

        #endregion

        #region Relacionamentos

        public virtual ICollection<C001_Municipios> C001_Municipios { get; set; }

        #endregion

        #region Métodos

        public override string ToString()
        {
            // Shows the name, which is required and unique once saved, or null on an instance
            // whose name was never set.
            return this.S001_Nome;
        }

        #endregion
    }
}
