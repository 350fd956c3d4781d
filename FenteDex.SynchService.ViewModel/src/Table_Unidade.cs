using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Row of the unit table, with two core columns: ID at Order 0 and Descricao at Order 1. The ID
    /// is the text that Table_Produto.Unidade and Table_EntradaItensNF.Unidade hold.
    /// </summary>
    public class Table_Unidade
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [ColumnAttribute(Order = 0, TypeName = "C")]
        public String ID { get; set; }
        /// <summary>
        /// Gets or sets the descricao.
        /// </summary>
        /// <value>The descricao.</value>
        [ColumnAttribute(Order =1, TypeName = "C")]
        public String Descricao { get; set; }
    }
}
