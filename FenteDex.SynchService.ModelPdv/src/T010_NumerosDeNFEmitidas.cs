/*
 * Entity mapped to T010_NumerosDeNFEmitidas, with a timestamp and a T010_IsInutilizado flag for
 * each key.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("T010_NumerosDeNFEmitidas")]
    public partial class T010_NumerosDeNFEmitidas
    {
        /// <summary>
        /// The key is composite: Column Order puts T010_ID first and IDModelo second, so key
        /// lookups take the values in that order despite the property order.
        /// </summary>
        [Key, Column(Order = 1)]
        public string IDModelo { get; set; }
        public System.DateTime T010_DataHora { get; set; }
        public bool T010_IsInutilizado { get; set; }
        [Key, Column(Order = 0)]
        public int T010_ID { get; set; }
    
        public virtual Modelo___Notas_Fiscais Modelo___Notas_Fiscais { get; set; }
    }
}
