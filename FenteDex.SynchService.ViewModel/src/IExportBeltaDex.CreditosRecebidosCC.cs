/*
 * Reads credit-account movements not yet stamped as exported, newest movement ID first and capped
 * at TakeMax, and shapes each with its credit holder and optional management code into anonymous
 * objects. It also builds a delimited string of the rows' Synch_ID values and hands it back
 * through the ref parameter, in the same order as the returned list.
 */
using Model = FenteDex.SynchService.ModelPdv;
using Model_GR = FenteDex.SynchService.ModelPortal;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {

        private System.Collections.IList CreditosRecebidosCC(Model.DBModel model, ref string id)
        {
            StringBuilder ids = new StringBuilder();
            // A null SynchExport_Stamp marks a pending row; ordering before Take means that when
            // more rows are pending than TakeMax allows, the highest IDMovimento values go first.
            IQueryable<Model.CreditosRecebidos_CC> c_CC = model.CreditosRecebidos_CC.Where(a => a.SynchExport_Stamp == null).OrderByDescending(a => a.IDMovimento)
                .Take(TakeMax);
            // A missing management code stays null instead of becoming an object of nulls; ToList
            // runs the query once, so the rows and the IDs stay consistent.
            var rows = c_CC.Select(b => new
            {
                Synch_ID = b.Synch_ID,
                DataHora_Movimento = b.DataHora_Movimento,
                Historico = b.Historico,
                IDCaixa = b.IDCaixa,
                IDCodigoGestao = b.IDCodigoGestao,
                IDCodigoVenda = b.IDCodigoVenda,
                IDCredito = b.IDCredito,
                IDECF = b.IDECF,
                IDMovimento = b.IDMovimento,
                Tipo = b.Tipo,
                Valor = b.Valor,
                CreditosRecebidos_ID = new
                {
                    CPF_CNPJ = b.CreditosRecebidos_ID.CPF_CNPJ,
                    DataHora_Cadastro = b.CreditosRecebidos_ID.DataHora_Cadastro,
                    DataHora_UltimoMovimento = b.CreditosRecebidos_ID.DataHora_UltimoMovimento,
                    IDCredito = b.CreditosRecebidos_ID.IDCredito,
                    Nome = b.CreditosRecebidos_ID.Nome
                },
                Códigos_da_Gestão = b.Códigos_da_Gestão == null ? null : new
                {
                    Código = b.Códigos_da_Gestão.Código,
                    IsEstornado = b.Códigos_da_Gestão.IsEstornado,
                    ComputerName = b.Códigos_da_Gestão.ComputerName,
                    DataHoraMovimento = b.Códigos_da_Gestão.DataHoraMovimento,
                    Histórico = b.Códigos_da_Gestão.Histórico,
                    Origem = b.Códigos_da_Gestão.Origem,
                    S001_ID = b.Códigos_da_Gestão.S001_ID,
                    IsConsolidado = b.Códigos_da_Gestão.IsConsolidado,
                    Observacao = b.Códigos_da_Gestão.Observacao,
                    ValorOperacao = b.Códigos_da_Gestão.ValorOperacao,
                    DataHoraSistema = b.Códigos_da_Gestão.DataHoraSistema,
                    Código_Pai = b.Códigos_da_Gestão.Código_Pai,
                    ResumoOperacao = b.Códigos_da_Gestão.ResumoOperacao,
                    IsUnmaneged = b.Códigos_da_Gestão.IsUnmaneged,
                    IDCaixa = b.Códigos_da_Gestão.IDCaixa
                }
            }).ToList();
            // Each ID is followed by the delimiter, so it also ends the string: IDs 7 and 5 give
            // "7", delimiter, "5", delimiter. No rows give an empty string.
            foreach (var i in rows)
            {
                ids.AppendFormat("{0}{1}", i.Synch_ID, Base.ConstDelSynch);
            }
            id = ids.ToString();
            return rows.ToList();
        }
    }
}
