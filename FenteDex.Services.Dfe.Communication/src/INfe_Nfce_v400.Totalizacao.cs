/*
 * Builds the totals groups and the additional-information block of an NF-e/NFC-e. ICMS totals mix
 * values from the invoice header with sums over each item's Imposto data. The IRRF and IS groups
 * come back null when nothing applies. InformacoesAdicionais looks up, through DbContext, the
 * coupon and sales-movement records for the sale codes of the invoice items. It turns their
 * driver, car, plate, odometer, average and attendant data into named observation fields.
 */
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce_v400 : ServiceController, IDocumento
    {
        /// <summary>
        /// Discount, freight, IPI, product and note totals are copied from the header, and vII,
        /// vIPIDevol and vICMSDeson are fixed at zero. Every other value is a sum over the items'
        /// Imposto. IsConvertSN zeroes only vICMS while vBC is still summed: items with vICMS 10.00
        /// and 5.50 give 15.50, or 0 when IsConvertSN is true.
        /// </summary>
        private FenteDex.Framework.DFe.NF.NFe_W02 Produtos_Totalizacao_ICMS(FenteDex.Framework.InfraStandard.Model.NotasFiscais_Movimentos nf, List<NFe_H> produtos, bool IsConvertSN)
        {
            return new FenteDex.Framework.DFe.NF.NFe_W02
            {
                vDesc = nf.ValorDesconto.FormatValue(),
                vFrete = nf.ValorFrete.FormatValue(),
                vII = decimal.Parse("0").FormatValue(),
                vIPI = nf.ValorIPI.FormatValue(),
                vIPIDevol = decimal.Parse("0").FormatValue(),
                vNF = nf.ValorTotalDaNota.FormatValue(),
                vOutro = nf.ValorOutrasDespesasAcessorias.FormatValue(),
                vProd = nf.ValorTotalDosProdutos.FormatValue(),
                vSeg = nf.ValorSeguro.FormatValue(),
                vICMSDeson = decimal.Parse("0").FormatValue(),
                vFCPUFDest = produtos.Select(a => a.Imposto).Sum(x => x.vFCPUFDest).FormatValue(),
                vICMSUFDest = produtos.Select(a => a.Imposto).Sum(x => x.vICMSUFDest).FormatValue(),
                vICMSUFRemet = produtos.Select(a => a.Imposto).Sum(x => x.vICMSUFRemet).FormatValue(),

                vFCP = produtos.Select(a => a.Imposto).Sum(x => x.vFCP).FormatValue(),
                vFCPST = produtos.Select(a => a.Imposto).Sum(x => x.vFCPST).FormatValue(),
                vFCPSTRet = produtos.Select(a => a.Imposto).Sum(x => x.vFCPSTRet).FormatValue(),

                vBC = produtos.Select(a => a.Imposto).Sum(x => x.vBC).FormatValue(),
                
                vICMS = IsConvertSN ? decimal.Zero.FormatValue() : produtos.Select(a => a.Imposto).Sum(x => x.vICMS).FormatValue(),

                vBCST = produtos.Select(a => a.Imposto).Sum(x => x.vBCST).FormatValue(),
                vST = produtos.Select(a => a.Imposto).Sum(x => x.vST).FormatValue(),

                qBCMono = produtos.Select(a => a.Imposto).Sum(x => x.qBCMono).FormatValue(),
                vICMSMono = produtos.Select(a => a.Imposto).Sum(x => x.vICMSMono).FormatValue(),

                qBCMonoReten = produtos.Select(a => a.Imposto).Sum(x => x.qBCMonoReten).FormatValue(),
                vICMSMonoReten = produtos.Select(a => a.Imposto).Sum(x => x.vICMSMonoReten).FormatValue(),

                qBCMonoRet = produtos.Select(a => a.Imposto).Sum(x => x.qBCMonoRet).FormatValue(),
                vICMSMonoRet = produtos.Select(a => a.Imposto).Sum(x => x.vICMSMonoRet).FormatValue(),

                vCOFINS = produtos.Select(a => a.Imposto).Sum(x => x.vCOFINS).FormatValue(),
                vPIS = produtos.Select(a => a.Imposto).Sum(x => x.vPIS).FormatValue()
            };
        }

        /// <summary>
        /// Only products with AliquotaIrrf above zero count, and null values are read as zero. For
        /// example, items with VProd 100 (rate 1.5, ValorIrrf 1.5) and 200 (rate 0) give vBCIRRF
        /// 100 and vIRRF 1.5.
        /// </summary>
        private FenteDex.Framework.DFe.NF.Nfe_W23 Produtos_Totalizacao_IRRF(List<FenteDex.Framework.CommonsBase.ProductNFe> productsBD)
        {
            FenteDex.Framework.DFe.NF.Nfe_W23 tAGREGADO_Nfe_W23 = null;

            //============================================================================
            // ## Totalização d do IRRF ##
            //============================================================================
            var vBCIRRF = productsBD.Where(a => a.AliquotaIrrf.GetValueOrDefault() > 0).Sum(a => a.VProd.GetValueOrDefault());

            // The same rate filter is used as for the base, so the tax and the base cover the same
            // items.
            var vIRRF = productsBD.Where(a => a.AliquotaIrrf.GetValueOrDefault() > 0)
                    .Sum(a => a.ValorIrrf.GetValueOrDefault());

            //====================================================================
            // ## Aplica IRRF ##
            //====================================================================
            if ((vIRRF > 0) && (vBCIRRF > 0))
            {
                // The group exists only when both the base and the tax are positive. The tax goes
                // through Truncate(2) before formatting, while the base is formatted as summed.
                tAGREGADO_Nfe_W23 = new FenteDex.Framework.DFe.NF.Nfe_W23
                {
                    vBCIRRF = vBCIRRF.FormatValue(),
                    vIRRF = vIRRF.Truncate(2).FormatValue()
                }; 
            }

            // Stays null when the products have no IRRF.
            return tAGREGADO_Nfe_W23;
        }

        private FenteDex.Framework.DFe.NF.Nfe_W31 Produtos_Totalizacao_IS(List<FenteDex.Framework.DFe.NF.NFe_H> produtos)
        {
            FenteDex.Framework.DFe.NF.Nfe_W31 totalIS = null;
            // The group is created only if at least one item carries an IS block. Items without
            // one give null, and Sum skips nulls: 2.00, none and 3.00 give 5.00.
            if (produtos.Any(a => a.Imposto?.IS != null))
            {
                totalIS = new FenteDex.Framework.DFe.NF.Nfe_W31
                {
                    vIS = produtos.Sum(a => a.Imposto?.IS?.vIS).FormatValue()
                };
            }
            return totalIS;
        }

        private void InformacoesAdicionais(FenteDex.Framework.DFe.NF.NFe_A nfe, FenteDex.Framework.InfraStandard.Model.T008_Nfe_Solicitacoes t008, string szInfoAdicionais)
        {
            // When there is no additional text, nothing is set, not even the coupon or attendant
            // observations.
            if (!szInfoAdicionais.IsEmpty())
            {
                var IdsVendas = new List<int>();
                // One sale code per item. Repeated codes only repeat entries in the contains
                // filter used below.
                IdsVendas.AddRange(t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(item => item.Codigo_Venda));

                var observacao = new List<FenteDex.Framework.DFe.NF.NFe_Z04>();

                // Takes the first coupon whose IDVenda is in the list, so when the items come from
                // several sales only one coupon feeds the observations.
                var cupomNominal = DbContext.T006_CupomNominalPorMovimento
                .FirstOrDefault(FenteDex.Framework.CommonsBase.DataHandle.BuildContainsExpression<FenteDex.Framework.InfraStandard.Model.T006_CupomNominalPorMovimento, int>(mv => mv.IDVenda.Value, IdsVendas));
                if (cupomNominal != null)
                {
                    // Spaces become underscores and the text goes through FormatText(60), the same
                    // as for the car field.
                    if (!cupomNominal.T006_Motorista.IsEmpty())
                    {
                        observacao.Add(new FenteDex.Framework.DFe.NF.NFe_Z04
                        {
                            xCampo = "motorista",
                            xTexto = cupomNominal.T006_Motorista.RemoveIlegalCharsDFe().Replace(" ", "_").FormatText(60)
                        });
                    }

                    if (!cupomNominal.T006_Carro.IsEmpty())
                    {
                        observacao.Add(new FenteDex.Framework.DFe.NF.NFe_Z04
                        {
                            xCampo = "carro",
                            xTexto = cupomNominal.T006_Carro.RemoveIlegalCharsDFe().Replace(" ", "_").FormatText(60)
                        });
                    }

                    // A plate is added only if it is exactly 7 characters after trimming and
                    // passes IsPlacaVeiculo. Spaces and hyphens are then removed and a hyphen is
                    // put after the third character, so "ABC1234" becomes "ABC-1234".
                    if (!cupomNominal.T006_Placa.IsEmpty()
                            && !cupomNominal.T006_Placa.Trim().Equals(string.Empty)
                                && (cupomNominal.T006_Placa.Trim().Length.Equals(7) && cupomNominal.T006_Placa.IsPlacaVeiculo()))
                    {
                        observacao.Add(new FenteDex.Framework.DFe.NF.NFe_Z04
                        {
                            xCampo = "placa",
                            xTexto = cupomNominal.T006_Placa.RemoveIlegalCharsDFe()
                                                            .Replace(" ", string.Empty)
                                                            .Replace("-", string.Empty)
                                                            .Insert(3, "-")
                                                            .FormatText(60)
                        });
                    }

                    // The odometer is written with the default ToString of T006_KM and only when
                    // it is positive.
                    if (cupomNominal.T006_KM > 0)
                    {
                        observacao.Add(new FenteDex.Framework.DFe.NF.NFe_Z04
                        {
                            xCampo = "hodometro",
                            xTexto = cupomNominal.T006_KM.ToString().FormatText(60)
                        });
                    }

                    // A null average counts as zero and is left out.
                    if (cupomNominal.T006_Media.GetValueOrDefault() > 0)
                    {
                        observacao.Add(new FenteDex.Framework.DFe.NF.NFe_Z04
                        {
                            xCampo = "media",
                            xTexto = cupomNominal.T006_Media.ToString().FormatText(60)
                        });
                    }
                }

                //Frentista
                var movVenda = DbContext.Movimentacoes_em_Vendas
                .FirstOrDefault(FenteDex.Framework.CommonsBase.DataHandle.BuildContainsExpression<FenteDex.Framework.InfraStandard.Model.Movimentacoes_em_Vendas, int>(mv => mv.IdVenda.Value, IdsVendas));
                // The attendant comes from the first sales movement linked to any of the sale
                // codes.
                if (movVenda != null)
                {
                    if (!movVenda.Funcionario.IsEmpty())
                    {
                        // Joins the employee code and name with a space. Code "12" and name "Nome
                        // Sobrenome" give "12 Nome Sobrenome", which later becomes
                        // "12_Nome_Sobrenome" once hyphens are dropped and spaces are replaced.
                        var frentistaDesc = (from s in DbContext.Funcionários where s.Codigo == movVenda.Funcionario select new { frentista = s.Codigo + " " + s.Nome }).FirstOrDefault();
                        if (frentistaDesc != null && !frentistaDesc.frentista.IsEmpty())
                        {
                            observacao.Add(new FenteDex.Framework.DFe.NF.NFe_Z04
                            {
                                xCampo = "funcionario",
                                xTexto = frentistaDesc.frentista.Trim().RemoveIlegalCharsDFe().Replace("-", string.Empty).Replace(" ", "_").FormatText(60)
                            });
                        }
                    }
                }

                // Replaces any InformacoesAdicionais already on nfe. An empty observation list is
                // sent as null instead of an empty collection.
                nfe.InformacoesAdicionais = new FenteDex.Framework.DFe.NF.NFe_Z
                {
                    infCpl = szInfoAdicionais.ToString().RemoveIlegalCharsDFe(),
                    ObservacaoContribuiente = observacao.Any() ? observacao : null
                };
            }
        }
    }
}
