/*
 * Join entity pairing an entity with a responsible person, referencing the person by the CPF
 * string rather than a numeric id.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    public class R003_SobreResponsaveis_EntidadesDeRelacionamentos {

        public int C003_ID { get; set; }

        public string C005_CPF { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual C005_SobreResponsaveis C005_SobreResponsaveis { get; set; }

    }
}
