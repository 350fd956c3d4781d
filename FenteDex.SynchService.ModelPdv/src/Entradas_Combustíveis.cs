/*
 * Maps one fuel-entry row with its supplier, invoice identification, payment split, tax bases and
 * values, and freight options, keyed by a database-generated Código.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Entradas Combustíveis")]
    public partial class Entradas_Combustíveis
    {
        /// <summary>
        /// Identity key: EF leaves it out of inserts and reads the generated value back after
        /// SaveChanges.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public DateTime? Data_Movimento { get; set; }
        public string Fornecedor { get; set; }
        /// <summary>
        /// The invoice number is a string, so leading zeros and non-digit characters are kept as
        /// stored.
        /// </summary>
        public string Número_Nota_Fiscal { get; set; }
        public string Terceiros { get; set; }
        public decimal? Valor_Cheque { get; set; }
        public decimal? Valor_Dinheiro { get; set; }
        public decimal? Valor_Duplicata { get; set; }
        public decimal? Valor_Frete { get; set; }
        public decimal? Valor_Total { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        /// <summary>
        /// These base and value columns are plain decimals, unlike the nullable ones around them. A
        /// null in the database fails materialization, and a new entity left unset writes 0.
        /// </summary>
        public decimal BC_IBS { get; set; }
        public decimal VL_IBS { get; set; }
        public decimal BC_CBS { get; set; }
        public decimal VL_CBS { get; set; }
        public decimal BC_IS { get; set; }
        public decimal VL_IS { get; set; }
        public decimal? Base_Calculo_ICMS { get; set; }
        public decimal? Valor_ICMS { get; set; }
        public decimal? Valor_Isenta_NTributada { get; set; }
        public decimal? Base_Calculo_ICMS_Retido { get; set; }
        public decimal? Valor_ICMS_Retido { get; set; }
        public decimal? Total_Produtos { get; set; }
        public decimal? Valor_Seguro { get; set; }
        public decimal? Valor_Outras_Despesas_Acessorias { get; set; }
        public decimal? Valor_IPI { get; set; }
        /// <summary>
        /// A separate nullable DateTime from Data_Movimento, DataEmissao and DataEscrituracao;
        /// nothing in this class combines them.
        /// </summary>
        public DateTime? Hora { get; set; }
        public DateTime? DataEmissao { get; set; }
        public DateTime? DataEscrituracao { get; set; }
        public string SubSerie { get; set; }
        public string ModalidadeFrete { get; set; }
        /// <summary>
        /// Also non-nullable, like the int freight and purpose fields and the two flags at the end,
        /// so each must hold a value in every row.
        /// </summary>
        public decimal BC_COFINS { get; set; }
        public decimal BC_PIS { get; set; }
        public decimal VL_COFINS { get; set; }
        public decimal VL_PIS { get; set; }
        public decimal Valor_Desconto { get; set; }
        public int TipoDeFrete { get; set; }
        public string TipoDeCTe { get; set; }
        public string InformacoesComplementares { get; set; }
        public string ObservacoesFiscais { get; set; }
        public string ChaveNFe { get; set; }
        public string ObservacoesEntrada { get; set; }
        public decimal Valor_ChequeTerceiro { get; set; }
        public int FinalidadeNF { get; set; }
        public decimal BC_ICMS_SN { get; set; }
        public decimal VL_ICMS_SN { get; set; }
        public bool IsDocExtemporaneo { get; set; }
        public bool IsVlFreteNoTotalNF { get; set; }
    }
}
