/*
 * Holds one Entradas_Produtos record: dates, supplier code, document number, model and series,
 * many monetary and tax amounts, flags, and a set of Lista_Entradas_Produtos lines. It only stores
 * values, and none of its totals are computed or checked against each other here. The virtual
 * navigations tie the record to its Fornecedores and to its lines.
 */
namespace FenteDex.Framework.InfraStandard.Model;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

public class Entradas_Produtos
{
    public Entradas_Produtos()
    {
        // Starts the lines empty so a new record can take items without a null check.
        this.Lista_Entradas_Produtos = new HashSet<Lista_Entradas_Produtos>();
    }

    public int Codigo { get; set; }
    public Nullable<System.DateTime> Data_Movimento { get; set; }
    /// <summary>
    /// Same six-character width as the string Codigo of Fornecedores.
    /// </summary>
    [StringLength(6)]
    public string Fornecedor { get; set; }
    [StringLength(15)]
    public string Número_Nota_Fiscal { get; set; }
    public string Plano_Contas_Despesas { get; set; }
    public string Plano_Contas_Valores { get; set; }
    /// <summary>
    /// Money columns keep four decimal places, so a value such as 12.34567 is stored with only
    /// four.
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
    public Nullable<decimal> Valor_Produtos_Internos { get; set; }
    /// <summary>
    /// Stored as given: nothing in this class adds the other amounts into it.
    /// </summary>
    [Column(TypeName = "money")]
    public Nullable<decimal> Valor_Total { get; set; }
    public Nullable<int> Código_Gestão { get; set; }
    [StringLength(2)]
    public string Modelo { get; set; }
    [StringLength(3)]
    public string Serie { get; set; }
    /// <summary>
    /// These tax amounts are non-nullable, so a new instance holds 0 for each until they are set.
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
    public Nullable<System.DateTime> Hora { get; set; }
    public Nullable<System.DateTime> DataEmissao { get; set; }
    public Nullable<System.DateTime> DataEscrituracao { get; set; }
    [StringLength(10)]
    public string SubSerie { get; set; }
    /// <summary>
    /// May be null or empty, unlike TipoDeCTe, where Required demands a non-blank single character.
    /// </summary>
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
    public int TipoDeFrete { get; set; }
    [Required]
    [StringLength(1)]
    public string TipoDeCTe { get; set; }
    [StringLength(1000)]
    public string InformacoesComplementares { get; set; }
    [StringLength(1000)]
    public string ObservacoesFiscais { get; set; }
    /// <summary>
    /// Required rejects null, empty and whitespace-only strings, while StringLength(44) is only a
    /// maximum, so a 43-character value still passes both checks.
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
    /// Plain bools default to false and have no unset state.
    /// </summary>
    public bool IsDocExtemporaneo { get; set; }
    public bool IsVlFreteNoTotalNF { get; set; }
    /// <summary>
    /// Virtual lets Entity Framework use lazy-loading proxies when they are enabled; otherwise
    /// Fornecedores stays null until it is loaded.
    /// </summary>
    public virtual Fornecedores Fornecedores { get; set; }
    public virtual ICollection<Lista_Entradas_Produtos> Lista_Entradas_Produtos { get; set; }
}
