/*
 * Reads the next batch of unexported sale items for the BeltaDex export. It returns the rows and,
 * through the ref string, the Synch_ID keys of those same rows, both taken from one materialized
 * list.
 */
using System.Collections;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPdv;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        /// <summary>
        /// Sale items not yet exported (SynchExport_Stamp null), newest Código first, at most
        /// TakeMax; id gets their Synch_IDs, each followed by Base.ConstDelSynch.
        /// </summary>
        private IList MovimentacaoEmVendas(DBModel model, ref string id)
        {
            var ids = new StringBuilder();
            // The rows are an anonymous type, which is why the method returns an untyped IList.
            // Ordering runs before Take, so with TakeMax 500 and 800 unstamped rows, the 500
            // highest Código values come back.
            var vendas = (from a in model.Movimentações_em_Vendas
                          where a.SynchExport_Stamp == null
                          orderby a.Código descending
                          select new
                          {
                              a.Synch_ID,
                              a.Código,
                              a.Código_Venda,
                              a.Código_ECF,
                              a.Número_Cupom_Fiscal,
                              a.Data_Movimento,
                              a.Hora_Movimento,
                              a.IDProduto,
                              a.Código_Produto,
                              a.Tanque,
                              a.Tipo,
                              a.Qtde,
                              a.Valor_Venda,
                              a.Valor_Custo,
                              a.Valor_Desconto,
                              a.IsEstornado
                          }).Take(TakeMax).ToList();

            // Keys follow the list's descending order and each one is followed by the delimiter,
            // so the string ends with a delimiter. An empty batch gives an empty string.
            foreach (var s in vendas)
                ids.AppendFormat("{0}{1}", s.Synch_ID, Base.ConstDelSynch);

            id = ids.ToString();

            return vendas;
        }
    }
}
