/*
 * Records an Entradas_Combustiveis document with its supplier, invoice number, model and series,
 * amounts per payment type, tax bases and values, dates and free-text notes. It has one
 * Fornecedores reference and a collection of Lista_Entradas_Combustiveis rows. The older amount
 * columns are nullable money, while the IBS, CBS, IS, PIS, COFINS, ICMS_SN and discount columns
 * are non-nullable money that default to 0. The constructor creates an empty
 * Lista_Entradas_Combustiveis set, so item rows can be added to a new entry before saving.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Entradas_Combustiveis
    {
        /// <summary>
        /// Only this one collection is initialized, so Fornecedores stays null until it is assigned
        /// or loaded.
        /// </summary>
        public Entradas_Combustiveis()
        {
            this.Lista_Entradas_Combustiveis = new HashSet<Lista_Entradas_Combustiveis>();
        }
    
        public int Codigo { get; set; }
        public Nullable<System.DateTime> Data_Movimento { get; set; }
        [StringLength(6)]
        public string Fornecedor { get; set; }
        [StringLength(15)]
        public string Número_Nota_Fiscal { get; set; }
        [StringLength(6)]
        public string Terceiros { get; set; }
        /// <summary>
        /// Valor_Cheque, Valor_Dinheiro, Valor_Duplicata and Valor_Total are stored independently,
        /// and nothing in this class derives the total from the other amounts.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Cheque { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Dinheiro { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Duplicata { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Frete { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Total { get; set; }
        [StringLength(2)]
        public string Modelo { get; set; }
        [StringLength(3)]
        public string Serie { get; set; }
        /// <summary>
        /// These paired base and value columns are non-nullable, so an entry saved without setting
        /// them stores 0, while Base_Calculo_ICMS and the other nullable amounts store null.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_IBS { get; set; }
        [Column(TypeName = "money")]
        public decimal VL_IBS { get; set; }
        [Column(TypeName = "money")]
        public decimal BC_CBS { get; set; }
        [Column(TypeName = "money")]
        public decimal VL_CBS { get; set; }
        [Column(TypeName = "money")]
        public decimal BC_IS { get; set; }
        [Column(TypeName = "money")]
        public decimal VL_IS { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Base_Calculo_ICMS { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_ICMS { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Isenta_NTributada { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Base_Calculo_ICMS_Retido { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_ICMS_Retido { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Total_Produtos { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Seguro { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_Outras_Despesas_Acessorias { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_IPI { get; set; }
        /// <summary>
        /// Hora is a DateTime kept apart from Data_Movimento, DataEmissao and DataEscrituracao, and
        /// the class does not combine them.
        /// </summary>
        public Nullable<System.DateTime> Hora { get; set; }
        public Nullable<System.DateTime> DataEmissao { get; set; }
        public Nullable<System.DateTime> DataEscrituracao { get; set; }
        [StringLength(10)]
        public string SubSerie { get; set; }
        [StringLength(1)]
        public string ModalidadeFrete { get; set; }
        [Column(TypeName = "money")]
        public decimal BC_COFINS { get; set; }
        [Column(TypeName = "money")]
        public decimal BC_PIS { get; set; }
        [Column(TypeName = "money")]
        public decimal VL_COFINS { get; set; }
        [Column(TypeName = "money")]
        public decimal VL_PIS { get; set; }
        [Column(TypeName = "money")]
        public decimal Valor_Desconto { get; set; }
        /// <summary>
        /// TipoDeFrete is an int while ModalidadeFrete above is a one-character string, and each
        /// has its own column.
        /// </summary>
        public int TipoDeFrete { get; set; }
        /// <summary>
        /// TipoDeCTe and ChaveNFe are both Required, so validation rejects a null value for either
        /// of them.
        /// </summary>
        [Required]
        [StringLength(1)]
        public string TipoDeCTe { get; set; }
        [StringLength(1000)]
        public string InformacoesComplementares { get; set; }
        [StringLength(1000)]
        public string ObservacoesFiscais { get; set; }
        /// <summary>
        /// ChaveNFe allows up to 44 characters, so a 45-character value exceeds the declared
        /// maximum.
        /// </summary>
        [Required]
        [StringLength(44)]
        public string ChaveNFe { get; set; }
        [StringLength(1000)]
        public string ObservacoesEntrada { get; set; }
        [Column(TypeName = "money")]
        public decimal Valor_ChequeTerceiro { get; set; }
        public int FinalidadeNF { get; set; }
        [Column(TypeName = "money")]
        public decimal BC_ICMS_SN { get; set; }
        [Column(TypeName = "money")]
        public decimal VL_ICMS_SN { get; set; }
        /// <summary>
        /// These two flags are plain bools and start false on a new entry.
        /// </summary>
        public bool IsDocExtemporaneo { get; set; }
        public bool IsVlFreteNoTotalNF { get; set; }
    
        /// <summary>
        /// Virtual navigation properties allow lazy loading through proxies. The 6-character
        /// Fornecedor code above sits alongside this Fornecedores reference.
        /// </summary>
        public virtual Fornecedores Fornecedores { get; set; }
        public virtual ICollection<Lista_Entradas_Combustiveis> Lista_Entradas_Combustiveis { get; set; }
    }
}
