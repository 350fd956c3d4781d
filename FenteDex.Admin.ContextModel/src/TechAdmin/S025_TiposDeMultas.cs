/*
 * A fine type lookup row holding its description, its id, its points value and the fines that
 * reference it.
 */
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S025_TiposDeMultas
    {
        #region Propriedades construtoras
        public S025_TiposDeMultas()
        {
            // Starting with an empty set lets code call Add on a new type's fines without a null
            // check.
            this.C025_Multas_Filhas = new HashSet<C025_Multas>();
        }
        #endregion

        #region Propriedades de estância
        public string S025_Descricao { get; set; }
        public int S025_ID { get; set; }
        public int S025_Pontos { get; set; }
        #endregion

        #region Already done relations
        public virtual ICollection<C025_Multas> C025_Multas_Filhas { get; set; }
        #endregion

        /// <summary>
        /// Returns the description, so the fine type renders as its description wherever it is
        /// turned into text. The result is null when the description is unset.
        /// </summary>
        public override string ToString()
        {
            return this.S025_Descricao;
        }
    }
}
