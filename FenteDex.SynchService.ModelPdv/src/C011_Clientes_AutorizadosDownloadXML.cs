/*
 * Maps C011_Clientes_AutorizadosDownloadXML, keyed by the string C011_Id.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("C011_Clientes_AutorizadosDownloadXML")]
    public partial class C011_Clientes_AutorizadosDownloadXML
    {
        [Key] public string C011_Id { get; set; }
        /// <summary>
        /// Plain string column with no navigation property declared here.
        /// </summary>
        public string Cliente_Id { get; set; }
        public string C011_Nome { get; set; }
    }
}
