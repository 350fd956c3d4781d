/*
 * Selects cash payment records that were not reversed and have no sync stamp, dated on or after a
 * start date, and turns them into export rows with fixed document codes. Their local keys are also
 * joined into the ref id string.
 */
namespace FenteDex.SynchService.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using FenteDex.SynchService.ModelPortal;
    using FenteDex.Framework.Infra.Security;
    using Newtonsoft.Json;

    public partial class IExportPortal : IExport
    {
        private IList<dynamic> Dinheiro(DBModel model, ref string id, DateTime DateInitial)
        {
            StringBuilder sb = new StringBuilder();

            // Descending order plus Take keeps the newest TakeMax IDs, and the final OrderBy
            // returns them ascending; with IDs 1 to 10 and TakeMax 3, the rows are 8, 9, 10.
            var query = (from s in model.T001_MeiosDePagtoUtilizadosNaECF.Where(d => d.T001_DataMovimento >= DateInitial
                                                                                 && d.SynchPS_Stamp == null
                                                                                 && d.T001_FormaPagto == "Dinheiro"
                                                                                 && d.T001_IsEstornado == false)
                                                                          .OrderByDescending(a => a.T001_ID).Take(TakeMax)
                         select new
                         {
                             // IDPK keeps the local key for the id string, while ID carries
                             // Synch_ID; the one movement date fills all three date fields.
                             IDPK = s.T001_ID,
                             ID = s.Synch_ID,
                             CompanyID = Cnpj,
                             CpfCnpj = string.Empty,
                             ClientID = string.Empty,
                             DocumentTypeID = 10,
                             SourceDocumentID = 5,
                             MaturityDate = s.T001_DataMovimento,
                             DatePayment = s.T001_DataMovimento,
                             DateMovement = s.T001_DataMovimento,
                             CodeBank = string.Empty,
                             BannerCard = string.Empty,
                             IsPaidOut = "1",
                             Value = Math.Round((double)s.T001_Valor, 3)
                         }).OrderBy(o => o.IDPK);

            foreach (var sender in query)
            {
                // Every key is followed by the delimiter, so the string ends with one, and it is
                // empty when no rows match.
                sb.AppendFormat("{0}{1}", sender.IDPK, Base.ConstDelSynch);
            }

            id = sb.ToString();

            // The query is enumerated again here.
            return query.ToList<dynamic>();
        }
    }
}
