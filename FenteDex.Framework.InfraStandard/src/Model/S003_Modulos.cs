/*
 * Entity record for a module with a required description and a required label, each up to 200
 * characters. The constructor creates empty collections for its S004_Recursos rows, which point
 * back through S003_ID, and for its S006 permission rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S003_Modulos
    {
        public S003_Modulos()
        {
            this.S004_Recursos = new HashSet<S004_Recursos>();
            this.S006_PermissoesParaModulos = new HashSet<S006_PermissoesParaModulos>();
        }

        public int S003_ID { get; set; }
        [Required, StringLength(200)]
        public string S003_Descricao { get; set; }
        [Required, StringLength(200)]
        public string S003_Rotulo { get; set; }

        public virtual ICollection<S004_Recursos> S004_Recursos { get; set; }
        public virtual ICollection<S006_PermissoesParaModulos> S006_PermissoesParaModulos { get; set; }
    }
}
