/*
 * Entity for table S006_Releases_Excecoes: one exception entry of an S004 release, holding text of
 * up to 255 characters and a type from the nested ExceptionsType enum.
 */
namespace FenteDex.UpdateService.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;   

    [Table("S006_Releases_Excecoes")]
    public class S006_ReleasesExceptions
    {
        [Key]        
        public int S006_Id { get; set; }

        public Guid S004_Id { get; set; }

        [Required]
        [StringLength(255)]
        [Column("S006_Excecao")]
        public string S006_Exception { get; set; }

        [Required]        
        [Column("S006_Tipo")]
        public ExceptionsType S006_Type { get; set; }

        public virtual S004_Releases S004_Releases { get; set; }

        /// <summary>
        /// Seven names share four values: Version equals Build (1), CNPJ equals Client (2) and
        /// StateAcronym equals State (4). Each alias is stored as the same integer as its partner.
        /// </summary>
        public enum ExceptionsType
        {
            Build = 1,
            Client = 2,
            City = 3,
            State = 4,
            Version = Build,
            CNPJ = Client,
            StateAcronym = State,
        }
    }
}
