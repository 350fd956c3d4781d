/*
 * Holds one line of an Entradas_Combustiveis record. It carries quantity, product, tank, unit and
 * account codes, Inicial and Final pairs for stock, average cost and sale value, and tax base,
 * rate and amount groups. Most rates are double, while bases and amounts are decimals mapped to
 * money. Navigation properties at the end sit beside string codes such as CFOP, Unidade, S017_ID
 * and S018_ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model {
    public class Lista_Entradas_Combustiveis {
        public int Codigo { get; set; }
        /// <summary>
        /// Nullable, so a line can exist without Codigo_Entrada being set.
        /// </summary>
        public Nullable<int> Codigo_Entrada { get; set; }
        /// <summary>
        /// Nullable doubles such as Qtde and the percentages keep "not set" apart from 0, unlike
        /// the non-nullable Valor_ fields, which start at 0.
        /// </summary>
        public Nullable<double> Qtde { get; set; }
        public Nullable<double> Percentual_ICMS { get; set; }
        public Nullable<double> Percentual_IPI { get; set; }
        public Nullable<double> Percentual_Lucro { get; set; }
        [StringLength(12)]
        public string Plano_Conta { get; set; }
        /// <summary>
        /// Three characters, the same cap as the tank ids in L015, L021 and L023.
        /// </summary>
        [StringLength(3)]
        public string Tanque { get; set; }
        public double Valor_Frete { get; set; }
        public double Valor_Pago { get; set; }
        public double Valor_Desconto { get; set; }
        /// <summary>
        /// A nullable bool has three states: null, false and true. Almoxarifado below works the
        /// same way.
        /// </summary>
        public Nullable<bool> Entrada_Interna { get; set; }
        [StringLength(6)]
        public string CFOP { get; set; }
        /// <summary>
        /// Plain [Required] rejects a null, empty or whitespace-only unit. IDProduto below follows
        /// the same rule, with the 14-character cap used for product ids in the other files.
        /// </summary>
        [Required]
        [StringLength(6)]
        public string Unidade { get; set; }
        public Nullable<double> Estoque_Inicial { get; set; }
        public Nullable<double> Estoque_Final { get; set; }
        public double Valor_Custo_Medio_Inicial { get; set; }
        public double Valor_Custo_Medio_Final { get; set; }
        public double Valor_Venda_Inicial { get; set; }
        public double Valor_Venda_Final { get; set; }
        public double Valor_Unitario { get; set; }
        public double Valor_ICMS_Retido { get; set; }
        public double Valor_Seguro { get; set; }
        public double Valor_Outras_Despesas_Acessorias { get; set; }
        [StringLength(3)]
        public string S017_ID { get; set; }
        [StringLength(10)]
        public string S018_ID { get; set; }
        /// <summary>
        /// Each IBS, CBS and IS group pairs a double rate with a money-typed base and a money-typed
        /// value; nothing here computes the value from the base and rate.
        /// </summary>
        public double AL_IBS { get; set; }
        /// <summary>
        /// TypeName money maps to the SQL Server money type, which keeps four decimal places, so a
        /// value like 12.345678 loses its last digits when stored.
        /// </summary>
        [Column(TypeName="money")]
        public decimal BC_IBS { get; set; }
        [Column(TypeName="money")]
        public decimal VL_IBS { get; set; }
        public double AL_CBS { get; set; }
        [Column(TypeName="money")]
        public decimal BC_CBS { get; set; }
        [Column(TypeName="money")]
        public decimal VL_CBS { get; set; }
        public double AL_IS { get; set; }
        [Column(TypeName="money")]
        public decimal BC_IS { get; set; }
        [Column(TypeName="money")]
        public decimal VL_IS { get; set; }
        [StringLength(2)]
        public string CST { get; set; }
        [StringLength(2)]
        public string Origem { get; set; }
        public Nullable<double> Custo_Real { get; set; }
        public Nullable<bool> Almoxarifado { get; set; }
        [Column(TypeName="money")]
        public decimal BC_ICMS { get; set; }
        [Column(TypeName="money")]
        public decimal BC_ICMS_Substituicao { get; set; }
        [Column(TypeName="money")]
        public decimal VL_ICMS { get; set; }
        [Column(TypeName="money")]
        public decimal VL_IPI { get; set; }
        /// <summary>
        /// This rate is a decimal stored as money, like AL_FCP and AL_FCPST and unlike the double
        /// AL_ fields, so it too is cut to four decimal places.
        /// </summary>
        [Column(TypeName="money")]
        public decimal AL_ICMS_Substituicao { get; set; }
        [StringLength(2)]
        public string CST_PIS { get; set; }
        [StringLength(2)]
        public string CST_COFINS { get; set; }
        public bool Bonificacao { get; set; }
        [Column(TypeName="money")]
        public decimal VL_PIS { get; set; }
        [Column(TypeName="money")]
        public decimal VL_COFINS { get; set; }
        public double AL_PIS { get; set; }
        public double AL_COFINS { get; set; }
        [Column(TypeName="money")]
        public decimal BC_IPI { get; set; }
        [Column(TypeName="money")]
        public decimal BC_COFINS { get; set; }
        [Column(TypeName="money")]
        public decimal BC_PIS { get; set; }
        /// <summary>
        /// Plain bools start as false on a new instance, so each flag must be set explicitly when a
        /// line needs it on.
        /// </summary>
        public bool IsGeraFinanceiro { get; set; }
        public bool IsMovimentaEstoque { get; set; }
        [Required]
        [StringLength(14)]
        public string IDProduto { get; set; }
        public double AL_ICMS_SN { get; set; }
        [Column(TypeName="money")]
        public decimal BC_ICMS_SN { get; set; }
        [Column(TypeName="money")]
        public decimal VL_ICMS_SN { get; set; }
        public bool IsCompraAtivoImobilizado { get; set; }
        public double AL_ICMS_DIF { get; set; }
        [Column(TypeName="money")]
        public decimal VL_ICMS_DIF { get; set; }
        [Column(TypeName="money")]
        public decimal BC_ICMS_DIF { get; set; }
        [Column(TypeName="money")]
        public decimal BC_FCP { get; set; }
        [Column(TypeName="money")]
        public decimal AL_FCP { get; set; }
        [Column(TypeName="money")]
        public decimal VL_FCP { get; set; }
        [Column(TypeName="money")]
        public decimal BC_FCPST { get; set; }
        [Column(TypeName="money")]
        public decimal AL_FCPST { get; set; }
        [Column(TypeName="money")]
        public decimal VL_FCPST { get; set; }
        /// <summary>
        /// Nullable stamp plus non-nullable Guid, the same sync pair as on
        /// L023_Descarga_MedidorTanque.
        /// </summary>
        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }
        public System.Guid Synch_ID { get; set; }
    
        /// <summary>
        /// Virtual single references next to the code fields above; this class declares no
        /// foreign-key attribute linking them.
        /// </summary>
        public virtual C003_UnidadesDeMedida C003_UnidadesDeMedida { get; set; }
        public virtual Entradas_Combustiveis Entradas_Combustiveis { get; set; }
        public virtual Produtos Produtos { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas { get; set; }
        public virtual Tanques Tanques { get; set; }
        public virtual S010_CFOP S010_CFOP { get; set; }
        public virtual S017_CST_IBSCBS S017_CST_IBSCBS { get; set; }
        public virtual S018_CT_IBSCBS S018_CT_IBSCBS { get; set; }

        public Lista_Entradas_Combustiveis()
        {
        }
    }
}
