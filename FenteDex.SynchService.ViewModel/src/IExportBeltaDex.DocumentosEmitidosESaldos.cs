/*
 * Reads up to TakeMax unexported rows (SynchExport_Stamp null) from one of three DBModel tables:
 * documents issued outside the ECF, product stock balances or fuel stock balances. Each method
 * projects the rows into anonymous objects and returns them as a list. Through its ref parameter
 * it also hands back the Synch_ID values of that same batch.
 */
namespace FenteDex.SynchService.ViewModel
{
    using GalaSoft.MvvmLight.Messaging;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.ServiceModel;

    using FenteDex.SynchService.ModelPdv;
    using System.Xml.Serialization;
    using System.Data.SqlClient;
    using System.ServiceModel.Channels;
    using System.Windows.Forms;
    using FenteDex.Framework.ServicesInfo;
    using System.Security.Cryptography;

    public partial class IExportBeltaDex:IExport
    {
        IList DocumentosEmitidos(DBModel model,ref string id)
        {

            var sb = new StringBuilder();

            // Sorting by T005_ID descending before Take picks the newest TakeMax rows. ToList runs
            // the query once, so the id loop and the returned list cover the same rows.
            var resource = 
            (from b in model.T005_DocumentosEmitidosNoECF
            where b.SynchExport_Stamp == null
            orderby b.T005_ID descending
           
            select new
            {
                Synch_ID = b.Synch_ID,
                IDECF = b.IDECF,
                T005_ID = b.T005_ID,
                T005_COO = b.T005_COO,
                T005_DataHoraFinalEmissao = b.T005_DataHoraFinalEmissao,
                T005_DataHoraMovimento = b.T005_DataHoraMovimento,
                T005_GNF = b.T005_GNF,
                T005_GRG = b.T005_GRG,
                T005_CDC = b.T005_CDC ,
                T005_Denominacao = b.T005_Denominacao,
                T005_DataECF = b.T005_DataECF
                }).Take(TakeMax).ToList();

            foreach (var obj in resource)
            {
                // Each id is followed by the delimiter, including the last one. For ids 9 and 4
                // the string is 9, delimiter, 4, delimiter. An empty batch gives an empty string.
                sb.AppendFormat("{0}{1}", obj.Synch_ID, Base.ConstDelSynch);
            }

            // Any value the caller passed in through id is replaced, not extended.
            id = sb.ToString();

            return resource;
           

        }

        IList SaldoProdutos(DBModel model, ref string id)
        {

            var sb = new StringBuilder();

            // The rows are ordered by Codigo descending, so the batch holds the highest codes that
            // have not been exported yet.
            var resource = 
            (from b in model.Saldo_em_Estoque___Produtos
            where b.SynchExport_Stamp == null
            orderby b.Codigo descending
            select new
            {
                Synch_ID = b.Synch_ID,
                Codigo = b.Codigo,
                Data = b.Data,
                Produto = b.Produto,
                Qtde_Atual = b.Qtde_Atual,
                Valor_Custo = b.Valor_Custo,
                Valor_Venda = b.Valor_Venda,
                Qtde_Almoxarifado = b.Qtde_Almoxarifado
            }).Take(TakeMax).ToList();

            foreach (var obj in resource)
            {
                sb.AppendFormat("{0}{1}", obj.Synch_ID, Base.ConstDelSynch);
            }
            id = sb.ToString();
            return resource;


        }


        IList SaldoCombustiveis(DBModel model, ref string id)
        {

            var sb = new StringBuilder();

            // This method follows the same stamp filter, order, limit and id building as the
            // product balance query.
            var resource = (from b in model.Saldo_em_Estoque___Combustíveis
            where b.SynchExport_Stamp == null
            orderby b.Codigo descending
            select new
            {

                Synch_ID =b.Synch_ID,
                Codigo =b.Codigo,
                Data =b.Data,
                Qtde =b.Qtde,
                Tanque =b.Tanque,
                Valor_Custo =b.Valor_Custo,
                Código_Terceiro =b.Código_Terceiro,
                Valor_Venda =b.Valor_Venda

             }).Take(TakeMax).ToList();

            foreach (var obj in resource)
            {
                sb.AppendFormat("{0}{1}", obj.Synch_ID,Base.ConstDelSynch);
            }
            id = sb.ToString();
            return resource;
        }
    }
}
