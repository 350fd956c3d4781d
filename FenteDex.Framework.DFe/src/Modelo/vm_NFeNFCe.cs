/*
 * Holds an NF-e or NFC-e in display form and builds the DANFE texts from it. The constructor
 * creates every aggregate and list and switches both tax-display flags on. The text helpers read
 * the stored fields without changing them. TextoRecebimento builds the receipt sentence, the other
 * text helpers turn each ';' into a line break, and CalculateLenghtTextoMultiline estimates how
 * many printed rows such a text needs.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace FenteDex.Framework.DFe.Modelo
{
    /// <summary>
    /// Classe para ser usada visualmente em HTML, PDF ou outro objetivo. 
    /// Essa camada supri a diferença de NFe para NFe de NFCe para Sat, ou seja, essas diferenças são em nivel de Xml e não de necessidades da visualização.
    /// </summary>
    public class vm_NFeNFCe
    {
        public int AppSystemBuild { get; set; }
        #region Propriedades do Cabeçalho
        public string ChaveAcesso { get; set; }
        public Int64 NfNumero { get; set; }
        public Int64 NfSerie { get; set; }
        public Int64 NfModelo { get; set; }
        public string IDVenda { get; set; }
        public string Frentistas { get; set; }
        public string MensagemPromocional { get; set; }
        public string NaturezaOperacao { get; set; }
        public bool IsReadInfAdicionalXml { get; set; }
        public string InformacoesFisco { get; set; }
        public string InformacoesAdicionais { get; set; }
        public string InformacoesComplementar { get; set; }
        public string InformacoesMensagemPromocional { get; set; }
        public string InformacoesIRRF { get; set; }
        public DateTime? DataHoraEmissao { get; set; }
        public DateTime? DataSaidaEntrada { get; set; }
        public DateTime? DataHoraRecto { get; set; }
        public TimeSpan? HoraSaidaEntrada { get; set; }

        public EmpresaViewModel Emitente { get; set; }
        public EmpresaViewModel Destinatario { get; set; }
        /// <summary>
        /// Only the two SVC contingency values change the output of TextoAdicionalFisco.
        /// </summary>
        public FormaEmissao TipoEmissao { get; set; }
        public string Protocolo { get; set; }
        public string ProtocoloComDtHr { get; set; }
        #endregion
        public List<DuplicataViewModel> Duplicatas { get; set; }
        public TransportadoraViewModel Transportadora { get; set; }
        public CalculoImpostoViewModel CalculoImposto { get; set; }
        public List<EventosViewModel> Eventos { get; set; }
        public List<ProdutoViewModel> Produtos { get; set; }
        public CalculoIssqnViewModel CalculoIssqn { get; set; }
        public List<PagamentoViewModel> Pagamentos { get; set; }
        //(Sat - Spc-Cupons fiscais) somado a tag vTroco
        //(Sat - Danfce) somado a tag vTroco
        public double valorTroco { get; set; }
        public string UrlConsultaChaveAcesso { get; set; }
        public string UrlConsultaQrCode { get; set; }
        public int? CodigoStatusReposta { get; set; }
        public string DescricaoStatusReposta { get; set; }
        public List<string> NotasFiscaisReferenciadas { get; set; }
        public string NotaEmpenho { get; set; }
        public string Pedido { get; set; }
        public string Contrato { get; set; }
        public bool ExibirIcmsInterestadual { get; set; }
        public bool ExibirPisConfins { get; set; }
        /// <summary>
        /// TextoAdicionalFisco reads these two only when TipoEmissao is one of the SVC
        /// contingencies.
        /// </summary>
        public DateTime? ContingenciaDataHora { get; set; }
        public string ContingenciaJustificativa { get; set; }

        public vm_NFeNFCe()
        {
            this.CalculoImposto = new CalculoImpostoViewModel();
            this.Emitente = new EmpresaViewModel();
            this.Eventos = new List<EventosViewModel>();
            this.Destinatario = new EmpresaViewModel();
            this.Duplicatas = new List<DuplicataViewModel>();
            this.Produtos = new List<ProdutoViewModel>();
            this.Pagamentos = new List<PagamentoViewModel>();
            this.Transportadora = new TransportadoraViewModel();
            this.CalculoIssqn = new CalculoIssqnViewModel();
            this.NotasFiscaisReferenciadas = new List<string>();
            // Both display flags default to true and must be cleared explicitly to hide those
            // values.
            this.ExibirIcmsInterestadual = true;
            this.ExibirPisConfins = true;
        }

        public string TextoRecebimento(Orientacao orientacao)
        {
            // Horizontal paper gets "abaixo" and any other orientation gets "ao lado". The total
            // uses the "#,0.00##" pattern, so it shows at least two and at most four decimals.
            return "Recebemos de " + Emitente.RazaoSocial + " os produtos constantes na DFe indicada " + (orientacao == Orientacao.Horizontal ? "abaixo" : "ao lado") + ". Emissão: " + Formatador.Formatar(this.DataHoraEmissao) + " Valor Total: R$ " + Formatador.Formatar(CalculoImposto.ValorTotalNota, "#,0.00##") + " Dest.: " + Destinatario.RazaoSocial;
        }

        public string TextoAdicionalFisco()
        {
            System.Text.StringBuilder strContingencia = new System.Text.StringBuilder();

            // Contingency text is built only for SVC-AN and SVC-RS. For example, SVC-AN with no
            // date and justification "X" yields "Contingência SVC-AN;Justificativa: X" before the
            // final replacement.
            if (this.TipoEmissao == FormaEmissao.ContingenciaSVCAN || this.TipoEmissao == FormaEmissao.ContingenciaSVCRS)
            {
                strContingencia.Append("Contingência ");

                if (this.TipoEmissao == FormaEmissao.ContingenciaSVCAN)
                {
                    strContingencia.Append("SVC-AN");
                }

                if (this.TipoEmissao == FormaEmissao.ContingenciaSVCRS)
                {
                    strContingencia.Append("SVC-RS");
                }

                if (this.ContingenciaDataHora != null)
                {
                    strContingencia.Append(" (Data: " + (Formatador.FormatarDataHora(this.ContingenciaDataHora)) + ")");
                }

                if (!string.IsNullOrWhiteSpace(this.ContingenciaJustificativa))
                {
                    // The ';' here becomes a line break in the final step, so the justification
                    // starts on its own line.
                    strContingencia.Append(string.Format("{0}Justificativa: {1}", ';', this.ContingenciaJustificativa));
                }
            }

            // The newline is added only when contingency text exists, so a normal emission returns
            // InformacoesFisco without a leading blank line, and a null InformacoesFisco adds
            // nothing.
            strContingencia.Append((string.IsNullOrEmpty(strContingencia.ToString()) ? string.Empty : "\n") + this.InformacoesFisco);

            // Every ';' is replaced with a line break, including any inside InformacoesFisco and
            // the justification, so "a;b" prints as two lines.
            return (strContingencia.ToString() ?? string.Empty).Replace(';', '\n');
        }

        public string TextoComplementar()
        {
            // A null text gives an empty string rather than null.
            return this.InformacoesComplementar?.Replace(';', '\n') ?? string.Empty;
        }

        public string TextoAdicional()
        {
            return this.InformacoesAdicionais?.Replace(';', '\n') ?? string.Empty;
        }

        public int CalculateLenghtTextoMultiline(string textoAdicional)
        {
            // Starts at one, so a null or empty text still counts as one row.
            int rows = 1;
            if (!string.IsNullOrEmpty(textoAdicional))
            {
                // Trailing whitespace is removed first, so a final line break adds no row, and a
                // blank line in the middle adds none either.
                foreach (var linha in textoAdicional.TrimEnd().TrimEnd('\n').TrimEnd('\r').Split('\n'))
                {
                    // Each started block of 190 characters adds one row, so "abc" followed by a
                    // 200-character line gives 1 + 1 + 2 = 4 rows.
                    for (int pos = 0; pos < linha.Length; pos += 190)
                        rows++;
                }
            }
            return rows;
        }
    }
}
