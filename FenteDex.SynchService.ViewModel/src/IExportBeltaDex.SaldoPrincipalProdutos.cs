/*
 * Collects products not yet stamped as exported and returns them as a list of flat anonymous
 * records for export. It also fills the caller's ref string with their codes, so the caller knows
 * which rows the batch holds. The query filters on a null export stamp, caps the candidates, sorts
 * them by code from highest to lowest and caps them again. The code string is built from the same
 * materialized list, so its order matches the returned records.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FenteDex.SynchService.ModelPdv;
using FenteDex.Framework.ServicesInfo;
using System.Data;


namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {

        /// <summary>
        /// Returns the selected product records, and through the ref parameter sets id to each
        /// product's Código followed by Base.ConstDelSynch. When no product is pending, id is set
        /// to an empty string and an empty list is returned.
        /// </summary>
        private IList SaldoPrincipalProdutos(DBModel model, ref string id)
        {
            // Accumulates the delimited code list that is written to id once the loop ends.
            StringBuilder ids = new StringBuilder();

            // Take(5000) comes before OrderByDescending, so the descending sort and the TakeMax
            // cap apply only to the first 5000 unstamped rows. Those rows follow the source's own
            // order, so they are not necessarily the highest codes overall.
            var produtos = (from a in model.Produtos
                                 where a.SynchExport_Stamp == null
                                 select a).Take(5000).OrderByDescending(a => a.Código).Take(TakeMax).Select(a =>
                                                 new
                                                 {
                                                     // The projection copies the export-relevant columns
                                                     // into an anonymous type, so the list holds plain
                                                     // values rather than model entities. ID is carried
                                                     // alongside Código.
                                                     a.Código,
                                                     a.Alíquota,
                                                     a.Aplicação,
                                                     a.Comissão,
                                                     a.Composto,
                                                     a.Data_Última_Entrada,
                                                     a.Data_Última_Venda,
                                                     a.Decimais,
                                                     a.Desconto,
                                                     a.Descrição,
                                                     a.Grupo,
                                                     a.Impressão,
                                                     a.OBS,
                                                     a.Percentual_Desconto,
                                                     a.Qtde_Atual,
                                                     a.Qtde_Máxima,
                                                     a.Qtde_Mínima,
                                                     a.Qtde_Vendida,
                                                     a.Serviço,
                                                     a.Situação_Tributária,
                                                     a.SubGrupo,
                                                     a.Unidade,
                                                     a.Valor_Custo,
                                                     a.Valor_Custo_Médio,
                                                     a.Valor_Venda,
                                                     a.Venda_Média_Trimestral,
                                                     a.Grupo_Ticket_Card_Smart,
                                                     a.Arquivo_Morto,
                                                     a.QtdeMaximaPorItemECF,
                                                     a.Qtde_Almoxarifado,
                                                     a.QtdeFixaPrateleira,
                                                     a.IsSomenteDeUsoInterno,
                                                     a.IAT,
                                                     a.IPPT,
                                                     a.CST_Entrada,
                                                     a.CST_Saida,
                                                     a.TipoTributacao_PISCOFINS,
                                                     a.OrigemDaCompra,
                                                     a.MargemDeLucro,
                                                     a.IsCombustivel,
                                                     a.PISCOFINS_CST_Entrada,
                                                     a.PISCOFINS_CST_Saida,
                                                     a.TipoDeItemParaSPEDFISCAL,
                                                     a.ValorDePauta,
                                                     a.TaxaDoICMSDePauta,
                                                     a.NCM,
                                                     a.BonificacaoBrinde_Tipo,
                                                     a.BonificacaoBrinde_Qtde,
                                                     a.BonificacaoBrinde_Pontos,
                                                     a.BonificacaoBrinde_IsPermitir,
                                                     a.COFINS_CST_Entrada,
                                                     a.COFINS_CST_Saida,
                                                     a.C009_ID_PIS,
                                                     a.C009_ID_COFINS,
                                                     a.CodigoDeBarra,
                                                     a.BalancaCB_CasasDecimais,
                                                     a.IsBalancaCB_Qtde,
                                                     a.IsBalancaCB_Valor,
                                                     a.IDANP,
                                                     a.ID,
                                                     a.IsPermitirAlterarPVEmEntradaNF
                                                 
                                                 }).ToList();
            // This iterates the already materialized list, so the codes match the returned records
            // one for one and in the same order.
            foreach (var p in produtos)
            {
                // Every code, the last one included, is followed by the delimiter. For example,
                // codes 7 and 3 give "7" + delimiter + "3" + delimiter.
                ids.AppendFormat("{0}{1}", p.Código, Base.ConstDelSynch);
            }
            // The caller receives the codes only through this ref assignment, made after the loop
            // has finished.
            id = ids.ToString();
            // ToList builds a second list from produtos, and that list is returned through the
            // non-generic IList return type.
            return produtos.ToList();

        }
    }
}
