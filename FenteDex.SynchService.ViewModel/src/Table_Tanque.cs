using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Row of the tank table. Orders 0 to 4 are core fields, and Codigo_Medidor at Order 5 is the
    /// only extended field, with TypeName "TS". IDProduto holds a Table_Produto Codigo as text.
    /// QuantidadeMaximaDoTanque and QuantidadeAtual are Decimal and read 0 when unset, so a
    /// capacity of 0 may mean that no value was sent. Nothing here checks that QuantidadeAtual
    /// stays within the maximum.
    /// </summary>
    public class Table_Tanque
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [ColumnAttribute(Order = 0, TypeName = "C")]
        public String ID { get; set; }
        /// <summary>
        /// Gets or sets the ID produto.
        /// </summary>
        /// <value>The ID produto.</value>
        [ColumnAttribute(Order = 1, TypeName = "C")]
        public String IDProduto { get; set; }
        /// <summary>
        /// Gets or sets the quantidade maxima do tanque.
        /// </summary>
        /// <value>The quantidade maxima do tanque.</value>
        [ColumnAttribute(Order = 2, TypeName = "C")]
        public Decimal QuantidadeMaximaDoTanque { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this Is ativo.
        /// </summary>
        /// <value><c>true</c> if this Is ativo; otherwise, <c>false</c>.</value>
        [ColumnAttribute(Order = 3, TypeName = "C")]
        public Boolean IsAtivo { get; set; }
        /// <summary>
        /// Gets or sets the quantidade atual.
        /// </summary>
        /// <value>The quantidade atual.</value>
        [ColumnAttribute(Order = 4, TypeName = "C")]
        public Decimal QuantidadeAtual { get; set; }
        /// <summary>
        /// Gets or sets the codigo_ medidor.
        /// </summary>
        /// <value>The codigo_ medidor.</value>
        [ColumnAttribute(Order = 5, TypeName = "TS")]
        public String Codigo_Medidor { get; set; }
    }
}
