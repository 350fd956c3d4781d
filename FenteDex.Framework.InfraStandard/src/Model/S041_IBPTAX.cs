/*
 * Holds one table row: an int key, four rates stored as double, a required code of up to ten
 * characters, two int fields named S041_Excecao and S041_Tabela, and an optional description of up
 * to 1000 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S041_IBPTAX
    {
        public int S041_ID { get; set; }

        /// <summary>
        /// The rates are binary double values, so a value like 0.1 is stored as the nearest
        /// approximation, not exactly.
        /// </summary>
        public double S041_AliquotaNacional { get; set; }

        public double S041_AliquotaImportado { get; set; }

        [Required]
        [StringLength(10)]
        public string S041_Codigo { get; set; }

        public int S041_Excecao { get; set; }

        public int S041_Tabela { get; set; }

        [StringLength(1000)]
        public string S041_Descricao { get; set; }

        public double S041_AliquotaEstadual { get; set; }

        public double S041_AliquotaMunicipal { get; set; }
    }
}
