/*
 * A fuel type lookup row holding its description, its id and the vehicle models that reference it.
 */
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S015_TiposDeCombustiveisVeiculos
    {
        #region Propriedades construtoras
        public S015_TiposDeCombustiveisVeiculos()
        {
            // Starting with an empty set lets code call Add on a new fuel type's models without a
            // null check.
            this.C039_ModelosDeVeiculos = new HashSet<C039_ModelosDeVeiculos>();
        }
        #endregion

        #region Propriedades de estância
        public string S015_Descricao { get; set; }
        public int S015_ID { get; set; }
        #endregion

        #region Already done relations
        public virtual ICollection<C039_ModelosDeVeiculos> C039_ModelosDeVeiculos { get; set; }
        #endregion

        /// <summary>
        /// Returns the description, so the fuel type renders as its description wherever it is
        /// turned into text. The result is null when the description is unset.
        /// </summary>
        public override string ToString()
        {
            return this.S015_Descricao;
        }

    }
}
