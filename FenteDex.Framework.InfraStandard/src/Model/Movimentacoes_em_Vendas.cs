using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Registros de vendas e ressuprimentos de combustível.
    /// </summary>
    public class Movimentacoes_em_Vendas : ICloneable
    {
        /// <summary>
        /// ID do registro.
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// ID da impressora fiscal do PDV. Nulo para registros de ressuprimento.
        /// </summary>
        public Nullable<int> IdPdv { get; set; }

        /// <summary>
        /// ID do produto ou 77 para registros de ressuprimento de combustível.
        /// </summary>
        public string Codigo_Produto { get; set; }

        /// <summary>
        /// ID da venda ou id do ressuprimento de combustível.
        /// </summary>
        public Nullable<int> IdVenda { get; set; }

        /// <summary>
        /// Verdadeiro se essa venda é complementar a cupom anterior.
        /// </summary>
        public Nullable<bool> Cupom_Complementar { get; set; }

        /// <summary>
        /// Data do movimento.
        /// </summary>
        public Nullable<System.DateTime> Data_Movimento { get; set; }

        /// <summary>
        /// Descrição do produto, serviço ou compra de combustível.
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Verdadeiro se impressa ECF.
        /// </summary>
        public Nullable<bool> ECF { get; set; }

        /// <summary>
        /// Verdadeiro se a venda for estornada.
        /// </summary>
        public Nullable<bool> Estornado { get; set; }

        /// <summary>
        /// Forma de pagamento: D$, M$, N$, >>, CH e demais formas.
        /// </summary>
        [StringLength(10)]
        public string Forma_Pagto { get; set; }

        /// <summary>
        /// Funcionário que efetuou a venda do produto, serviço ou combustível.
        /// </summary>
        public string Funcionario { get; set; }

        /// <summary>
        /// Hora do movimento.
        /// </summary>
        public Nullable<System.DateTime> Hora_Movimento { get; set; }

        /// <summary>
        /// Número do cupom fiscal.
        /// </summary>
        public Nullable<int> Numero_Cupom_Fiscal { get; set; }

        /// <summary>
        /// Número do documento.
        /// </summary>
        public Nullable<int> Numero_Documento { get; set; }

        /// <summary>
        /// Quantidade de produtos vendidos.
        /// </summary>
        public Nullable<double> Qtde { get; set; }

        /// <summary>
        /// ID do tanque de combustível.
        /// </summary>
        [StringLength(3)]
        public string Tanque { get; set; }

        /// <summary>
        /// Verdadeiro se emprestado a terceiros.
        /// </summary>
        public Nullable<bool> Terceiros { get; set; }

        /// <summary>
        /// Tipo de movimento: S (Saída), E (Entrada), Q (Quebra), D (Deteriorado), P (Emprestado), V (Vencido), A (Alteração de custo/venda), T (Transferência).
        /// </summary>
        [StringLength(1)]
        public string Tipo { get; set; }

        /// <summary>
        /// Verdadeiro se este item foi gerado por uma transferência no valor de venda.
        /// </summary>
        public Nullable<bool> Transferencia { get; set; }

        /// <summary>
        /// Valor do acréscimo do produto, serviço ou combustível na venda. ATENÇÃO: Esse campo não é utilizado no item e sim no cupom fiscal ou nota de venda balcão.
        /// </summary>
        public Nullable<double> Valor_Acrescimo { get; set; }

        /// <summary>
        /// Valor do desconto do produto, serviço ou combustível na venda. ATENÇÃO: Esse campo não é utilizado no item e sim no cupom fiscal ou nota de venda balcão.
        /// </summary>
        public Nullable<double> Valor_Desconto { get; set; }

        /// <summary>
        /// Valor de custo do produto ou serviço na data do lançamento ou custo do combustível no ressuprimento.
        /// </summary>
        public Nullable<double> Valor_Custo { get; set; }

        /// <summary>
        /// Preço de venda do prodruto, serviço ou combustível.
        /// </summary>
        public Nullable<double> Valor_Venda { get; set; }

        /// <summary>
        /// Indica se esta venda deve ser emitida em nota fiscal.
        /// </summary>
        public Nullable<bool> NF { get; set; }

        /// <summary>
        /// Número da nota fiscal.
        /// </summary>
        public Nullable<int> Numero_NF { get; set; }

        /// <summary>
        /// Verdadeiro se houve automação na tancagem ou vendas de combustível.
        /// </summary>
        public Nullable<bool> Automacao { get; set; }

        /// <summary>
        /// Código do produto para baixa de estoque nas tancagens que são produtos que estão estoque.
        /// </summary>
        public Nullable<int> Codigo_Item { get; set; }

        /// <summary>
        /// Código da situação tributária do produto, serviço ou combustível.
        /// </summary>
        public string Situacao_Tributaria { get; set; }

        /// <summary>
        /// Alíquota de ICMS de combustíveis do fabricante.
        /// </summary>
        public Nullable<double> Aliquota { get; set; }

        /// <summary>
        /// Data e hora que foi efetuado o registro do fechamento da venda na ECF.
        /// </summary>
        public System.DateTime Data_ECF { get; set; }

        /// <summary>
        /// Código do cliente.
        /// </summary>
        [StringLength(6)]
        public string Cliente { get; set; }

        /// <summary>
        /// CPF ou CNPJ do cliente.
        /// </summary>
        [StringLength(18)]
        public string CPF_CNPJ { get; set; }

        /// <summary>
        /// PLACA do clinete.
        /// </summary>
        [StringLength(10)]
        public string Placa { get; set; }

        /// <summary>
        /// Diferença do arredondamento quando usado o arredondamento automático. Usado no modelo D, Modelo 4 Normalizado.
        /// </summary>
        public Nullable<double> ValorDiferencaArredondamento { get; set; }

        /// <summary>
        /// Campo criado para gravar o valor de leitura do encerrante nos itens de combustíveis. Usado no modelo D, Modelo 4 Normalizado.
        /// </summary>
        public double LeituraDoEncerrante { get; set; }

        /// <summary>
        /// Campo identificador da atividade.
        /// </summary>
        [Required]
        [StringLength(1)]
        public string IAT { get; set; }

        /// <summary>
        /// Campo identificador do produto ou servico.
        /// </summary>
        [Required]
        [StringLength(1)]
        public string IPPT { get; set; }

        /// <summary>
        /// Unidade de medida do produdo, serviço ou combustível na venda.
        /// </summary>
        [Required]
        [StringLength(6)]
        public string Unidade { get; set; }

        /// <summary>
        /// Contitador de cupons fiscais reinicia a partir de 0 por dia.
        /// </summary>
        public Nullable<int> CCF { get; set; }

        /// <summary>
        /// Grande total do ECF.
        /// </summary>
        public Nullable<int> GNF { get; set; }

        /// <summary>
        /// Verdadeiro se o item foi estornado.
        /// </summary>
        public bool IsEstornado { get; set; }

        /// <summary>
        /// Nome do cliente de combustível.
        /// </summary>
        [StringLength(100)]
        public string NomeDoCliente { get; set; }

        /// <summary>
        /// Valor do acréscimo no item com o rateio. Usado no modelo D, Modelo 4 Normalizado e Modelo 21.
        /// </summary>
        public Nullable<double> ValorAcrescimoNoItem { get; set; }

        /// <summary>
        /// Valor do desconto no item com o rateio. Usado no modelo D, Modelo 4 Normalizado e Modelo 21.
        /// </summary>
        public Nullable<double> ValorDescontoNoItem { get; set; }

        /// <summary>
        /// Totalizador parcial onde este item foi registrado na venda: T1, T2, T3, S1, S2, S3, DR1R e demais.
        /// </summary>
        [StringLength(20)]
        public string TotalizadorParcial { get; set; }

        /// <summary>
        /// Verdareiro se ITEM é serviço.
        /// </summary>
        public bool IsServico { get; set; }

        /// <summary>
        /// Verdadeiro se foi emitido um cupom de cancelamento através de item do cupom fiscal aberto.
        /// </summary>
        public bool IsCanceladoAntesDeTotalizado { get; set; }

        /// <summary>
        /// Valor unitário do item para ser utilizado no espelho da NFC-E.
        /// </summary>
        public double Valor_Unitario { get; set; }

        /// <summary>
        /// Código do modelo de nota fiscal de consumidor.
        /// </summary>
        [StringLength(2)]
        public string NFConsumidor_Modelo { get; set; }

        /// <summary>
        /// Código da série de nota fiscal de consumidor.
        /// </summary>
        [StringLength(3)]
        public string NFConsumidor_Serie { get; set; }

        /// <summary>
        /// Código da subsérioe de nota fiscal de consumidor.
        /// </summary>
        [StringLength(2)]
        public string NFConsumidor_SubSerie { get; set; }

        /// <summary>
        /// Valor do imposto COFINS do item.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorCOFINS { get; set; }

        /// <summary>
        /// Valor do imposto PIS do item.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorPIS { get; set; }

        /// <summary>
        /// ID de fidelização do produto.
        /// </summary>
        [StringLength(14)]
        public string IDProduto { get; set; }

        /// <summary>
        /// ID de fidelização do cliente.
        /// </summary>
        [StringLength(20)]
        public string IDIdentFID { get; set; }

        /// <summary>
        /// Código da CST para operações com bens e serviços do IBS/CBS.
        /// </summary>
        [StringLength(3)]
        public string S017_ID { get; set; }

        /// <summary>
        /// Código da Classificação Tributáriaia do IBS/CBS.
        /// </summary>
        [StringLength(10)]
        public string S018_ID { get; set; }

        /// <summary>
        /// Alíquota do IBS.
        /// </summary>
        public double AL_IBS { get; set; }

        /// <summary>
        /// Base de calculo do IBS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_IBS { get; set; }

        /// <summary>
        /// Valor do IBS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_IBS { get; set; }

        /// <summary>
        /// Alíquota da CBS.
        /// </summary>
        public double AL_CBS { get; set; }

        /// <summary>
        /// Base de calculo da CBS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_CBS { get; set; }

        /// <summary>
        /// Valor do CBS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_CBS { get; set; }

        /// <summary>
        /// Alíquota do IS.
        /// </summary>
        public double AL_IS { get; set; }

        /// <summary>
        /// Base de calculo do IS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_IS { get; set; }

        /// <summary>
        /// Valor do IS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_IS { get; set; }

        /// <summary>
        /// Código da CST para operações relativas a ICMS do combustível.
        /// </summary>
    [StringLength(2)]
        public string CST_ICMS { get; set; }

        /// <summary>
        /// Código da CST para opeadções relativas a PIS/COFINS.
        /// </summary>
    [StringLength(2)]
        public string CST_PISCOFINS { get; set; }

        /// <summary>
        /// Alíquota do PIS.
        /// </summary>
    public Nullable<double> Aliquota_PIS { get; set; }

        /// <summary>
        /// Alíquota da COFINS.
        /// </summary>
    public Nullable<double> Aliquota_COFINS { get; set; }

        /// <summary>
        /// Alíquota de IPI.
        /// </summary>
    public Nullable<double> Aliquota_IPI { get; set; }

        /// <summary>
        /// Alíquota do ICMS-ST.
        /// </summary>
    public Nullable<double> Aliquota_ICMS_ST { get; set; }

        /// <summary>
        /// Valor da base de cálculo de ICMS.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> BaseDeCalculo_ICMS { get; set; }

        /// <summary>
        /// Valor de base de cálculo de ICMS-ST.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> BaseDeCalculo_ICMS_ST { get; set; }

        /// <summary>
        /// Valor de base de cálculo de PIS.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> BaseDeCalculo_PIS { get; set; }

        /// <summary>
        /// Valor de base de cálculo de COFINS.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> BaseDeCalculo_COFINS { get; set; }

        /// <summary>
        /// Valor de imposto de ICMS.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_ICMS { get; set; }

        /// <summary>
        /// Valor de imposto de ICMS-ST.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_ICMS_ST { get; set; }

        /// <summary>
        /// Valor de imposto de IPI.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> Valor_IPI { get; set; }

        /// <summary>
        /// Valor de Pauta do ICMS.
        /// <para>ValorDePauta = ValorDeCusto * (TaxaDoICMSDePauta / 100)</para>
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> ValorDePauta { get; set; }

        /// <summary>
        /// Taxa do ICMS de Pauta/Substituição.
        /// </summary>
        public Nullable<double> TaxaDoICMSDePauta { get; set; }

        /// <summary>
        /// Código do CFOP.
        /// </summary>
        [StringLength(6)]
        public string S010_ID { get; set; }

        /// <summary>
        /// Base de cálculo do IPI.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> BC_IPI { get; set; }

        /// <summary>
        /// Valor de frete.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> VL_Frete { get; set; }

        /// <summary>
        /// Valor de seguro.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> VL_Seguro { get; set; }

        /// <summary>
        /// Vlaor de outras despesas.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> VL_Outras { get; set; }

        /// <summary>
        /// Verdadeiro se o item é uma movimentação física de estoque.
        /// </summary>
        public Nullable<bool> IsMovimentacaoFisicaDoEstoque { get; set; }

        /// <summary>
        /// Código da CST para operações relativas a COFINS do combustível.
        /// </summary>
        [StringLength(2)]
        public string CST_COFINS { get; set; }

        /// <summary>
        /// Verdadeiro se cliente é especial.
        /// </summary>
        public bool IsClienteEspecial { get; set; }

        /// <summary>
        /// Valor unitário cobrado do cliente especial.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorUnitarioClienteEspecial { get; set; }

        /// <summary>
        /// ID do cliente especial.
        /// </summary>
        [StringLength(6)]
        public string IDClienteEspecial { get; set; }

        /// <summary>
        /// Valor total de impostos incidentes.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorTotalImpostos { get; set; }

        /// <summary>
        /// Valor de acréscimo do registro sem rateio.
        /// </summary>
        public Nullable<double> Valor_Acrescimo_SemRateio { get; set; }

        /// <summary>
        /// Valor de desconto do registro sem rateio.
        /// </summary>
        public Nullable<double> Valor_Desconto_SemRateio { get; set; }

        /// <summary>
        /// Indica se este produto/serviço faz parte de uma NF avulsa.
        /// </summary>
        public bool IsNFAvulsa { get; set; }

        /// <summary>
        /// Verdadeiro se marcado na atualiza de preços.
        /// </summary>
        public Nullable<bool> IsChecked { get; set; }

        /// <summary>
        /// Verdadeiro se PDV é spooling e não cancelado no PDV.
        /// </summary>
        public Nullable<bool> IsPDVSpooling { get; set; }

        /// <summary>
        /// Valor total de impostos federais incidentes.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> ValorTotalImpostos_Federal { get; set; }

        /// <summary>
        /// Valor total de impostos estaduais incidentes.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> ValorTotalImpostos_Estadual { get; set; }

        /// <summary>
        /// Valor total de impostos municipais incidentes.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> ValorTotalImpostos_Municipal { get; set; }

        /// <summary>
        /// Valor total de impostos de importação indidentes.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> ValorTotalImpostos_Importacao { get; set; }

        /// <summary>
        /// Venda/Compra de mercadoria em terceiros.
        /// </summary>
        public bool IsNFTerceiro { get; set; }

        /// <summary>
        /// Verdadeiro se o item for marcado na venda PDV e Modelo 2 Monitoramento. 
        /// </summary>
        public Nullable<bool> IsPDVChecked { get; set; }

        /// <summary>
        /// Valor unitário do item de terceiro.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> ValorUnitarioTerceiro { get; set; }

        /// <summary>
        /// ID do caixa composto pelo IDEcf e CCF.
        /// </summary>
        public Nullable<int> IDCaixa { get; set; }

        /// <summary>
        /// Valor da contribuição previdenciária.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> VlAdRem { get; set; }

        /// <summary>
        /// Alíquota do IRRF.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> AliquotaIrrf { get; set; }

        /// <summary>
        /// Valor do IRRF.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> ValorIrrf { get; set; }

        /// <summary>
        /// Data da última sincronização pelo Synch.
        /// </summary>
        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }

        /// <summary>
        /// Identificador único do GUID desse regisro.
        /// </summary>
        public System.Guid Synch_ID { get; set; }

        /// <summary>
        /// Data da última exportação para o local, site e/ou filial do Synch.
        /// </summary>
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }

        /// <summary>
        /// Navigation to the parent movement record. It is virtual so that an ORM can substitute a
        /// lazy-loading proxy, and it stays null until it is loaded or assigned. The foreign key
        /// that links it is not declared on this class, so the mapping decides which column joins
        /// it.
        /// </summary>
        public virtual Movimentacoes Movimentacoes { get; set; }

        /// <summary>
        /// Navigation to the unit-of-measure entity. It is virtual for proxy loading. Unidade is
        /// required and limited to 6 characters, so any code it refers to has to fit in that width.
        /// </summary>
        public virtual C003_UnidadesDeMedida C003_UnidadesDeMedida { get; set; }

        /// <summary>
        /// Navigation to the customer record. It is virtual for proxy loading and may be null when
        /// Cliente is empty or the row has not been loaded.
        /// </summary>
        public virtual Clientes Clientes { get; set; }

        /// <summary>
        /// Navigation to the fiscal printer. IdPdv is nullable, so resupply rows with no point of
        /// sale can leave this navigation null.
        /// </summary>
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }

        /// <summary>
        /// Navigation to the CFOP entity, matched through S010_ID, which is limited to 6
        /// characters.
        /// </summary>
        public virtual S010_CFOP S010_CFOP { get; set; }

        /// <summary>
        /// Navigation to the IBS/CBS CST entity, matched through S017_ID, which is limited to 3
        /// characters.
        /// </summary>
        public virtual S017_CST_IBSCBS S017_CST_IBSCBS { get; set; }

        /// <summary>
        /// Navigation to the IBS/CBS tax classification entity, matched through S018_ID, which is
        /// limited to 10 characters.
        /// </summary>
        public virtual S018_CT_IBSCBS S018_CT_IBSCBS { get; set; }

        /// <summary>
        /// Returns a shallow copy of this record. Value-type fields and strings are duplicated
        /// field by field. The navigation properties in the copy still point to the same related
        /// objects as the original, so changing a related entity through the copy changes it for
        /// the original too. Synch_ID and Codigo are copied unchanged, so a clone that will be
        /// saved as a new row needs new key values first.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone skips every constructor and performs no deep copy of referenced
            // objects.
            return this.MemberwiseClone();
        }
    }
}
