/*
 * Builds the IPI, IS and PIS tax groups of one NF-e/NFC-e item from a product record, and totals
 * the CBS/IBS amounts over all items of a document. The three item methods each write one property
 * of the item's tax container: IPI and IS only when the product carries a positive amount, PIS
 * always or else an exception. The totals method reads back the IBSCBS groups already set on the
 * item list, so it must run after those are filled, and it returns null when no item has one.
 * Amounts become text through FormatValue with two decimals, except the IS rate, which uses four.
 */
using Gma.QrCodeNet.Encoding;
using Gma.QrCodeNet.Encoding.Windows.Render;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Linq;

using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce_v400 : ServiceController, IDocumento
    {
        private void Produtos_Imposto_IPI(NFe_M tax, FenteDex.Framework.CommonsBase.ProductNFe item)
        {
            // A null IPI value counts as zero, so no IPI group is created.
            decimal ipi_vl_aliquota = item.VL_Ipi ?? 0m;

            //verifica se existe valor de IPI
            if (ipi_vl_aliquota > 0)
            {
                // BC_Ipi and AL_Ipi are read with .Value, so both must be non-null whenever VL_Ipi
                // is positive, or an InvalidOperationException is thrown.
                tax.IPI = new NFe_O
                {
                    cEnq = "999" //Codigo de Enquadramento
                    ,
                    IPITrib = new NFe_O07
                    {
                        CST = "99"
                        //Codigo da Situação da Tributação do IPI
                        //99 - Outras saídas                                                
                        ,
                        vBC = item.BC_Ipi.Value.FormatValue(2)
                        //Valor da BC do IPI
                        ,
                        pIPI = item.AL_Ipi.Value.FormatValue(2)
                        //Aliquota do IPI
                        ,
                        vIPI = item.VL_Ipi.Value.FormatValue(2)
                        //Valor do IPI
                    }
                };
            }
        }
        private void Produtos_Imposto_IS(NFe_M tax, FenteDex.Framework.CommonsBase.ProductNFe item)
        {
            // A rate of zero or below leaves tax.IS unset.
            if (item.Aliquota_IS > 0)
            {
                tax.IS = new NFe_UB_01()
                {
                    CST = item.CstTrib
                    //Codigo da Situação da tributação do IS
                    ,
                    ClasseTributaria = item.ClassTrib
                    //Codigo da Classe de tributação do IS
                    ,
                    Aliquota = item.Aliquota_IS.FormatValue(4),
                    BaseCalculo = item.BaseCalculo_IS.FormatValue(2),
                    Valor = item.Valor_IS.FormatValue(2)
                };
            }
        }

        private void Produtos_Imposto_PIS(NFe_M tax, FenteDex.Framework.CommonsBase.ProductNFe item)
        {
            // The PIS CST chooses one of three shapes: Q02 carries rate, base and value, Q04
            // carries only the CST, and Q05 carries zero rate and value.
            switch (item.CstPis)
            {
                case "01":
                // AlPis, BcPis and VlPis are read with .Value and must all be filled for CST 01
                // and 02.
                case "02": tax.PIS = new NFe_Q() { Q02 = new NFe_Q02() { CST = item.CstPis, pPIS = item.AlPis.Value.FormatValue(2), vBC = item.BcPis.Value.FormatValue(2), vPIS = item.VlPis.Value.FormatValue(2) } }; break;
                case "04":
                case "05":
                case "06":
                case "07":
                case "08":
                case "09": tax.PIS = new NFe_Q() { Q04 = new NFe_Q04() { CST = item.CstPis } }; break;
                case "75":
                case "98":
                case "49":
                case "99":
                case "70":
                // The base is the item's product value VProd, while rate and value are zero; for
                // example, VProd 150 gives vBC "150.00" with pPIS and vPIS at zero.
                case "73": tax.PIS = new NFe_Q() { Q05 = new NFe_Q05() { CST = item.CstPis, pPIS = decimal.Parse("0").FormatValue(2), vBC = item.VProd.Value.FormatValue(2), vPIS = decimal.Parse("0").FormatValue(2) } }; break;
                // Any other code, including a null CstPis, throws here and stops the building of
                // the item.
                default: throw new NotImplementedException("CST do Pis " + item.CstPis + " não implementado.");
            }
        }

        /// <summary>
        /// Each Sum over decimal? skips null entries and gives 0 when every entry is null, so a
        /// missing group on one item never makes a total null.
        /// </summary>
        private Nfe_W34 Produtos_Totalizacao_CBSIBS(Framework.DFe.NF.NFe_A nfe, List<Framework.DFe.NF.NFe_H> produtos)
        {
            Framework.DFe.NF.Nfe_W34? totalDFeCBSIBS = null;

            // Without any IBSCBS group on the items, the method returns null.
            if (produtos.Any(a => a.Imposto?.IBSCBS != null))
            {
                // The base adds the monophasic quantity base to the regular CBS base; Qbc totals
                // of 10 and base totals of 100 give "110.00".
                totalDFeCBSIBS = new Framework.DFe.NF.Nfe_W34()
                {
                    BaseCalculo = (produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBSMonofasica?.Qbc) + produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBS?.CBS_BaseCalculo)).FormatValue(2),
                };

                if (produtos.Any(a => a.Imposto?.IBSCBS?.IBS_CBS_Mono != null))
                {
                    // The retention and previously withheld amounts are fixed at zero; only the
                    // effective CBS and IBS amounts to withhold are summed.
                    totalDFeCBSIBS.Monofasica = new()
                    {
                        ValorCBS = produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBSMonofasica?.ValorCbsMonoEfetivoAReter).FormatValue(2),
                        ValorCBSRetencao = decimal.Zero.FormatValue(2),
                        ValorCBSRetidoAnt = decimal.Zero.FormatValue(2),
                        ValorIBS = produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBSMonofasica?.ValorIbsMonoEfetivoAReter).FormatValue(2),
                        ValorIBSRetencao = decimal.Zero.FormatValue(2),
                        ValorIBSRetidoAnt = decimal.Zero.FormatValue(2),
                    };
                }

                if (produtos.Any(a => a.Imposto?.IBSCBS?.IBSCBS != null))
                {
                    if (produtos.Any(a => a.Imposto?.IBSCBS?.IBSCBS?.CBS != null || a.Imposto?.IBSCBS?.IBSCBS?.CBS_CreditoPresumido != null))
                    {
                        // The CBS block appears only if some item has a CBS value or a CBS
                        // presumed credit; its refund and deferred amounts are fixed at zero.
                        totalDFeCBSIBS.CBS = new()
                        {
                            CredPresumido = produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBS?.CBS_CreditoPresumido).FormatValue(2),
                            CredPresumidoCondSus = produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBS?.CBS_CreditoPresumidoCondSus).FormatValue(2),
                            Valor = produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBS?.CBS_Valor).FormatValue(2),
                            ValorDevolucao = decimal.Zero.FormatValue(2),
                            ValorDif = decimal.Zero.FormatValue(2),
                        };
                    }

                    if (produtos.Any(a => a.Imposto?.IBSCBS?.IBSCBS?.IBS_Uf != null || a.Imposto?.IBSCBS?.IBSCBS?.IBS_Mun != null || a.Imposto?.IBSCBS?.IBSCBS?.IBS_CreditoPresumido != null))
                    {
                        // State and municipal IBS are summed separately so each can fill its own
                        // sub-block.
                        decimal? ibs_total = produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBS?.IBS_Uf_Valor);
                        decimal? ibs_mun_total = produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBS?.IBS_Mun_Valor);
                        // Valor is the state total plus the municipal total, for example 3.00 +
                        // 1.50 gives "4.50".
                        totalDFeCBSIBS.IBS = new()
                        {
                            CredPresumido = produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBS?.IBS_CreditoPresumido).FormatValue(2),
                            CredPresumidoCondSus = produtos.Sum(a => a.Imposto?.IBSCBS?.IBSCBS?.IBS_CreditoPresumidoCondSus).FormatValue(2),
                            Valor = (ibs_total + ibs_mun_total).FormatValue(2),
                            IBSMunicipio = new()
                            {
                                ValorDevolucao = decimal.Zero.FormatValue(2),
                                ValorDif = decimal.Zero.FormatValue(2),
                                ValorTotal = ibs_mun_total.FormatValue(2),
                            },
                            IBSUF = new()
                            {
                                ValorDevolucao = decimal.Zero.FormatValue(2),
                                ValorDif = decimal.Zero.FormatValue(2),
                                ValorTotal = ibs_total.FormatValue(2),
                            }
                        };
                    }
                }
            }
            // Returns null or the total with only the blocks that the items called for.
            return totalDFeCBSIBS;
        }
    }
}
