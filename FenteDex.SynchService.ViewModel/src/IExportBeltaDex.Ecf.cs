/*
 * Gathers one batch of Impressoras_Fiscais rows whose SynchExport_Stamp is still null. Ecf filters
 * and orders the rows, caps the batch, and projects each row to an anonymous object with the
 * listed columns. It returns those objects as a non-generic IList. It also writes the Synch_ID of
 * every returned row into the ref parameter as one delimited string, so the caller receives the
 * batch and its ids together.
 */
using System.Collections;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        /// <summary>
        /// The returned list and id cover the same rows in the same order. id is overwritten on
        /// every call, not appended to.
        /// </summary>
        private IList Ecf(ModelPdv.DBModel model, ref string id)
        {
            StringBuilder ids = new StringBuilder();

            // Sorting by Código descending before Take means that when more than TakeMax rows
            // qualify, the highest codes are taken first. For example, with codes 1 to 5 pending
            // and TakeMax 2, rows 5 and 4 are returned.
            var model_export = model.Impressoras_Fiscais.Where(a => a.SynchExport_Stamp == null).OrderByDescending(a => a.Código).Take(TakeMax);
            // ToList materializes the projection once, so the id loop and the return both read the
            // same rows without running the query again.
            var result = model_export.Select(b => new
            {
                b.Synch_ID,
                b.Código,
                b.Arredonda,
                b.Caixa,
                b.Cheque_TECBAN,
                b.Data_Abertura,
                b.Departamento,
                b.Gaveta,
                b.Horário_Verão,
                b.Loja,
                b.TP_01,
                b.TP_02,
                b.TP_03,
                b.TP_04,
                b.TP_05,
                b.TP_06,
                b.TP_07,
                b.TP_08,
                b.TP_09,
                b.TP_10,
                b.TP_11,
                b.TP_12,
                b.TP_13,
                b.TP_14,
                b.TP_15,
                b.TP_16,
                b.Utilizar_TEF,
                b.Impressão_NF,
                b.Impressão_Cheques,
                b.Imprimir_NF,
                b.Número_Série_ECF,
                b.Horario_Reducao_Z,
                b.Reducao_Z_Automatica,
                b.ECF_SemArredondamento,
                b.PDVPrincipal,
                b.TipoECF,
                b.Porta,
                b.LeitorDeCheques,
                b.Bloqueado,
                b.Permitir_ConsultaViaREDECARD,
                b.Impressao_Outros,
                b.ValorDoSuprimento,
                b.Impressao_ReciboParaClientes,
                b.UltimoCupomFiscal_CodigoVenda,
                b.UltimoCupomFiscal_DataHoraMovimento,
                b.UltimoCupomFiscal_IsPodeCancelar,
                b.UltimoCupomFiscal_NumeroCF,
                b.UltimoCupomFiscal_ValorAcrescimoClienteEspecial,
                b.UltimoCupomFiscal_ValorAcrescimoNaVenda,
                b.UltimoCupomFiscal_ValorDescontoAutomatico,
                b.UltimoCupomFiscal_ValorDescontoClienteEspecial,
                b.UltimoCupomFiscal_ValorDescontoNaVenda,
                b.UltimoCupomFiscal_ValorTicketAbastecimento,
                b.UltimoCupomFiscal_ValorTicketAlimentacao,
                b.UltimoCupomFiscal_ValorTotal,
                b.MultiCaixa_Turnos,
                b.Desativado,
                b.Marca,
                b.Modelo,
                b.Tipo,
                b.MFAdicional,
                b.VersaoFirmware,
                b.DataHoraSB,
                b.NumeroSequencial,
                b.NumeroUsuario,
                b.IncidenciaDescontoISSQN,
                b.ParametroIncidenciaDescontoISSQN,
                b.IsECFEmUso,
                b.DataHoraUltimaReducaoZPorComando,
                b.MapaBits_AliquotasISS,
                b.CodigoModeloFiscal,
                b.IsConvenioICMS_5000_8501,
                b.GrandeTotal_Atual,
                b.DataECF,
                b.TEF_Descricao,
                b.TEF_Req,
                b.TEF_Resp,
                b.TEF_GP,
                b.TEF_Dedicado,
                b.Impressao_ReciboParaClientes_Is80mm,
                b.CartaoFidelidade_PortaSerial,
                b.Impressao_OutrosRelatorios_Is80mm,
                b.Impressao_FechamentoDeCaixa_ResumoDetalhado,
                b.IsImprimirComprovanteControleEntrega80mm
            }).ToList();

            foreach (var q in result)
            {
                // Every id is followed by the delimiter, the last one included, so ids 7 and 9
                // give 7, delimiter, 9, delimiter.
                ids.AppendFormat("{0}{1}", q.Synch_ID, Base.ConstDelSynch);
            }
            // With no pending rows, id becomes an empty string.
            id = ids.ToString();
            // An empty batch yields an empty list, not null.
            return result.ToList();
        }
    }
}
