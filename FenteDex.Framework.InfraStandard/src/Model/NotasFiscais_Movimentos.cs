using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Controle das notas fiscais emitidas ou a emitir.
    /// </summary>
    public class NotasFiscais_Movimentos
    {
        /// <summary>
        /// Sets each child collection to an empty set so that items, requests, carriers and
        /// referenced documents can be added before the first save.
        /// </summary>
        public NotasFiscais_Movimentos()
        {
            // PDV sales that make up this invoice. The link is made through
            // NotasFiscais_Itens.Codigo_NF.
            this.NotasFiscais_Itens = new HashSet<NotasFiscais_Itens>();
            // Transmission requests for this invoice. There may be several of them, for example
            // when a request is sent again.
            this.T008_Nfe_Solicitacoes = new HashSet<T008_Nfe_Solicitacoes>();
            // Carriers listed on the outgoing invoice.
            this.T013_NFSaida_Transportadores = new HashSet<T013_NFSaida_Transportadores>();
            // Fiscal coupons referenced by this invoice.
            this.T014_NFSaida_CFReferenciado = new HashSet<T014_NFSaida_CFReferenciado>();
            // Other invoices referenced by this invoice, for example the original invoice of a
            // complementary or return invoice. The value of Finalidade decides which kind applies.
            this.T015_NFSaida_NFReferenciada = new HashSet<T015_NFSaida_NFReferenciada>();
        }

        /// <summary>
        /// ID da nota fiscal.
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// ID do cliente.
        /// </summary>
        public Nullable<int> Codigo_Cliente { get; set; }

        /// <summary>
        /// Data e hora do movimento.
        /// </summary>
        public Nullable<System.DateTime> DataHora_Movimento { get; set; }

        /// <summary>
        /// Código de model nota fiscal: 65 (NFC-e), 55 (NF-e), 57 (CT-e) e 58 (MDF-e).
        /// </summary>
        [StringLength(6)]
        public string Codigo_Modelo { get; set; }

        /// <summary>
        /// Número da nota fiscal.
        /// </summary>
        public int Numero_Nota_Fiscal { get; set; }

        /// <summary>
        /// ID do CFOP.
        /// </summary>
        [StringLength(6)]
        public string S010_ID { get; set; }

        /// <summary>
        /// Verdadeiro se a nota fiscal foi estornada.
        /// </summary>
        public bool IsEstornado { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS retido.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorBaseCalculoICMSRetido { get; set; }

        /// <summary>
        /// Valor do ICMS retido.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorICMSRetido { get; set; }

        /// <summary>
        /// Verdadeiro se agrupado por valor de venda nos parcelamentos/quebras.
        /// </summary>
        public bool IsAgrupadoPorValorVenda { get; set; }

        /// <summary>
        /// KM do carro transportador.
        /// </summary>
        public int KM { get; set; }

        /// <summary>
        /// Placa do carro transportador.
        /// </summary>
        [StringLength(8)]
        public string Placa { get; set; }

        /// <summary>
        /// Dados adicionais.
        /// </summary>
        [Column(TypeName = "ntext")]
        public string DadosAdicionais { get; set; }

        /// <summary>
        /// Base de cálculo do IBS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_IBS { get; set; }

        /// <summary>
        /// Valor do IBS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_IBS { get; set; }

        /// <summary>
        /// Base de cálculo da CBS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_CBS { get; set; }

        /// <summary>
        /// Valor da CBS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_CBS { get; set; }

        /// <summary>
        /// Base de cálculo do IS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal BC_IS { get; set; }

        /// <summary>
        /// Valor do IS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal VL_IS { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorBaseDeCalculoDoICMS { get; set; }

        /// <summary>
        /// Valor do ICMS.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorDoICMS { get; set; }

        /// <summary>
        /// Valor do frete.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorFrete { get; set; }

        /// <summary>
        /// Valor do seguro.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorSeguro { get; set; }

        /// <summary>
        /// Valor de desconto.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// Valor de outras despesas.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorOutrasDespesasAcessorias { get; set; }

        /// <summary>
        /// Valor do IPI.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorIPI { get; set; }

        /// <summary>
        /// Valor total dos produtos.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorTotalDosProdutos { get; set; }

        /// <summary>
        /// Valor total da nota fiscal.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorTotalDaNota { get; set; }

        /// <summary>
        /// Valor de pauta/substituição do valor unitário.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorDePauta_VU { get; set; }

        /// <summary>
        /// Taxa do ICMS de Pauta/Substituição.
        /// </summary>
        public double ValorDePauta_TaxaDoICMS { get; set; }

        /// <summary>
        /// Verdadeiro se imprimir data hora de saída do produtos.
        /// </summary>
        public bool IsImprimirDataHoraSaida { get; set; }

        /// <summary>
        /// Verdadeiro se nota fiscal está a ser transmttida.
        /// </summary>
        public bool IsSelecionar { get; set; }

        /// <summary>
        /// Descrição da justifica de cancelamento da nota fiscal.
        /// </summary>
        [Column(TypeName = "ntext")]
        public string JustificativaDeCancelamento { get; set; }

        /// <summary>
        /// Data e hora do cancelamento da nota fiscal.
        /// </summary>
        public Nullable<System.DateTime> DataHora_Cancelamento { get; set; }

        /// <summary>
        /// Verdadeiro se emitido por caixa não tem ID de cliente.
        /// </summary>        
        public bool IsNFAvulsa { get; set; }

        /// <summary>
        /// Observações para a NF-e/NFC-e.
        /// </summary>
        [Column(TypeName = "ntext")]
        public string Observacao { get; set; }

        /// <summary>
        /// Verdadeiro se entrada. False se saída.
        /// </summary>
        public bool IsEntrada { get; set; }

        /// <summary>
        /// Finalidade de emissão da NFe: 1=Normal, 2=Complementar, 3=De ajusta, 4=Devolução.
        /// </summary>
        public short Finalidade { get; set; }

        /// <summary>
        /// Verdadeiro se a NFe foi denegada e registro será deletado posteriormente.
        /// </summary>
        public bool IsDenegada { get; set; }

        /// <summary>
        /// Protocolo de cancelamento de extemporâneo da NFe.
        /// </summary>
        [StringLength(17)]
        public string ProtocoloCancelamentoExtemporaneo { get; set; }

        /// <summary>
        /// Verdadeiro se for NF entrada e emitida pelo próprio estabelecimento.
        /// </summary>
        public bool IsEmissaoPropria { get; set; }

        /// <summary>
        /// As series de númereo 890 a 899 são de uso exclusivo para emissão de NF-e, avulsa, pelo contribuinte com seu certificado digital, através do site da Receita Federal (procNfeAvulsa.aspx).
        /// A NFC-e, NFe Avulsa e Nota fiscal de  Transporte Ferroviário de Carga somente pode ser utilizada a serie: 1, 890 a 899. 
        /// #1 - NFCe, NFe, Nota fiscal de  Transporte Ferroviário de Cargam, 
        /// #890 a 899 - NFe Avulsa. 
        /// 0 (zero) ou no intervalo de 1 a 889 será utilizada pelos contribuintes para emissão das notas normais.
        /// 900 a 999 são reservadas para uso do SCAN nas operações de contingência.
        /// </summary>
        [StringLength(3)]
        public string NFTerceiro_Serie { get; set; }

        /// <summary>
        /// Modelo da nota fiscal 55 ou 57.
        /// </summary>
        [StringLength(2)]
        public string NFTerceiro_Modelo { get; set; }

        /// <summary>
        ///Nonce - campo em branco, se for impresso, NÃO afetará o xml da NFC-e no Centro Sul, porém caso alguma informação seja inserida que não seja apenas o preenchimento do campo, será gerada uma rejeição;
        ///Callback - campo em branco, se for impresso, NÃO afetará o xml da NFC-e, porém caso alguma informação seja inserida que não seja apenas o preenchimento do campo, será gerada uma rejeição;
        ///Redirect - campo em branco, se for impresso, NÃO afetará o xml da NFC-e, porém caso alguma informação seja inserida que não seja apenas o preenchimento do campo, será gerada uma rejeição;
        ///SP - Campo em branco, se for impresso, NÃO afetará o xml da NFC-e, porém caso alguma informação seja inserida que não seja apenas o preenchimento do campo, será gerada uma rejeição;
        ///GO - Campo em branco, se for impresso, NÃO afetará o xml da NFC-e, porém caso alguma informação seja inserida que não seja apenas o preenchimento do campo, será gerada uma rejeição;
        ///RS -Campo em branco, se for impresso, NÃO afetará o xml da NFC-e, porém caso alguma inforamação seja inserida que não seja apenas o preenchimento do campo, será gerada uma rejeição;
        ///PR - Campo em branco, se for impresso, NÃO afetará o xml da NFC-e, porém caso alguma informação seja inserida que não seja apenas o preenchimento do campo, será gerada uma rejeição;ç
        ///MS - no momento em que a empresa estiver consultando status ela precisará passar os campos: Dt Emissão, N° NF, Serie, Valor Total;
        ///MG - no momento que a empresa estiver consultando status ela precisará passar os campos: Dt Emissão, N° NF, Serie, Valor Total.
        /// </summary>
        [StringLength(8)]
        public string CodigoAleatorio { get; set; }

        /// <summary>
        /// ID de fidelização da NFC-e.
        /// </summary>
        [StringLength(250)]
        public string ChaveAutenticacaoFidelizacao { get; set; }

        /// <summary>
        /// Serializar objeto json do retorno de fidelidade do Banco de Dados Supermercadista.
        /// </summary>
        public string JsonFidelidade { get; set; }

        /// <summary>
        /// Data da última sincronização pelo Synch.
        /// </summary>
        public Nullable<System.DateTime> SynchFidelidade_Stamp { get; set; }

        /// <summary>
        /// Data da última exportação para o local, site e/ou filial do Synch.
        /// </summary>
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }

        /// <summary>
        /// Navigation to the invoice model, matched through Codigo_Modelo (65, 55, 57 or 58).
        /// </summary>
        public virtual Modelo_Notas_Fiscais Modelo_Notas_Fiscais { get; set; }

        /// <summary>
        /// The customer of the invoice. Codigo_Cliente is nullable, so this is null for walk-in
        /// invoices that have no registered customer (see IsNFAvulsa).
        /// </summary>
        public virtual NotasFiscais_Clientes NotasFiscais_Clientes { get; set; }

        /// <summary>
        /// A single return record from the tax authority for this invoice. It may be null before
        /// transmission.
        /// </summary>
        public virtual T009_Nfe_Retornos T009_Nfe_Retornos { get; set; }

        /// <summary>
        /// The CT-e details. These are used only when Codigo_Modelo is 57.
        /// </summary>
        public virtual T023_CTe T023_CTe { get; set; }

        /// <summary>
        /// The MDF-e details. These are used only when Codigo_Modelo is 58.
        /// </summary>
        public virtual T024_MDFe T024_MDFe { get; set; }
        
        /// <summary>
        /// Virtual so that an ORM can load it lazily. It starts empty from the constructor.
        /// </summary>
        public virtual ICollection<NotasFiscais_Itens> NotasFiscais_Itens { get; set; }

        /// <summary>
        /// Navigation to the CFOP entity, matched through S010_ID, which is limited to 6
        /// characters.
        /// </summary>
        public virtual S010_CFOP S010_CFOP { get; set; }

        /// <summary>
        /// Virtual so that an ORM can load it lazily. It starts empty from the constructor.
        /// </summary>
        public virtual ICollection<T008_Nfe_Solicitacoes> T008_Nfe_Solicitacoes { get; set; }

        /// <summary>
        /// Virtual so that an ORM can load it lazily. It starts empty from the constructor.
        /// </summary>
        public virtual ICollection<T013_NFSaida_Transportadores> T013_NFSaida_Transportadores { get; set; }

        /// <summary>
        /// Virtual so that an ORM can load it lazily. It starts empty from the constructor.
        /// </summary>
        public virtual ICollection<T014_NFSaida_CFReferenciado> T014_NFSaida_CFReferenciado { get; set; }

        /// <summary>
        /// Virtual so that an ORM can load it lazily. It starts empty from the constructor.
        /// </summary>
        public virtual ICollection<T015_NFSaida_NFReferenciada> T015_NFSaida_NFReferenciada { get; set; }

    }
}
