/*
 * Holds the data of a consumer sale receipt and derives printable text and a page height from it.
 * The constructor creates every nested object and list, so the methods can read CalculoImposto,
 * Destinatario, Produtos and Pagamentos without null checks. TextoAdicionalFisco builds the
 * tax-authority note, TextoAdicional filters and normalizes the additional-information text, and
 * CalculaSpace80mm sums fixed and per-item heights, calling TextoAdicional to count its lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using FenteDex.Framework.Infra.Extensions;
namespace FenteDex.Framework.DFe.Modelo
{
    public class vm_NFCe
    {
        public long NfNumero { get; set; }
        public long NfSerie { get; set; }
        public string IDVenda { get; set; }
        public string Frentistas { get; set; }
        public string MensagemPromocional { get; set; }
        public string NaturezaOperacao { get; set; }
        /// <summary>
        /// When true, TextoAdicional returns InformacoesAdicionais exactly as stored, skipping key
        /// filtering and normalization.
        /// </summary>
        public bool IsReadInfAdicionalXml { get; set; }
        public string InformacoesFisco { get; set; }
        public string InformacoesAdicionais { get; set; }
        public string InformacoesComplementar { get; set; }
        public string InformacoesMensagemPromocional { get; set; }
        public DateTime? DataHoraEmissao { get; set; }
        public DateTime? DataSaidaEntrada { get; set; }
        public DateTime? DataHoraRecto { get; set; }
        public TimeSpan? HoraSaidaEntrada { get; set; }
        public EmpresaViewModel Emitente { get; set; }
        public EmpresaViewModel Destinatario { get; set; }
        public FormaEmissao TipoEmissao { get; set; }
        public string ProtocoloAutorizacao { get; set; }
        public List<DuplicataViewModel> Duplicatas { get; set; }
        public TransportadoraViewModel Transportadora { get; set; }
        public CalculoImpostoViewModel CalculoImposto { get; set; }
        public List<EventosViewModel> Eventos { get; set; }
        public List<ProdutoViewModel> Produtos { get; set; }
        public CalculoIssqnViewModel CalculoIssqn { get; set; }
        public List<PagamentoViewModel> Pagamentos { get; set; }
        public double valorTroco { get; set; }
        public string ChaveAcesso { get; set; }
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
        
        public DateTime? ContingenciaDataHora { get; set; }
        public string ContingenciaJustificativa { get; set; }


        public vm_NFCe()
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
            this.ExibirIcmsInterestadual = true;
            this.ExibirPisConfins = true;
        }

        /// <summary>
        /// Puts a contingency line in front only for SVC-AN or SVC-RS emission; any other
        /// TipoEmissao yields just InformacoesFisco. Example: SVC-RS with a justification but no
        /// ContingenciaDataHora gives "Contingência SVC-RS - &lt;justification&gt;." then a newline
        /// and InformacoesFisco.
        /// </summary>
        public string TextoAdicionalFisco()
        {
            var str = new StringBuilder();
            if (this.TipoEmissao == FormaEmissao.ContingenciaSVCAN || this.TipoEmissao == FormaEmissao.ContingenciaSVCRS)
            {
                str.Append("Contingência ");

                if (this.TipoEmissao == FormaEmissao.ContingenciaSVCAN)
                    str.Append("SVC-AN");
                if (this.TipoEmissao == FormaEmissao.ContingenciaSVCRS)
                    str.Append("SVC-RS");

                if (this.ContingenciaDataHora.HasValue)
                    str.Append(" - " + Formatador.FormatarDataHora(this.ContingenciaDataHora));
                if (!string.IsNullOrWhiteSpace(this.ContingenciaJustificativa))
                    str.Append(" - " + this.ContingenciaJustificativa);

                str.Append(".");
            }

            // The newline separator is written only when a contingency line exists, so a normal
            // emission does not start with a blank line.
            str.Append((string.IsNullOrEmpty(str.ToString()) ? string.Empty : "\n") + this.InformacoesFisco);

            return str.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Returns an empty string whenever InformacoesAdicionais is empty, even if
        /// InformacoesComplementar has text. Otherwise it splits InformacoesAdicionais on ';',
        /// upper-cases and cleans each segment, drops empty ones and any containing a search key,
        /// joins the rest with ';' through ToStringDelimiter, appends InformacoesComplementar the
        /// same way, and upper-cases and cleans the whole result.
        /// </summary>
        public string TextoAdicional(Orientacao orientacao, string sistema)
        {
            var stringBuilder = new StringBuilder();

            if (string.IsNullOrEmpty(this.InformacoesAdicionais))
                return string.Empty;

            if (this.IsReadInfAdicionalXml)
                return this.InformacoesAdicionais;

            // Keys are Utils.keysSearchFieldAdt plus the normalized promotional message, so a
            // segment repeating that message is left out here; CalculaSpace80mm measures the
            // message on its own.
            List<string> keyList = new List<string>(Utils.keysSearchFieldAdt);
            if (!string.IsNullOrEmpty(InformacoesAdicionais) &&
                !string.IsNullOrEmpty(MensagemPromocional.RemoveIlegalChars().RemoveSymbolsDiacritics()))
                keyList.Add(MensagemPromocional.ToUpper().RemoveIlegalChars().RemoveSymbolsDiacritics());

            // campo "inforAdicionais"
            if (!string.IsNullOrEmpty(InformacoesAdicionais))
            {
                var stringSubBuilder = new StringBuilder();

                foreach (string item in InformacoesAdicionais.Split(';'))
                {
                    // The segment is upper-cased and cleaned like the promotional key because
                    // Contains is case-sensitive. Example: with promotional message "OBRIGADO", a
                    // segment "Obrigado volte sempre" becomes upper-case, contains the key and is
                    // dropped.
                    string infAdt = item.ToUpper().RemoveIlegalChars().RemoveSymbolsDiacritics();
                    var prk = keyList.Where(a => infAdt.Contains(a)).ToList();

                    if (!string.IsNullOrEmpty(infAdt) && !prk.Any())
                        stringSubBuilder.Append(stringSubBuilder.ToStringDelimiter(infAdt, ';'));
                }

                stringBuilder.Append(stringSubBuilder.ToStringDelimiter(stringSubBuilder, ';'));
            }

            // campo "inforComplementar"
            stringBuilder.Append(stringBuilder.ToStringDelimiter(InformacoesComplementar, ';'));

            return stringBuilder.ToString().ToUpper().RemoveIlegalChars().RemoveSymbolsDiacritics() ?? string.Empty;
        }
        /// <summary>
        /// Estimates the printed height for the 80mm layout by summing fixed section heights with
        /// amounts that grow with products, payments, consumer data, attendants, additional text
        /// and promotional message. With no products or payments, no consumer CnpjCpf, no
        /// Frentistas and empty texts, the result is 170.5.
        /// </summary>
        public float CalculaSpace80mm(Orientacao orientacao, string sistema)
        {

            // definir uma altura inicial do documento
            float altura = 6f;

            altura += 21f;//Header
            altura += 1.5f;

            altura += 9f; // DADOS DO DANFEs
            altura += 2f; // DADOS DO DANFEs

            altura += 12f;//Aviso
            altura += 1.5f;

            // Espaço entre produtos aqui, variando de cada descrição dos itens
            foreach (ProdutoViewModel p in this.Produtos)
            {
                string txtDescProduto = p.DescricaoCompleta;
                // Integer division makes the line count step: a trimmed description of length 40
                // gives 40/36 + 2 = 3 lines, 3 × 2.4725 ≈ 7.42, and with the 0.25 and 1.05 below
                // the product adds about 8.72, or about 10.94 when EncInicial is positive.
                float altProduto = 2.4724998f * (ExtensionsDocs.ToSubstringDelimiter(txtDescProduto, 0, 35).Length / 36 + 2); // 2,00 das 2 linhas fixas (1 texto - 1 para valores)
                altProduto += (p.EncInicial > 0 ? 2.2224998f : 0f) + 0.25f;
                altProduto += 1.05f;

                altura += altProduto;
            }

            altura += 9f;//total


            if (this.CalculoImposto.Desconto > 0) // DESCONTOS
                altura += 3f;
            if (this.CalculoImposto.OutrasDespesas > 0)
                altura += 3f;


            altura += 3f; //Aqui é o header + linha horizontal do FORMA DE PAGAMENTO


            // Each payment adds 3, whatever its content.
            foreach (PagamentoViewModel pg in this.Pagamentos)
                altura += 3f;


            altura += 9f; //Informações + Linha horizontal


            altura += 18f; //Consumidor


            altura += 21 * 1f; //QR e consulta
            // An identified consumer costs 6 plus 3 for a name and 9 for a street, up to 18;
            // without CnpjCpf a fixed 6 is added instead.
            if (!string.IsNullOrEmpty(this.Destinatario.CnpjCpf))
            {
                altura += 6f; // Identificação do Consumidor

                altura += !string.IsNullOrEmpty(this.Destinatario.RazaoSocial) ? 3 * 1f : 0f;
                altura += !string.IsNullOrEmpty(this.Destinatario.EnderecoLogadrouro) ? 9 * 1f : 0f;
            }
            else
                altura += 6f; //Consumidor não identificado


            if (!string.IsNullOrEmpty(this.Frentistas))
            {
                altura += 6f; //Frentistas
                // Empty entries are skipped, so "A;B;" adds 6 + 2 × 3 = 12.
                foreach (var frentista in Frentistas.Split(';'))
                    if (!string.IsNullOrEmpty(frentista))
                        altura += 3f;
            }

            altura += 6f; //Obersavaç ão do rodape

            //Rodapé, informações Informações Adicionais da Nota
            var txtAdt = TextoAdicional(orientacao, sistema);
            if (!string.IsNullOrEmpty(txtAdt))
                foreach (string txtLinha in txtAdt.Split(';').Where(a => !string.IsNullOrEmpty(a)))
                    if (!string.IsNullOrEmpty(txtLinha.Replace('\r', ' ').Replace('\n', ' ').Trim()))
                        altura += 3f;


            //Mensage promocional
           
            var txtMsgPro = MensagemPromocional.RemoveIlegalChars().RemoveSymbolsDiacritics();

            if (!string.IsNullOrEmpty(txtMsgPro))
            {
                // Each line adds 2.2225 per started block of 55 characters, so a 120-character
                // line adds three steps (i = 0, 55, 110), about 6.67, and an empty line adds
                // nothing; a further 6 is added once for the section.
                var txtMsgProsTemp = txtMsgPro.Replace("\r", string.Empty).Split('\n');

                foreach (var item in txtMsgProsTemp)
                    for (var i = 0; i < item.Length; i += 55)
                        altura += 2.2224998f;

                altura += 6f;
            }

            // Closing fixed amounts, 45.5 in total.
            altura += 3f;
            altura += 25f;
            altura += 9f;
            altura += 1.5f;
            altura += 7f;

            // retornar somatória total da altura do documento
            return altura;
        }
    }
}
