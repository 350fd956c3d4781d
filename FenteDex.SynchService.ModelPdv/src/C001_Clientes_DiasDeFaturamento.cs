/*
 * Maps C001_Clientes_DiasDeFaturamento, whose rows are identified by a day number and a client id
 * together.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("C001_Clientes_DiasDeFaturamento")]
    public partial class C001_Clientes_DiasDeFaturamento
    {
        /// <summary>
        /// Column Order sets each part's place in the composite key, which EF needs when the key is
        /// declared by attributes.
        /// </summary>
        [Key, Column(Order = 0)] public int C001_Dia { get; set; }
        [Key, Column(Order = 1)] public string IDCliente { get; set; }
    }
}
