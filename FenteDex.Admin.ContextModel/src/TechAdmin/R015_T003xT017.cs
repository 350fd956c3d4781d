/*
 * Entity class that links a T003_Titulos row to a T017_NotaFiscalServicoEletronica row through
 * their IDs. It has its own R015_ID and a navigation property to each side.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class R015_T003xT017
    {
        #region Propriedades

        public int R015_ID { get; set; }
        public int T003_ID { get; set; }
        public int T017_ID { get; set; }

        #endregion

        #region Relacionamentos

        public virtual T003_Titulos T003_Titulos { get; set; }
        public virtual T017_NotaFiscalServicoEletronica T017_NotaFiscalServicoEletronica { get; set; }

        #endregion
    }
}
