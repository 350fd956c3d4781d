/*
 * Entity for a C011_Clientes_AutorizadosDownloadXML row: an id of up to 18 characters, a required
 * name of up to 40, and a 6-character Cliente_Id with its Clientes navigation.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C011_Clientes_AutorizadosDownloadXML
    {
        [StringLength(18)]
        public string C011_Id { get; set; }

        [StringLength(6)]
        public string Cliente_Id { get; set; }

        [Required]
        [StringLength(40)]
        public string C011_Nome { get; set; }

        public virtual Clientes Clientes { get; set; }
    }
}
