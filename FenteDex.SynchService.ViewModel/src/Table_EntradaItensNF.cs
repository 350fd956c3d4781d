using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Row of the invoice entry item table as received for import. Every field is a core field,
    /// with TypeName "C", and Order gives its column position from 0 to 27 with no gaps. A reader
    /// that maps by position breaks if a property is inserted, removed or reordered without moving
    /// every later Order to match. The Decimal fields are value types, so a column without a value
    /// cannot stay empty and is held as 0; a zero therefore does not tell an absent amount from a
    /// real zero. The String fields, among them Numero, Tanque, ID_Produto, CFOP, Unidade and the
    /// CST codes, keep whatever text arrives, leading zeros included, and may be null when no value
    /// is set. ID_Produto and Tanque are held as text, matching the String identifiers of
    /// Table_Produto and Table_Tanque.
    /// </summary>
    public class Table_EntradaItensNF
    {
        /// <summary>
        /// Gets or sets the numero.
        /// </summary>
        /// <value>The numero.</value>
        [ColumnAttribute(Order = 0, TypeName = "C")]
        public String Numero { get; set; }
        /// <summary>
        /// Gets or sets the valor_ frete.
        /// </summary>
        /// <value>The valor_ frete.</value>
        [ColumnAttribute(Order = 1, TypeName = "C")]
        public Decimal Valor_Frete { get; set; }
        /// <summary>
        /// Gets or sets the valor_ pago.
        /// </summary>
        /// <value>The valor_ pago.</value>
        [ColumnAttribute(Order = 2, TypeName = "C")]
        public Decimal Valor_Pago { get; set; }
        /// <summary>
        /// Gets or sets the valor_ desconto.
        /// </summary>
        /// <value>The valor_ desconto.</value>
        [ColumnAttribute(Order = 3, TypeName = "C")]
        public Decimal Valor_Desconto { get; set; }
        /// <summary>
        /// Gets or sets the valor_ custo_ medio_ inicial.
        /// </summary>
        /// <value>The valor_ custo_ medio_ inicial.</value>
        [ColumnAttribute(Order = 4, TypeName = "C")]
        public Decimal Valor_Custo_Medio_Inicial { get; set; }
        /// <summary>
        /// Gets or sets the valor_ custo_ medio_ final.
        /// </summary>
        /// <value>The valor_ custo_ medio_ final.</value>
        [ColumnAttribute(Order = 5, TypeName = "C")]
        public Decimal Valor_Custo_Medio_Final { get; set; }
        /// <summary>
        /// Gets or sets the valor_ venda_ inicial.
        /// </summary>
        /// <value>The valor_ venda_ inicial.</value>
        [ColumnAttribute(Order = 6, TypeName = "C")]
        public Decimal Valor_Venda_Inicial { get; set; }
        /// <summary>
        /// Gets or sets the valor_ venda_ final.
        /// </summary>
        /// <value>The valor_ venda_ final.</value>
        [ColumnAttribute(Order = 7, TypeName = "C")]
        public Decimal Valor_Venda_Final { get; set; }
        /// <summary>
        /// Gets or sets the valor_ unitario.
        /// </summary>
        /// <value>The valor_ unitario.</value>
        [ColumnAttribute(Order = 8, TypeName = "C")]
        public Decimal Valor_Unitario { get; set; }
        /// <summary>
        /// Gets or sets the valor_ ICM s_ retido.
        /// </summary>
        /// <value>The valor_ ICM s_ retido.</value>
        [ColumnAttribute(Order = 9, TypeName = "C")]
        public Decimal Valor_ICMS_Retido { get; set; }
        /// <summary>
        /// Gets or sets the valor_ seguro.
        /// </summary>
        /// <value>The valor_ seguro.</value>
        [ColumnAttribute(Order = 10, TypeName = "C")]
        public Decimal Valor_Seguro { get; set; }
        /// <summary>
        /// Gets or sets the valor_ outras_ despesas.
        /// </summary>
        /// <value>The valor_ outras_ despesas.</value>
        [ColumnAttribute(Order = 11, TypeName = "C")]
        public Decimal Valor_Outras_Despesas { get; set; }
        /// <summary>
        /// Gets or sets the qtde.
        /// </summary>
        /// <value>The qtde.</value>
        [ColumnAttribute(Order = 12, TypeName = "C")]
        public Decimal Qtde { get; set; }
        /// <summary>
        /// Gets or sets the percentual_ IC ms.
        /// </summary>
        /// <value>The percentual_ IC ms.</value>
        [ColumnAttribute(Order = 13, TypeName = "C")]
        public Decimal Percentual_ICMS { get; set; }
        /// <summary>
        /// Gets or sets the percentual_ IP i.
        /// </summary>
        /// <value>The percentual_ IP i.</value>
        [ColumnAttribute(Order = 14, TypeName = "C")]
        public Decimal Percentual_IPI { get; set; }
        /// <summary>
        /// Gets or sets the percentual_ lucro.
        /// </summary>
        /// <value>The percentual_ lucro.</value>
        [ColumnAttribute(Order = 15, TypeName = "C")]
        public Decimal Percentual_Lucro { get; set; }
        /// <summary>
        /// Gets or sets the estoque inicial.
        /// </summary>
        /// <value>The estoque inicial.</value>
        [ColumnAttribute(Order = 16, TypeName = "C")]
        public Decimal EstoqueInicial { get; set; }
        /// <summary>
        /// Gets or sets the estoque final.
        /// </summary>
        /// <value>The estoque final.</value>
        [ColumnAttribute(Order = 17, TypeName = "C")]
        public Decimal EstoqueFinal { get; set; }
        /// <summary>
        /// Gets or sets the custo_ real.
        /// </summary>
        /// <value>The custo_ real.</value>
        [ColumnAttribute(Order = 18, TypeName = "C")]
        public Decimal Custo_Real { get; set; }
        /// <summary>
        /// Gets or sets the valor_ entrada_ interna.
        /// </summary>
        /// <value>The valor_ entrada_ interna.</value>
        [ColumnAttribute(Order = 19, TypeName = "C")]
        public Decimal Valor_Entrada_Interna { get; set; }
        /// <summary>
        /// Gets or sets the tanque.
        /// </summary>
        /// <value>The tanque.</value>
        [ColumnAttribute(Order = 20, TypeName = "C")]
        public String Tanque { get; set; }
        /// <summary>
        /// Gets or sets the ID_ produto.
        /// </summary>
        /// <value>The ID_ produto.</value>
        [ColumnAttribute(Order = 21, TypeName = "C")]
        public String ID_Produto { get; set; }
        /// <summary>
        /// Gets or sets the CFOP.
        /// </summary>
        /// <value>The CFOP.</value>
        [ColumnAttribute(Order = 22, TypeName = "C")]
        public String CFOP { get; set; }
        /// <summary>
        /// Gets or sets the unidade.
        /// </summary>
        /// <value>The unidade.</value>
        [ColumnAttribute(Order = 23, TypeName = "C")]
        public String Unidade { get; set; }
        /// <summary>
        /// Gets or sets the CST.
        /// </summary>
        /// <value>The CST.</value>
        [ColumnAttribute(Order = 24, TypeName = "C")]
        public String CST { get; set; }
        /// <summary>
        /// Gets or sets the CS t_ pis.
        /// </summary>
        /// <value>The CS t_ pis.</value>
        [ColumnAttribute(Order = 25, TypeName = "C")]
        public String CST_Pis { get; set; }
        /// <summary>
        /// Gets or sets the CS t_ cofins.
        /// </summary>
        /// <value>The CS t_ cofins.</value>
        [ColumnAttribute(Order = 26, TypeName = "C")]
        public String CST_Cofins { get; set; }
        /// <summary>
        /// Gets or sets the tipo entrada.
        /// </summary>
        /// <value>The tipo entrada.</value>
        [ColumnAttribute(Order = 27, TypeName = "C")]
        public String TipoEntrada { get; set; }
    }
}
