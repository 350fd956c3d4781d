/*
 * Entity class for one unit-of-measure row, whose column rules are set in C018Configuration. It
 * holds the scalar columns and the collection of products that reference the unit.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C018_UnidadeMedida
    {
        #region Construtores

        public C018_UnidadeMedida()
        {
            // Starting with an empty set lets callers add products to a new, unsaved unit without
            // a null check.
            this.C019_Produtos = new HashSet<C019_Produtos>();
        }

        #endregion

        #region Propriedades

        public string C018_Descricao { get; set; }
        public int C018_ID { get; set; }
        public bool C018_IsDesativado { get; set; }
        public bool C018_IsPermiteCasaDecimal { get; set; }
        public string C018_Unidade { get; set; }

        #endregion

        #region Relacionamentos

        /// <summary>
        /// Virtual so that EF can substitute a lazily loading proxy collection.
        /// </summary>
        public virtual ICollection<C019_Produtos> C019_Produtos { get; set; }

        #endregion

        #region Métodos

        public override string ToString()
        {
            // Returns null on an instance whose description was never set.
            return C018_Descricao;
        }

        #endregion
    }
}
