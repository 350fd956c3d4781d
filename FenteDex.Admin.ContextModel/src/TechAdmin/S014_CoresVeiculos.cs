/*
 * A color lookup row holding its description, its id and the vehicles that reference it.
 */
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S014_CoresVeiculos
    {
        #region Propriedades construtoras
        public S014_CoresVeiculos()
        {
            // Starting with an empty set lets code call Add on a new color's vehicles without a
            // null check.
            this.C021_Veiculos = new HashSet<C021_Veiculos>();
        }
        #endregion

        #region Propriedades de estância
        public string S014_Descricao { get; set; }
        public int S014_ID { get; set; }
        #endregion

        #region Already done relations
        public virtual ICollection<C021_Veiculos> C021_Veiculos { get; set; }
        #endregion

        /// <summary>
        /// Returns the description, so the color renders as its description wherever it is turned
        /// into text. The result is null when the description is unset.
        /// </summary>
        public override string ToString()
        {
            return this.S014_Descricao;
        }
    }
}
