/*
 * Entity keyed by C003_Id that holds one workstation snapshot: name, operating system and
 * architecture, processor, memory, IP, optional domain and the date of the information.
 */
namespace FenteDex.UpdateService.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class S009_Clientes_EstacoesInfo
    {
        /// <summary>
        /// The key is caller-supplied and made of C003_Id alone, so only one station row can be
        /// stored per C003 entity. S009_Id is not part of the key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C003_Id { get; set; }

        public Guid S009_Id { get; set; }
        
        [Required]
        [StringLength(128)]
        public string S009_Nome { get; set; }
        
        [Required]
        [StringLength(128)]
        public string S009_SO { get; set; }
        
        [Required]
        [StringLength(3)]
        public string S009_SOArquitetura { get; set; }
        
        [Required]
        [StringLength(128)]
        public string S009_Processador { get; set; }
        
        public int S009_Memoria { get; set; }
        
        [Required]
        [StringLength(15)]
        public string S009_IP { get; set; }
        
        /// <summary>
        /// The only string here without Required, so it may be null.
        /// </summary>
        [StringLength(128)]
        public string S009_Dominio { get; set; }
        
        public DateTime S009_DataInfo { get; set; }
    }
}
