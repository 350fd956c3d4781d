/*
 * Entity record linked to another record by a type string plus an ID string rather than a typed
 * foreign key, so it has no navigation property.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class R014_Biometria
    {
        public int R014_ID { get; set; }
        [Required]
        public string R014_TipoEntidade { get; set; }
        [Required]
        public string R014_ID_Entidade { get; set; }
        [Required]
        public int R014_QtdeDigital { get; set; }
        [Required]
        public string R014_Digital { get; set; }
    }
}
