/*
 * Maps one row of the "Movimentações em Vendas" table for Entity Framework, keyed by a
 * database-assigned Código. Each row carries document numbers, quantities, prices, tax bases and
 * values, flags and synch stamps. The class holds data only: besides Key and DatabaseGenerated it
 * has no attributes and no validation. Its column rules come from the property types. String and
 * nullable columns load a NULL as null. Each non-nullable value type, such as Data_ECF,
 * LeituraDoEncerrante, IsEstornado and the IBS, CBS and IS columns, fails to load from a NULL and
 * saves its default when left unset.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Movimentações em Vendas")]
    public partial class Movimentações_em_Vendas
    {
        /// <summary>
        /// Identity column: any value set here is not sent on insert. The database assigns the
        /// number, and Entity Framework writes it back into this property after SaveChanges.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public int? Código_ECF { get; set; }
        public string Código_Produto { get; set; }
        public int? Código_Venda { get; set; }
        public bool? Cupom_Complementar { get; set; }
        /// <summary>
        /// Data_Movimento and Hora_Movimento are separate DateTime? columns, so either one can be
        /// null without the other.
        /// </summary>
        public DateTime? Data_Movimento { get; set; }
        public string Descrição { get; set; }
        public bool? ECF { get; set; }
        public bool? Estornado { get; set; }
        public string Forma_Pagto { get; set; }
        public string Funcionário { get; set; }
        public DateTime? Hora_Movimento { get; set; }
        public int? Número_Cupom_Fiscal { get; set; }
        public int? Número_Documento { get; set; }
        /// <summary>
        /// Qtde and the Valor_Acrescimo, Valor_Desconto, Valor_Custo and Valor_Venda amounts are
        /// double?, while most tax fields further down are decimal. C# has no implicit conversion
        /// between double and decimal, so Qtde * ValorPIS only compiles as (decimal)Qtde.Value *
        /// ValorPIS.
        /// </summary>
        public double? Qtde { get; set; }
        public string Tanque { get; set; }
        public bool? Terceiros { get; set; }
        public string Tipo { get; set; }
        public bool? Transferência { get; set; }
        public double? Valor_Acrescimo { get; set; }
        public double? Valor_Desconto { get; set; }
        public double? Valor_Custo { get; set; }
        public double? Valor_Venda { get; set; }
        public bool? NF { get; set; }
        public int? Número_NF { get; set; }
        public bool? Automação { get; set; }
        public int? Código_Ítem { get; set; }
        public string Situação_Tributária { get; set; }
        public double? Alíquota { get; set; }
        /// <summary>
        /// Unlike the other dates, this one is not nullable. A row with NULL here cannot be loaded,
        /// and a new entity left unset carries default(DateTime).
        /// </summary>
        public DateTime Data_ECF { get; set; }
        public string Cliente { get; set; }
        public string CPF_CNPJ { get; set; }
        public string Placa { get; set; }
        public double? ValorDiferencaArredondamento { get; set; }
        /// <summary>
        /// A double that is not nullable, so an unset value saves as 0.
        /// </summary>
        public double LeituraDoEncerrante { get; set; }
        public string IAT { get; set; }
        public string IPPT { get; set; }
        public string Unidade { get; set; }
        public int? CCF { get; set; }
        public int? GNF { get; set; }
        /// <summary>
        /// IsEstornado is a non-nullable bool, separate from the bool? Estornado above. Nothing in
        /// this class sets one from the other.
        /// </summary>
        public bool IsEstornado { get; set; }
        public string NomeDoCliente { get; set; }
        public double? ValorAcrescimoNoItem { get; set; }
        public double? ValorDescontoNoItem { get; set; }
        public string TotalizadorParcial { get; set; }
        public bool IsServico { get; set; }
        public bool IsCanceladoAntesDeTotalizado { get; set; }
        public double Valor_Unitario { get; set; }
        public string NFConsumidor_Modelo { get; set; }
        public string NFConsumidor_Serie { get; set; }
        public string NFConsumidor_SubSerie { get; set; }
        public decimal ValorCOFINS { get; set; }
        public decimal ValorPIS { get; set; }
        public string IDProduto { get; set; }
        public string IDIdentFID { get; set; }
        public string S017_ID { get; set; }
        public string S018_ID { get; set; }
        /// <summary>
        /// The AL_* columns are double and the BC_* and VL_* columns are decimal, all nine
        /// non-nullable. Every row needs a value in each, and any arithmetic that mixes AL with BC
        /// or VL needs an explicit cast.
        /// </summary>
        public double AL_IBS { get; set; }
        public decimal BC_IBS { get; set; }
        public decimal VL_IBS { get; set; }
        public double AL_CBS { get; set; }
        public decimal BC_CBS { get; set; }
        public decimal VL_CBS { get; set; }
        public double AL_IS { get; set; }
        public decimal BC_IS { get; set; }
        public decimal VL_IS { get; set; }
        public string CST_ICMS { get; set; }
        public string CST_PISCOFINS { get; set; }
        public double? Aliquota_PIS { get; set; }
        public double? Aliquota_COFINS { get; set; }
        public double? Aliquota_IPI { get; set; }
        public double? Aliquota_ICMS_ST { get; set; }
        public decimal? BaseDeCalculo_ICMS { get; set; }
        public decimal? BaseDeCalculo_ICMS_ST { get; set; }
        public decimal? BaseDeCalculo_PIS { get; set; }
        public decimal? BaseDeCalculo_COFINS { get; set; }
        public decimal? Valor_ICMS { get; set; }
        public decimal? Valor_ICMS_ST { get; set; }
        public decimal? Valor_IPI { get; set; }
        public decimal? ValorDePauta { get; set; }
        public double? TaxaDoICMSDePauta { get; set; }
        public string S010_ID { get; set; }
        public decimal? BC_IPI { get; set; }
        public decimal? VL_Frete { get; set; }
        public decimal? VL_Seguro { get; set; }
        public decimal? VL_Outras { get; set; }
        public bool? IsMovimentacaoFisicaDoEstoque { get; set; }
        public string CST_COFINS { get; set; }
        public bool IsClienteEspecial { get; set; }
        public decimal ValorUnitarioClienteEspecial { get; set; }
        public string IDClienteEspecial { get; set; }
        public decimal ValorTotalImpostos { get; set; }
        public double? Valor_Acrescimo_SemRateio { get; set; }
        public double? Valor_Desconto_SemRateio { get; set; }
        public bool IsNFAvulsa { get; set; }
        /// <summary>
        /// IsChecked, IsPDVSpooling and IsPDVChecked are bool?, so each reads as true, false or
        /// null. A test written as == true treats null the same as false.
        /// </summary>
        public bool? IsChecked { get; set; }
        public bool? IsPDVSpooling { get; set; }
        public decimal? ValorTotalImpostos_Federal { get; set; }
        public decimal? ValorTotalImpostos_Estadual { get; set; }
        public decimal? ValorTotalImpostos_Municipal { get; set; }
        public decimal? ValorTotalImpostos_Importacao { get; set; }
        public bool IsNFTerceiro { get; set; }
        public bool? IsPDVChecked { get; set; }
        public decimal? ValorUnitarioTerceiro { get; set; }
        public int? IDCaixa { get; set; }
        public decimal? VlAdRem { get; set; }
        public decimal? AliquotaIrrf { get; set; }
        public decimal? ValorIrrf { get; set; }
        public DateTime? SynchPS_Stamp { get; set; }
        /// <summary>
        /// Not nullable, so every row carries a Guid. It has no generation option, so Entity
        /// Framework sends whatever this property holds on insert.
        /// </summary>
        public Guid Synch_ID { get; set; }
        /// <summary>
        /// Nullable stamps, like SynchPS_Stamp above: a row without a value loads as null.
        /// </summary>
        public DateTime? SynchExport_Stamp { get; set; }
        public string Caixa { get; set; }
        public DateTime? Data_Abertura { get; set; }
    }
}
