/*
 * Holds receipt data and estimates printed heights for the 80mm layout of the sale and of its
 * cancellation. The constructor creates every nested object and list, so CalculaSpace80mmSat can
 * read CalculoImposto, Destinatario, Produtos and Pagamentos without null checks.
 * CalculaSpace80mmSat sums fixed section heights with amounts that grow with items, payments,
 * change and text lengths, while CalculaSpace80mmSat_Cancel uses only constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace FenteDex.Framework.DFe.Modelo
{
    public class vm_Sat
    {
        public long NfNumero { get; set; }
        public long NfSerie { get; set; }
        public string IDVenda { get; set; }
        public string InformacoesComplementares { get; set; }
        public DateTime? DataHoraEmissao { get; set; }
        public EmpresaViewModel Emitente { get; set; }
        public EmpresaViewModel Destinatario { get; set; }
        public CalculoImpostoViewModel CalculoImposto { get; set; }
        public List<ProdutoViewModel> Produtos { get; set; }
        public CalculoIssqnViewModel CalculoIssqn { get; set; }

        public List<PagamentoViewModel> Pagamentos { get; set; }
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
        /// With no products, payments, change, consumer address or complementary text, and no
        /// discount or other expenses, the result is 140.3.
        /// </summary>
        public float CalculaSpace80mmSat()
        {
            // definir uma altura inicial do documento
            float altura = 6f;
            
            altura += 21f;
            altura += 2f * 3f;
            altura += 3f;
            altura += 1f * 1.5f;

            foreach (ProdutoViewModel p in this.Produtos)
            {
                // The string is only measured: its length sets how many 50-character lines the
                // item takes.
                string descricaoTotal = string.Format("{0:000} {1} {2} {3} {4}X{5} ({6})",
                    p.CodigoItem, p.Codigo, p.DescricaoCompleta,
                    p.Quantidade, p.Unidade,
                    Formatador.Formatar(p.ValorUnitario, "#,0.00##"),
                    Formatador.Formatar(p.ValorAproximadoTributos, "#,0.00##"));

                // Example: a 75-character string gives 75/50 + 1 = 2 lines, 2 × 2.2225 + 0.25 +
                // 1.3 ≈ 5.995, plus 2.4725 each for an item discount and an item surcharge.
                float altProduto = 2.2224998f * ((descricaoTotal.Length / 50) + 1) + 0.25f;
                altProduto += (p.ValorDesconto > 0 ? 2.4724998f : 0f) + (p.ValorAcrescimo > 0 ? 2.4724998f : 0f);
                altProduto += 1.3f;

                altura += altProduto;
            }

            altura += 9.9f;

            // One extra line when the items' discounts and surcharges sum above zero, on top of
            // the per-item amounts above.
            if (this.Produtos.Sum(a => (a.ValorAcrescimo + a.ValorDesconto)) > 0)
                altura += 3f;

            if (this.CalculoImposto.Desconto > 0)
                altura += 3f;
            if (this.CalculoImposto.OutrasDespesas > 0)
                altura += 3f;
            altura += 3f;

            foreach (PagamentoViewModel pg in this.Pagamentos)
                altura += 3f;

            // Change owed adds a line only when positive.
            if (this.valorTroco > 0)
                altura += 3f;

            altura += 9f;
            altura += 4.5f;
            if (!string.IsNullOrEmpty(this.Destinatario.EnderecoLinhaCompleto))
            {
                altura += 2f;
                // Address and complementary text use 60-character lines with integer division: a
                // 130-character address adds 2 + 3 × 3 + 0.5 = 11.5.
                altura += 3f * (float)((this.Destinatario.EnderecoLinhaCompleto.Length / 60) + 1);
                altura += 0.5f;
            }
            if (!string.IsNullOrEmpty(this.InformacoesComplementares))
            {
                altura += 2f;
                altura += 3f * (float)((this.InformacoesComplementares.Length / 60) + 1);
                altura += 0.5f;
            }


            altura += 9f;
            altura += 4.5f;
            altura += 13f;
            altura += 3f;
            altura += 34.5f;
            altura += 3.8999999f;
            altura += 1.5f;
            altura += 7f;

            // retornar somatória total da altura do documento
            return altura;
        }

        /// <summary>
        /// Reads no field and always returns the same height, about 173.9, the sum of the constants
        /// below.
        /// </summary>
        public float CalculaSpace80mmSat_Cancel()
        {
            float altura = 6f;

            altura += 21f;
            altura += 9f;
            altura += 6f;
            altura += 4.5f;
            altura += 13f;
            altura += 3f;
            altura += 34.5f;

            altura += 6f;
            altura += 2f;
            altura += 6f;
            altura += 13f;
            altura += 3f;
            altura += 34.5f;

            altura += 3.8999999f;
            altura += 1.5f;
            altura += 7f;

            return altura;
        }
    }
}
