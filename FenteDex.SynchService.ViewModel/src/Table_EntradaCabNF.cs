/*
 * Maps one row of 25 columns, Column Order 0 to 24 with TypeName "C" on each. Numero, Serie,
 * Modelo and ChaveAcesso lead as strings. Sixteen decimal Valor_ columns follow, then three
 * DateTime columns and two strings. No ID property is declared, and nothing here computes or
 * checks one amount against another.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    public class Table_EntradaCabNF
    {
        [Column(Order = 0, TypeName = "C")]
        public string Numero { get; set; }

        [Column(Order = 1, TypeName = "C")]
        public string Serie { get; set; }

        [Column(Order = 2, TypeName = "C")]
        public string Modelo { get; set; }

        [Column(Order = 3, TypeName = "C")]
        public string ChaveAcesso { get; set; }

        /// <summary>
        /// The Valor_ decimals are non-nullable, so a value left unset is 0 and can't be told apart
        /// from a real zero.
        /// </summary>
        [Column(Order = 4, TypeName = "C")]
        public decimal Valor_Cheque { get; set; }

        [Column(Order = 5, TypeName = "C")]
        public decimal Valor_Dinheiro { get; set; }

        [Column(Order = 6, TypeName = "C")]
        public decimal Valor_Duplicata { get; set; }

        [Column(Order = 7, TypeName = "C")]
        public decimal Valor_Frete { get; set; }

        [Column(Order = 8, TypeName = "C")]
        public decimal Valor_Outras_Despesas { get; set; }

        [Column(Order = 9, TypeName = "C")]
        public decimal Valor_IPI { get; set; }

        [Column(Order = 10, TypeName = "C")]
        public decimal Valor_ICMS { get; set; }

        [Column(Order = 11, TypeName = "C")]
        public decimal Valor_Isenta_NaoTributada { get; set; }

        [Column(Order = 12, TypeName = "C")]
        public decimal Valor_ICMS_Retido { get; set; }

        [Column(Order = 13, TypeName = "C")]
        public decimal Valor_Seguro { get; set; }

        [Column(Order = 14, TypeName = "C")]
        public decimal Valor_Total_Itens { get; set; }

        /// <summary>
        /// Valor_Total is stored as given. With Valor_Total_Itens 100 and Valor_Frete 10, nothing
        /// here makes it 110, so whoever fills the row keeps the amounts in step.
        /// </summary>
        [Column(Order = 15, TypeName = "C")]
        public decimal Valor_Total { get; set; }

        [Column(Order = 16, TypeName = "C")]
        public decimal Valor_BaseCalc_ICMS { get; set; }

        [Column(Order = 17, TypeName = "C")]
        public decimal Valor_BaseCalc_ICMS_Retido { get; set; }

        [Column(Order = 18, TypeName = "C")]
        public decimal Valor_Entrada_Interna { get; set; }

        [Column(Order = 19, TypeName = "C")]
        public decimal Valor_Desconto { get; set; }

        [Column(Order = 20, TypeName = "C")]
        public System.DateTime DtEntrada { get; set; }

        /// <summary>
        /// HrEntrada is a full DateTime held apart from DtEntrada; an unset one is
        /// DateTime.MinValue.
        /// </summary>
        [Column(Order = 21, TypeName = "C")]
        public System.DateTime HrEntrada { get; set; }

        [Column(Order = 22, TypeName = "C")]
        public System.DateTime DtEmissao { get; set; }

        [Column(Order = 23, TypeName = "C")]
        public string ID_Fornecedor { get; set; }

        [Column(Order = 24, TypeName = "C")]
        public string TipoEntrada { get; set; }
    }
}
