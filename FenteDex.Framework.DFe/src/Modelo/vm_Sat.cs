using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace FenteDex.Framework.DFe.Modelo
{
    /// <summary>
    /// Classe para ser usada visualmente em HTML, PDF ou outro objetivo. 
    /// Essa camada supri a diferença de NFe para NFe de NFCe para Sat, ou seja, essas diferenças são em nivel de Xml e não de necessidades da visualização.
    /// </summary>
    public class vm_Sat
    {
        #region Propriedades do Cabeçalho
        /// <summary>
        /// Display model for a SAT CF-e receipt. The constructor fills the tax models, parties and
        /// lists.
        /// </summary>
        public Int64 NfNumero { get; set; }
        public Int64 NfSerie { get; set; }
        public string IDVenda { get; set; }
        public string InformacoesComplementares { get; set; }
        public DateTime? DataHoraEmissao { get; set; }

        public EmpresaViewModel Emitente { get; set; }
        public EmpresaViewModel Destinatario { get; set; }
        #endregion
        public CalculoImpostoViewModel CalculoImposto { get; set; }
        public List<ProdutoViewModel> Produtos { get; set; }
        public CalculoIssqnViewModel CalculoIssqn { get; set; }
        public List<PagamentoViewModel> Pagamentos { get; set; }
        //(Sat - Spc-Cupons fiscais) somado a tag vTroco
        //(Sat - Danfce) somado a tag vTroco
        public double valorTroco { get; set; }
        public string ChaveAcesso { get; set; }
        public string ChaveAcessoCancelamento { get; set; }
        public string UrlConsultaQrCode { get; set; }
        public string UrlConsultaQrCodeCancelado { get; set; }

        public vm_Sat()
        {
            this.CalculoImposto = new CalculoImpostoViewModel();
            this.Emitente = new EmpresaViewModel();
            this.Destinatario = new EmpresaViewModel();
            this.Produtos = new List<ProdutoViewModel>();
            this.Pagamentos = new List<PagamentoViewModel>();
            this.CalculoIssqn = new CalculoIssqnViewModel();
        }



        /// <summary>
        /// Calcula a altura da bobina do equipamento sat do tipo 80mm
        /// </summary>
        /// <returns></returns>
        public float CalculaSpace80mmSat()
        {
            // Sums fixed heights for each receipt block, in the same unit as the constants below.
            // A sale with no products, no payments and no optional blocks gives 140.3.
            float numLines = 6;// Nome Empresa

            numLines += 21;// 2Linha endereco + CNPJ + IE + Consumidor + Num NFCe + dEmi Mask

            numLines += 6;// 2Linha 'Código'+'Descrição'+'Qtd'+'Un'+'Vl Unit'+'Vl Total'
            numLines += 3;// Linha de '-----'

            numLines += 1.5f;

            // Each product takes 2.2224998 per started 50 characters of its formatted line.
            // Integer division means exactly 50 characters already counts as two lines. Example:
            // 120 characters gives 3 lines, so 6.6675 + 0.25 + 1.3 = 8.2175, plus 2.4725 for each
            // of discount and surcharge.
            foreach (var id in Produtos)
            {
                // This string must match the product line as drawn, or the estimate drifts.
                var strProduto = string.Format("{0:000} {1} {2} {3} {4}X{5} ({6})", id.CodigoItem, id.Codigo, id.DescricaoCompleta, id.Quantidade, id.Unidade,
                    Formatador.Formatar(id.ValorUnitario, "#,0.00##"), Formatador.Formatar(id.ValorAproximadoTributos, "#,0.00##"));

                float numProdutoLine = 2.2224998f * ((strProduto.Length / 50) + 1);

                numProdutoLine += 0.25f; //Nao Sei porque isso mas TextHeightExact adiciona sobra na hora de desenhar

                numProdutoLine += (id.ValorDesconto > 0 ? 1 : 0) * 2.4724998f;
                numProdutoLine += (id.ValorAcrescimo > 0 ? 1 : 0) * 2.4724998f;

                numProdutoLine += 1.3f; //Espacamento entre itens

                numLines += numProdutoLine;
            }

            numLines += 9.9f;

            //'Total Bruto de Itens' & 'Descontos/Acréscimos sub-total'
            numLines += Produtos.Sum(a => a.ValorAcrescimo + a.ValorDesconto) > 0 ? 3 : 0;

            //'Desconto' & 'Desconto em Percentual'
            numLines += CalculoImposto.Desconto > 0 ? 3 : 0;

            //'Outras Despesas Acessórias'
            numLines += CalculoImposto.OutrasDespesas > 0 ? 3 : 0;

            //'Valor Total'
            numLines += 3;

            // Each payment adds one fixed block, whatever the method.
            foreach (var pl in Pagamentos)
            {
                //'Forma de Pagamento' & 'Valor Pago'
                numLines += 3;
            }

            //'Valor Troco'
            numLines += valorTroco > 0 ? 3 : 0;

            numLines += 9;//Linha de '-----' + Espaco em Branco + Espaco em Branco + Espaco em Branco

            numLines += 4.5f;//'Última Linha'

            // The recipient address takes 3 per started 60 characters. Example: 130 characters
            // gives 3 lines, so 9 + 2 + 0.5 = 11.5.
            if (!String.IsNullOrEmpty(Destinatario.EnderecoLinhaCompleto))
            {
                numLines += 2;//Texto Fixo + Espaco em Branco

                numLines += 3 * ((Destinatario.EnderecoLinhaCompleto.Length / 60) + 1);

                numLines += 0.5f; //Descarte da Sobra das linhas acima
            }

            // Same 60-character rule as the address block.
            if (!String.IsNullOrEmpty(InformacoesComplementares))
            {
                numLines += 2; //Texto Fixo + Espaco em Branco

                numLines += 3 * ((InformacoesComplementares.Length / 60) + 1);

                numLines += 0.5f; //Descarte da Sobra das linhas acima
            }

            numLines += 9;//Espaco em Branco + Tex1 + Espaco em Branco + Tex2 + Espaco em Branco(2)

            numLines += 4.5f;//'Mensagem Fixa FAC 899/2013 RepDigitais'

            numLines += 13 * 1;//"CHAVE DE ACESSO DO CF-e"

            numLines += 3;//Margem inferior adicional
            // The QR code block has a fixed height and does not depend on the URL length.
            numLines += 4.5f + 30;// QRCode

            numLines += 3.8999999f /*Espaco apos QRCode*/ + 1.5f /*Sobra*/ + 7; // Espaco em Branco + descarte sobra + Margem inferior

            return numLines;
        }



        /// <summary>
        /// Calcula a altura da bobina do equipamento sat do tipo 80mm para cancelamento
        /// </summary>
        /// <returns></returns>
        public float CalculaSpace80mmSat_Cancel()
        {
            //Informações do campos que utilizam mais que uma linha serão fixos

            float numLines = 6;// Nome Empresa

            numLines += 21;// 2Linha endereco + CNPJ + IE + Consumidor + Num NFCe + dEmi Mask

            numLines += 9;//Espaco em Branco + Tex1 + Espaco em Branco + Tex2 + Espaco em Branco(2)

            numLines += 6 + 4.5f + 13 + 3 + 34.5f;//'CANCELAMENTO N' + chave + QRCode

            numLines += 6 + 2 + 6 + 13 + 3 + 34.5f;//'Emissão da NFCE + Espaco em Branco + Emissão NFCE(Data, Valor, IdVenda, Nº NFC-e) - FIXO IGUAL ao SAT

            numLines += 3.8999999f + 1.5f /*Sobra*/ + 7; // Espaco em Branco + descarte sobra + Margem inferior

            return numLines;
        }
    }
}
