/*
 * Builds the product lines of one invoice from the stored sale rows and the product register, and
 * replaces the approximate tax total with the sum kept on those sales. Both methods reach the
 * sales through the sale codes (Codigo_Venda) of the invoice items. GetProducts runs its queries
 * up front (items, sale rows, products, pump sales) and matches them in memory, so its loop
 * queries nothing more. The tax total method takes the items from the movement it is given, not
 * from the database.
 */
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

namespace FenteDex.Framework.CommonsBase
{
    public partial class BaseDFe
    {
        /// <summary>
        /// The items of invoice idNF as stored on its sales: one entry per sale row, in the order
        /// the rows were written, with the product's register data (NCM, CEST, ANP, origin).
        /// Rows reversed or cancelled before totalling are not items. A fuel row takes its nozzle
        /// from the pump sale of the same sale and tank.
        /// </summary>
        protected List<ProductNFe> GetProducts(ContextModel Context, int idNF)
        {
            // Several items may name the same sale, so a code can repeat here; Contains below
            // still matches each sale row once.
            var ids = Context.NotasFiscais_Itens.Where(a => a.Codigo_NF == idNF).Select(a => a.Codigo_Venda).ToList();
            // Ordering by Codigo keeps the items in the order the rows were written, which is the
            // order of the list returned.
            var vendas = Context.Movimentacoes_em_Vendas
                .Where(a => ids.Contains(a.IdVenda.Value) && !a.IsEstornado && !a.IsCanceladoAntesDeTotalizado)
                .OrderBy(a => a.Codigo).ToList();
            // Products are loaded once for all rows: three rows of the same product give one code
            // here.
            var codigos = vendas.Select(a => a.Codigo_Produto).Distinct().ToList();
            // A product code missing from the register simply gives no entry; the loop falls back
            // to an empty Produtos.
            var produtos = Context.Produtos.Where(p => codigos.Contains(p.Codigo)).ToList();
            // Pump sales are read for every sale of the invoice; only fuel rows use them.
            var abastecimentos = Context.Movimentacoes_em_Vendas_Automacao.Where(a => ids.Contains(a.IDVenda.Value)).ToList();

            var result = new List<ProductNFe>();
            foreach (var venda in vendas)
            {
                // With no register entry the row still becomes an item, with the register fields
                // (NCM, CEST, ANP, origin) as a new Produtos holds them.
                var produto = produtos.FirstOrDefault(p => p.Codigo == venda.Codigo_Produto) ?? new Produtos();
                // The pump sale of the same tank is put first; when none matches, the first pump
                // sale of the sale is still taken, and with none at all Bico stays null.
                var abastecimento = produto.IsCombustivel
                    ? abastecimentos.Where(a => a.IDVenda == venda.IdVenda).OrderBy(a => a.IDTanque == venda.Tanque ? 0 : 1).FirstOrDefault()
                    : null;

                // Tax values come from the sale row as stored, not recalculated; only the register
                // fields come from the product.
                result.Add(new ProductNFe
                {
                    IsCombustivel = produto.IsCombustivel,
                    IsOcultarLMC = produto.IsOcultarLMC,
                    Bico = abastecimento?.Bomba,
                    CodigoVenda = venda.IdVenda,
                    CodigoNf = idNF,
                    Cfop = venda.S010_ID,
                    CProd = venda.Codigo_Produto,
                    CEan = produto.CodigoDeBarra,
                    Tanque = venda.Tanque,
                    XProd = venda.Descricao,
                    Ncm = produto.NCM,
                    IdAnp = produto.IDANP,
                    Cest = produto.CEST,
                    UCom = venda.Unidade,
                    IsConverterParaUnidadeTributavelVendaPorDFe = produto.IsConverterParaUnidadeTributavelVendaPorDFe,
                    UnidadeTributada = produto.UnidadeTributada,
                    UnidadeTributada_Equivale = produto.UnidadeTributada_Equivale,
                    CstPis = venda.CST_PISCOFINS,
                    AlPis = venda.Aliquota_PIS,
                    BcPis = venda.BaseDeCalculo_PIS,
                    VlPis = venda.ValorPIS,
                    CstCofins = venda.CST_COFINS,
                    AlCofins = venda.Aliquota_COFINS,
                    BcCofins = venda.BaseDeCalculo_COFINS,
                    VlCofins = venda.ValorCOFINS,
                    QCom = venda.Qtde,
                    ValorUnitario = venda.Valor_Unitario,
                    VDesc = venda.Valor_Desconto,
                    VProd = venda.Valor_Venda,
                    CST_ICMS = venda.CST_ICMS,
                    AL_Icms = venda.Aliquota,
                    BC_Icms = venda.BaseDeCalculo_ICMS,
                    VL_Icms = venda.Valor_ICMS,
                    AL_Ipi = venda.Aliquota_IPI,
                    BC_Ipi = venda.BC_IPI,
                    VL_Ipi = venda.Valor_IPI,
                    OrigemDaCompra = produto.OrigemDaCompra,
                    vOutro = venda.Valor_Acrescimo,
                    BC_Icms_ST = venda.BaseDeCalculo_ICMS_ST,
                    VL_Icms_ST = venda.Valor_ICMS_ST,
                    vFrete = venda.VL_Frete,
                    vSeguro = venda.VL_Seguro,
                    vTotTrib = venda.ValorTotalImpostos,
                    vEncFin = venda.LeituraDoEncerrante,
                    AlAdRem = venda.VlAdRem,
                    CodBenefFiscal = produto.CodBenefFiscal,
                    AliquotaIrrf = venda.AliquotaIrrf,
                    ValorIrrf = venda.ValorIrrf,
                    CstTrib = venda.S017_ID,
                    ClassTrib = venda.S018_ID,
                    Aliquota_IBS = venda.AL_IBS,
                    BaseCalculo_IBS = venda.BC_IBS,
                    Valor_IBS = venda.VL_IBS,
                    Aliquota_CBS = venda.AL_CBS,
                    BaseCalculo_CBS = venda.BC_CBS,
                    Valor_CBS = venda.VL_CBS,
                    Aliquota_IS = venda.AL_IS,
                    BaseCalculo_IS = venda.BC_IS,
                    Valor_IS = venda.VL_IS
                });
            }

            // An invoice with no item, or whose rows are all reversed or cancelled, gives an empty
            // list.
            return result;
        }

        /// <summary>
        /// The approximate tax total (IBPT) of the invoice's sales replaces the XML value when the
        /// sales carry one; otherwise the value read from the XML stays.
        /// </summary>
        private void LoadDataBase_Ibptax(ContextModel Context, NotasFiscais_Movimentos nfMovimento, CalculoImpostoViewModel calculoImposto)
        {
            var ids = nfMovimento.NotasFiscais_Itens.Select(a => a.Codigo_Venda).ToList();
            // The sum covers all rows of the invoice's sales: rows of 1.20 and 0.80 give 2.00.
            var total = Context.Movimentacoes_em_Vendas.Where(a => ids.Contains(a.IdVenda.Value)).Sum(a => a.ValorTotalImpostos);
            // A total of zero or less leaves the value read from the XML in place.
            if (total > 0)
                calculoImposto.ValorAproximadoTributos = (double)total;
        }
    }
}
