/*
 * Collects a batch of bank-control rows that have no export stamp yet, projects them to an
 * anonymous shape, and returns them along with a delimited string of their Synch_IDs through the
 * ref parameter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using FenteDex.SynchService.ModelPdv;
using DBModel = FenteDex.SynchService.ModelPdv.DBModel;
using EntityState = System.Data.Entity.EntityState;
using IsolationLevel = System.Data.IsolationLevel;
using System.Data;


namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        #region Comum

        /// <summary>
        /// Any incoming value of id is replaced, and its IDs follow the same order as the returned
        /// rows.
        /// </summary>
        private IList ControleBancario(DBModel model, ref string id)
        {
            var ids = new StringBuilder();

            // Ordering before Take makes each batch the lowest Código values, up to TakeMax.
            var pending = (from a in model.Controle_Bancário 
                     where ((a.SynchExport_Stamp == null))
                     orderby a.Código
                     select a).Take(TakeMax);

            // ToList runs the query here, once, so the IDs and the returned rows come from the
            // same fetch.
            var rows = (pending.Select(x => new
            {
                x.Synch_ID,
                x.Código,
                x.Abastecimento,
                x.Cancelado,
                x.Caixa,
                x.Código_Origem,
                x.Código_Venda,
                x.Conta_Corrente,
                x.Data,
                x.Data_Abertura,
                x.Data_Compensado,
                x.Data_Fechamento,
                x.Data_Movimento,
                x.Histórico,
                x.Número_Cheque,
                x.Número_Cupom_Fiscal,
                x.Número_Documento,
                x.Plano_Conta,
                x.Origem,
                x.Tarifa_Bancária,
                x.Tipo,
                x.Valor,
                x.Valor_Tarifa,
                x.Código_Gestão
            })).ToList();
            
            foreach (var item in rows)
            {
                // Every ID gets a trailing delimiter, so IDs 5 and 9 give "5", delimiter, "9",
                // delimiter; no rows give an empty string.
                ids.AppendFormat("{0}{1}", item.Synch_ID, Base.ConstDelSynch);
            }

            id = ids.ToString();
            return rows.ToList();
        }
        #endregion
    }
}
