/*
 * Entity class for R014_TitulosXClienteXSoftware, whose key and nullability come from
 * R014Configuration. It has navigation properties for the C003, C006 and T003 rows it references.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class R014_TitulosXClienteXSoftware
    {
        #region Propriedades

        public int R014_ID { get; set; }
        public int T003_ID { get; set; }
        public int C003_ID { get; set; }
        /// <summary>
        /// Nullable, so C006_SoftwaresComercializados may be null on a loaded row.
        /// </summary>
        public int? C006_ID { get; set; }
        /// <summary>
        /// double is binary floating point, so values such as 0.1 are not stored exactly.
        /// </summary>
        public double R014_Valor { get; set; }
        public bool R014_IsClientePadrao { get; set; }

        #endregion

        #region Relacionamentos

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual C006_SoftwaresComercializados C006_SoftwaresComercializados { get; set; }
        public virtual T003_Titulos T003_Titulos { get; set; }

        #endregion
    }
}
