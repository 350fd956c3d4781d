using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Classe que representa os produtos a entrada de materiais.
    /// Para Usuário: Produtos de Entrada de Estoque
    /// </summary>
    public class Lista_Entradas_Produtos
    {
        /// <summary>
        /// Código do sistema, campo interno.
        /// Para usuário: Código
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Campo de código de relacionamento com Lista_Entradas. 
        /// Para usuário: Entrada
        /// </summary>
        public int? Codigo_Entrada { get; set; }

        /// <summary>
        /// Para usuário: Quantidade
        /// </summary>
        public double? Qtde { get; set; }

        /// <summary>
        /// Para usuário: Porcentagem ICMS
        /// </summary>
        public double? Percentual_ICMS { get; set; }

        /// <summary>
        /// Para usuário: Porcentagem_IPI
        /// </summary>
        public double? Percentual_IPI { get; set; }

        /// <summary>
        /// Para usuário: Porcentagem Lucro
        /// </summary>
        public double? Percentual_Lucro { get; set; }

        /// <summary>
        /// Código do Sistema, Campo interno.
        /// Para usuário: Plano de Conta
        /// </summary>
        [StringLength(12)]
        public string Plano_Conta { get; set; }

        /// <summary>
        /// Código do Sistema, Campo interno.
        /// Para usuário: Produto
        /// </summary>
        [Required, StringLength(14)]
        public string Produto { get; set; }

        /// <summary>
        /// Para usuário: Valor Frete
        /// </summary>
        public double Valor_Frete { get; set; }

        /// <summary>
        /// Para usuário: Valor Pago
        /// </summary>
        public double Valor_Pago { get; set; }

        /// <summary>
        /// Para usuário: Valor Desconto
        /// </summary>
        public double Valor_Desconto { get; set; }

        /// <summary>
        /// Se a entrada é dentro do estado, "Nota vinda de dentro do estado".
        /// Para usuário: Nota Interna
        /// </summary>
        public bool? Entrada_Interna { get; set; }

        /// <summary>
        /// Código do sistema, campo interno.
        /// Para usuário: Natureza da Operação
        /// </summary>
        [StringLength(6)]
        public string CFOP { get; set; }

        /// <summary>
        /// Código do sistema, campo interno.
        /// Para usuário: Und Compra
        /// </summary>
        [Required, StringLength(6)]
        public string Unidade { get; set; }

        /// <summary>
        /// Para usuário: Estoque Inicial
        /// </summary>
        public double? Estoque_Inicial { get; set; }

        /// <summary>
        /// Para usuário: Estoque Final
        /// </summary>
        public double? Estoque_Final { get; set; }

        /// <summary>
        /// Para usuário: Custo Médio Inicial
        /// </summary>
        public double Valor_Custo_Medio_Inicial { get; set; }

        /// <summary>
        /// Para usuário: Custo Médio Final
        /// </summary>
        public double Valor_Custo_Medio_Final { get; set; }

        /// <summary>
        /// Para usuário: Valor Venda Inicial
        /// </summary>
        public double Valor_Venda_Inicial { get; set; }

        /// <summary>
        /// Para usuário: Valor Venda Final.
        /// </summary>
        public double Valor_Venda_Final { get; set; }

        /// <summary>
        /// Para usuário: Valor_Unitário.
        /// </summary>
        public double Valor_Unitario { get; set; }

        /// <summary>
        /// Para usuário: Valor ICMS Retido.
        /// </summary>
        public double Valor_ICMS_Retido { get; set; }

        /// <summary>
        /// Para usuário: Valor Seguro
        /// </summary>
        public double Valor_Seguro { get; set; }

        /// <summary>
        /// Para usuário: Outras Despesas Acessórias
        /// </summary>
        public double Valor_Outras_Despesas_Acessorias { get; set; }

        /// <summary>
        /// Código do Sistema, Campo interno.
        /// Para usuário: Cód CST IBS CBS
        /// </summary>
        [StringLength(3)]
        public string S017_ID { get; set; }

        /// <summary>
        /// Código do Sistema, Campo interno.
        /// Para usuário: Cod Classificacao Tributaria
        /// </summary>
        [StringLength(10)]
        public string S018_ID { get; set; }

        /// <summary>
        /// Para usuário: Al do IBS
        /// </summary>
        public double AL_IBS { get; set; }

        /// <summary>
        /// Para usuário: Base Calculo IBS
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_IBS { get; set; }

        /// <summary>
        /// Para usuário: Valor IBS
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_IBS { get; set; }

        /// <summary>
        /// Para usuário: Al do CBS
        /// </summary>
        public double AL_CBS { get; set; }

        /// <summary>
        /// Para usuário: Base Calculo CBS
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_CBS { get; set; }

        /// <summary>
        /// Para usuário: Valor CBS
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_CBS { get; set; }

        /// <summary>
        /// Para usuário:Al do IS
        /// </summary>
        public double AL_IS { get; set; }

        /// <summary>
        /// Para usuário: Base Calculo IS
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_IS { get; set; }

        /// <summary>
        /// Para usuário: Valor IS
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_IS { get; set; }

        /// <summary>
        /// Para usuário: CST ICMS
        /// </summary>
        [StringLength(2)]
        public string CST { get; set; }

        /// <summary>
        /// Para usuário: Origem
        /// </summary>
        [StringLength(2)]
        public string Origem { get; set; }

        /// <summary>
        /// Utilizado nos custos de reposição nas saída de vendas.
        /// O sistema irá gravar o custo médio atual no momento da venda.
        /// O Custo das vendas é = Qtde * Custo Médio Atual.
        /// </summary>
        public double? Custo_Real { get; set; }

        /// <summary>
        /// Para usuário: Almoxarifado
        /// </summary>
        public bool? Almoxarifado { get; set; }

        /// <summary>
        /// Para usuário: Base de Cálculo do ICMS
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_ICMS { get; set; }

        /// <summary>
        /// Para usuário: Base de Calculo do ICMS Substituição
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_ICMS_Substituicao { get; set; }

        /// <summary>
        /// Para usuário: Valor ICMS
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_ICMS { get; set; }

        /// <summary>
        /// Para usuário: Valor IPI
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_IPI { get; set; }

        /// <summary>
        /// Para usuário: Al do ICMS Substituicao
        /// </summary>
        [Column(TypeName = "money")]
        public decimal AL_ICMS_Substituicao { get; set; }

        /// <summary>
        /// Para usuário: CST PIS
        /// </summary>
        [StringLength(2)]
        public string CST_PIS { get; set; }

        /// <summary>
        /// Para usuário: Cst COFINS
        /// </summary>
        [StringLength(2)]
        public string CST_COFINS { get; set; }

        /// <summary>
        /// Para usuário: Bonificação
        /// </summary>
        public bool Bonificacao { get; set; }

        /// <summary>
        /// Para usuário: Valor PIS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_PIS { get; set; }

        /// <summary>
        /// Para usuário: Valor COFINS
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_COFINS { get; set; }

        /// <summary>
        /// Para usuário: Al do PIS
        /// </summary>
        public double AL_PIS { get; set; }

        /// <summary>
        /// Para usuário: Al do COFINS
        /// </summary>
        public double AL_COFINS { get; set; }

        /// <summary>
        /// Para usuário: Base Calculo IPI.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_IPI { get; set; }

        /// <summary>
        /// Para usuário: Base Calculo COFINS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_COFINS { get; set; }

        /// <summary>
        /// Para usuário: Base Calculo PIS
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_PIS { get; set; }

        /// <summary>
        /// Para usuário: Gera Financeiro
        /// </summary>
        public bool IsGeraFinanceiro { get; set; }

        /// <summary>
        /// Para usuário: Movimenta Estoque
        /// </summary>
        public bool IsMovimentaEstoque { get; set; }

        /// <summary>
        /// Para usuário: Al ICMS Simples Nacional
        /// </summary>
        public double AL_ICMS_SN { get; set; }

        /// <summary>
        /// Para usuário: Base Calculo ICMS Simples Nacional
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_ICMS_SN { get; set; }

        /// <summary>
        /// Para usuário: Vl ICMS Simples Nacional
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_ICMS_SN { get; set; }

        /// <summary>
        /// Para usuário: Compra de Ativo Imobilizado
        /// </summary>
        public bool IsCompraAtivoImobilizado { get; set; }

        /// <summary>
        /// Para usuário: Al ICMS Diferido
        /// </summary>
        public double AL_ICMS_DIF { get; set; }

        /// <summary>
        /// Para usuário: Valor ICMS Diferido
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_ICMS_DIF { get; set; }

        /// <summary>
        /// Para usuário: Base Calculo ICMS Diferido
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_ICMS_DIF { get; set; }

        /// <summary>
        /// Para usuário: Base Calculo FCP
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_FCP { get; set; }

        /// <summary>
        /// Para usuário: Al FCP
        /// </summary>
        [Column(TypeName = "money")]
        public decimal AL_FCP { get; set; }

        /// <summary>
        /// Para usuário: Valor FCP
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_FCP { get; set; }

        /// <summary>
        /// Para usuário: Base Calculo FCP_ST
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_FCPST { get; set; }

        /// <summary>
        /// Para usuário: Al FCP_ST
        /// </summary>
        [Column(TypeName = "money")]
        public decimal AL_FCPST { get; set; }

        /// <summary>
        /// Para usuário: Vl FCP_ST
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_FCPST { get; set; }

        /// <summary>
        /// Navigation to the unit of measure record. Unidade is Required, so every stored row
        /// carries a unit code for this link. Like the other references below, it is virtual so
        /// that a derived proxy class can override the getter, for example to load the related
        /// record on first access.
        /// </summary>
        public virtual C003_UnidadesDeMedida C003_UnidadesDeMedida { get; set; }
        /// <summary>
        /// Navigation to the parent entry. Codigo_Entrada is nullable, so this reference can be
        /// null for an item that is not yet attached to an entry. Check for null before reading
        /// through it.
        /// </summary>
        public virtual Entradas_Produtos Entradas_Produtos { get; set; }
        /// <summary>
        /// Navigation to the chart of accounts entry. Plano_Conta is optional and holds at most 12
        /// characters, so this reference may be null when no account is set on the item.
        /// </summary>
        public virtual Plano_de_Contas Plano_de_Contas { get; set; }
        /// <summary>
        /// Navigation to the product. Produto is Required and limited to 14 characters, so a row
        /// that passes validation always names a product for this link.
        /// </summary>
        public virtual Produtos Produtos { get; set; }
        /// <summary>
        /// Navigation to the CFOP record. The CFOP code is optional and holds at most 6 characters,
        /// so this reference may be null.
        /// </summary>
        public virtual S010_CFOP S010_CFOP { get; set; }
        /// <summary>
        /// Navigation for the IBS/CBS CST code held in S017_ID. That code is optional and holds at
        /// most 3 characters, so this reference may be null.
        /// </summary>
        public virtual S017_CST_IBSCBS S017_CST_IBSCBS { get; set; }
        /// <summary>
        /// Navigation for the tax classification code held in S018_ID. That code is optional and
        /// holds at most 10 characters, so this reference may be null.
        /// </summary>
        public virtual S018_CT_IBSCBS S018_CT_IBSCBS { get; set; }
    }
}
