/*
 * Reads rows from two tables that have no export stamp yet, newest first and at most TakeMax per
 * call, and returns them as lists of anonymous objects. Each method also sets its ref argument to
 * the Synch_ID of every returned row, each followed by Base.ConstDelSynch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using Newtonsoft.Json;
using System.Data.Entity.Validation;
using System.ServiceModel;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        private IList Terceiros(SynchService.ModelPdv.DBModel model, ref string id)
        {
             StringBuilder ids = new StringBuilder();
            // Because of the descending order on Código, when more than TakeMax rows are waiting,
            // the highest codes are taken first and the rest stay for a later call.
            var resultado = model.Terceiros___Abastecimentos.Where(a => a.SynchExport_Stamp == null).OrderByDescending(a => a.Código).Take(TakeMax).Select(b => new { b.Synch_ID, b.Código, b.Bomba, b.Caixa, b.Código_Venda, b.Data_Abertura, b.Data_Fechamento, b.Data_Movimento, b.Hora, b.Número_Cupom_Fiscal, b.Qtde, b.Tanque, b.Terceiro, b.Valor, b.Valor_Diferença }).ToList();
                   foreach (var regsCasoZero in resultado)
                     {
                         // The separator follows every id, the last one included, so with no
                         // pending rows id ends up as an empty string.
                         ids.AppendFormat("{0}{1}", regsCasoZero.Synch_ID, Base.ConstDelSynch);
                     }
                   id = ids.ToString();
                    return resultado;
        }
        private IList SangriaReforco(SynchService.ModelPdv.DBModel model, ref string id)
        {
            StringBuilder ids = new StringBuilder();
            // Same selection as Terceiros, but the newest-first order is keyed on L001_ID.
            var resultado = model.L001_SangriaSuprimento_MovimentacoesDeCaixa.Where(a => a.SynchExport_Stamp == null).OrderByDescending(a => a.L001_ID).Take(TakeMax).Select(a => new { a.Synch_ID, a.IDCaixa, a.L001_ID, a.L001_DataHoraMovimento, a.L001_Usuario, a.L001_IP, a.L001_ComputerName, a.L001_Valor, a.L001_Tipo, a.L001_IsLancamentoInterno, a.L001_OBS, a.IDFuncionario, a.L001_IsComSenha }).ToList();
            foreach (var regsCasoZero in resultado)
            {
                ids.AppendFormat("{0}{1}", regsCasoZero.Synch_ID, Base.ConstDelSynch);
            }
            id = ids.ToString();
            return resultado;
        }


    }

}
