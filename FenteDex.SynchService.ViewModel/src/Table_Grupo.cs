using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Row of the product group table, with two core columns: ID at Order 0 and Descricao at Order
    /// 1. ID is text, and Table_SubGrupo.IDGrupo and Table_Produto.Grupo hold values of the same
    /// kind.
    /// </summary>
    public class Table_Grupo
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
