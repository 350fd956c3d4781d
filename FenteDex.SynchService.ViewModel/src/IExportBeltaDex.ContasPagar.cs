/*
 * Reads accounts-payable rows that have no export stamp yet, keeps a bounded batch of them as
 * lightweight records for export, and hands back the keys of that batch as one delimited string
 * through the ref parameter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPdv;
using FenteDex.Framework.Infra;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        #region ContasPagar
        /// <summary>
        /// Returns the projected rows, and sets id to their Código values in the same order as the
        /// returned list.
        /// </summary>
        private IList ContasPagar(DBModel model, ref string id)
        {
            StringBuilder _id = new StringBuilder();
            // The 5000 cap is applied before the descending sort, so the sort and the TakeMax
            // limit only act within that first batch; the projection then keeps just the listed
            // columns.
            var export = (from b in model.Contas_a_Pagar.Where(a => a.SynchExport_Stamp == null).Take(5000)
                          orderby b.Código descending
                          select b).Take(TakeMax).Select(b => new { 
                                                                        Código = b.Código, 
                                                                        Código_Origem = b.Código_Origem, 
                                                                        Data_Movimento = b.Data_Movimento, 
                                                                        Data_Pagamento = b.Data_Pagamento, 
                                                                        Data_Vencimento = b.Data_Vencimento, 
                                                                        Fornecedor = b.Fornecedor, 
                                                                        Histórico = b.Histórico, 
                                                                        Número_Documento = b.Número_Documento, 
                                                                        Origem = b.Origem, 
                                                                        Plano_Conta = b.Plano_Conta, 
                                                                        Tipo_Documento = b.Tipo_Documento, 
                                                                        Valor = b.Valor, 
                                                                        Valor_Pago = b.Valor_Pago, 
                                                                        Código_Gestão = b.Código_Gestão, 
                                                                        R003_ID = b.R003_ID
                                                              }).ToList();
            foreach (var exp in export)
            {
                // Each code is followed by the delimiter, so codes 7 and 5 give "7" +
                // ConstDelSynch + "5" + ConstDelSynch, with a trailing delimiter.
                _id.AppendFormat("{0}{1}", exp.Código, Base.ConstDelSynch);
            }
            // An empty batch leaves id as an empty string.
            id = _id.ToString();
            return export;
        }
        #endregion ContasPagar
    }
}
