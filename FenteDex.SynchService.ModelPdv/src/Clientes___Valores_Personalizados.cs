/*
 * Maps "Clientes - Valores Personalizados". The spaces and the dash in the table name become
 * underscores in the class name.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Clientes - Valores Personalizados")]
    public partial class Clientes___Valores_Personalizados
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public string Cliente { get; set; }
        public string Produto { get; set; }
        public int? IDGrupoProduto { get; set; }
        /// <summary>
        /// Valor is a double here, while the money columns in most other tables are decimal.
        /// </summary>
        public double? Valor { get; set; }
        /// <summary>
        /// Required int, so a row always has a value type.
        /// </summary>
        public int TipoValor { get; set; }
        public string TipoFP { get; set; }
    }
}
