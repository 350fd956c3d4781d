using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Row of the product subgroup table. IDGrupo holds the ID of its parent Table_Grupo row as
    /// text. All three columns are core, in the order ID, IDGrupo, Descricao.
    /// </summary>
    public class Table_SubGrupo
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [ColumnAttribute(Order = 0, TypeName = "C")]
        public String ID { get; set; }
        /// <summary>
        /// Gets or sets the ID grupo.
        /// </summary>
        /// <value>The ID grupo.</value>
        [ColumnAttribute(Order = 1, TypeName = "C")]
        public String IDGrupo { get; set; }
        /// <summary>
        /// Gets or sets the descricao.
        /// </summary>
        /// <value>The descricao.</value>
        [ColumnAttribute(Order = 2, TypeName = "C")]
        public String Descricao { get; set; }
    }
}
