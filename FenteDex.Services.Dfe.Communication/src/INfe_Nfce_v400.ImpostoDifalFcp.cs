/*
 * Fills a product item's destination-state ICMS fields (interstate rate difference and FCP) on an
 * NF-e. This applies to outgoing, interstate sales to final consumers who are not ICMS
 * contributors. Rates come from the state and interstate-rate tables in DbContext, and the split
 * between states depends on the current year. Any other invoice only gets FCP data at the issuing
 * company's state rate.
 */
using System;
using System.Linq;
using System.ServiceModel;
using FenteDex.Framework.InfraStandard.Commons.Extensions;


namespace FenteDex.Services.Dfe.Communication;
public partial class INfe_Nfce_v400 : ServiceController, IDocumento
{
    private void Produtos_Imposto_DIFAL_FCP(FenteDex.Framework.DFe.NF.NFe_A nfe, FenteDex.Framework.DFe.NF.NFe_M tax, FenteDex.Framework.CommonsBase.ProductNFe item)
    {
        // DIFAL E FCP
        if (nfe.Identificacao.tpNF == "1" && nfe.Identificacao.idDest == "2" && nfe.Identificacao.indFinal == "1")
        {
            //1 = Contribuinte de ICMS
            //2 = Contribuinte Isento de Inscrição no Cadastro de Contribuintes do ICMS
            //9 = Não Contribuinte;
            if (nfe.Destinatario?.indIEDest == "9")
            {
                var UFDest = DbContext.C005_UF.FirstOrDefault(u => u.C005_Sigla == nfe.Destinatario.Endereco.UF);

                // A missing destination state aborts the whole item with an exception rather than
                // emitting zero rates.
                if (UFDest == null)
                    throw new InvalidOperationException($"As informações da UF ({nfe.Destinatario.Endereco.UF}) não poderam ser encontradas!");

                var UFAliqInter = DbContext.S057_ICMS_AL_OP_Interestaduais.FirstOrDefault(i => i.S057_UF_Origem == nfe.Emitente.Endereco.UF && i.S057_UF_Destino == nfe.Destinatario.Endereco.UF);

                // Origin and destination are both the buyer's state, so this row holds the
                // destination's internal rate.
                var UFOrigemAliqInter = DbContext.S057_ICMS_AL_OP_Interestaduais.FirstOrDefault(i => i.S057_UF_Origem == nfe.Destinatario.Endereco.UF && i.S057_UF_Destino == nfe.Destinatario.Endereco.UF);

                // Returns without filling ICMSUFDest for fuel items whose IdAnp is not in
                // Anp_ExcecaoDifal.
                if (item.IsCombustivel && !(item.IsCombustivel && Anp_ExcecaoDifal.Contains(item.IdAnp)))
                    return;

                // Destination share: 2016→40, 2017→60, 2018→80, any other year→100; in 2017 the
                // sender keeps 40.
                var porcentagemAcg = DateTime.Now.Year == 2016 ? 40d : (DateTime.Now.Year == 2017 ? 60d : (DateTime.Now.Year == 2018 ? 80d : 100d));
                var porcentagemOriginalUF = 100 - porcentagemAcg;

                double valorDifalTotal = 0;
                double valorDifalDestino = 0;
                double valorDifalRemetente = 0;

                double baseCalc = 0;
                double valorFcp = 0;

                if (item.BC_Icms > 0)
                {
                    baseCalc = (double)item.BC_Icms!;
                    valorFcp = baseCalc * (UFDest.C005_TaxaFCP / 100);

                    // Example: internal 18 minus interstate 12 gives 6; a base of 100 yields 6.00,
                    // all to the destination at 100%.
                    double AliqOpInter = (UFOrigemAliqInter?.S057_Aliquota ?? 0) - (UFAliqInter?.S057_Aliquota ?? 0);

                    double valorTotalAux = ((double)item.BC_Icms * (AliqOpInter / 100));

                    valorDifalRemetente = valorTotalAux * (porcentagemOriginalUF / 100);
                    valorDifalTotal = valorTotalAux * (porcentagemAcg / 100);
                }
                // With no positive BC_Icms, every value field stays 0 while the rates are still
                // reported.
                tax.ICMSUFDest = new()
                {
                    vBCUFDest = baseCalc.FormatValue(2),
                    vBCFCPUFDest = baseCalc.FormatValue(2),
                    pFCPUFDest = UFDest.C005_TaxaFCP.FormatValue(2),

                    pICMSUFDest = (UFOrigemAliqInter?.S057_Aliquota ?? 0).FormatValue(2),
                    pICMSInter = (UFAliqInter?.S057_Aliquota ?? 0).FormatValue(2),

                    pICMSInterPart = porcentagemAcg.FormatValue(2),
                    vFCPUFDest = valorFcp.FormatValue(2),
                    vICMSUFDest = valorDifalTotal.FormatValue(2),
                    vICMSUFRemet = valorDifalRemetente.FormatValue(2)
                };

                // Skips the issuer-state FCP step below.
                return;
            }
        }

        tax.ICMS.GetICMSData().SetFCPData(GetUfEmpresa.C005_TaxaFCP);
    }
}
