/*
 * Builds the receivables batch for the portal export. It selects receivable entries dated on or
 * after DateInitial that have no sync stamp and have a document type, joins each one to its
 * client, and maps the result to portal records. The records are returned, and a delimited list of
 * their keys is passed back through the ref id parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPortal;
using System.Data.Entity;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Exportação Portal. Feita com EF.
    /// </summary>
    public partial class IExportPortal : IExport
    {
        /// <summary>
        /// Titulo a receber.
        /// </summary>
        /// <param name="model">Conexão.</param>
        /// <param name="id">Identificadores a serem baixadas.</param>
        /// <param name="DateInitial">Data de inicio.</param>
        private IList<object> AReceber(DBModel model, ref string id, DateTime DateInitial)
        {
            var _id = new StringBuilder();

            // The descending order plus Take keeps the TakeMax highest keys, and the final OrderBy
            // returns that batch in ascending key order. Document type codes map A→1, F→2, E→3,
            // V→5, C→8, and any other code to 4. ClientID falls back to CGC when CPF is null or
            // empty.
            var itemp = model.Contas_a_Receber.Where(d => d.Data_Movimento >= DateInitial && d.SynchPS_Stamp == null && d.Tipo_Documento != null).Join(model.Clientes, cc => cc.Cliente, c => c.Código,
            (cc, c) => new
            {
                cc,
                c
            }).OrderByDescending(a => a.cc.Código).Take(TakeMax).
            Select(s => new
            {
                IDPK = s.cc.Código,
                ID = s.cc.Synch_ID,
                CompanyID = this.Cnpj,
                ClientID = String.IsNullOrEmpty(s.c.CPF) ? s.c.CGC : s.c.CPF,
                DocumentTypeID = s.cc.Tipo_Documento == "A" ? 1 : s.cc.Tipo_Documento == "F" ? 2 : s.cc.Tipo_Documento == "C" ? 8 : s.cc.Tipo_Documento == "E" ? 3 : s.cc.Tipo_Documento == "V" ? 5 : 4,
                SourceDocumentID = 1,
                MaturityDate = s.cc.Data_Vencimento,
                DatePayment = s.cc.Data_Pagamento,
                DateMovement = s.cc.Data_Movimento.Value,
                CodeBank = string.Empty,
                BannerCard = string.Empty,
                IsPaidOut = s.cc.Data_Pagamento == null ? "0" : "1",
                Value = Math.Round((double)s.cc.Valor, 3)
            }).
            OrderBy(o => o.IDPK); 

            foreach (var x in itemp)
            {
                // Every key, including the last, is followed by the delimiter, so keys 7 and 9
                // give 7, delimiter, 9, delimiter.
                _id.AppendFormat("{0}{1}", x.IDPK, Base.ConstDelSynch);
            }

            id = _id.ToString();

            return itemp.ToList<object>();
        }
    }
}
