/*
 * Entity for a C006_BoletoCobranca_Carteiras row: an id, a required carteira code of up to ten
 * characters, and a bank reference whose 3-character limit matches Bancos.Codigo.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C006_BoletoCobranca_Carteiras
    {
        [Required]
        public int C006_ID { get; set; }

        [StringLength(3)]
        public string IDBanco { get; set; }

        [Required]
        [StringLength(10)]
        public string C006_Carteira { get; set; }

        public virtual Bancos Bancos { get; set; }
    }
}
