/*
 * Gathers customers and employees that have no synchronization stamp yet and returns them as
 * dynamic rows for export. Each method also fills the ref string with the rows' keys, each
 * followed by Base.ConstDelSynch. Customers come from three tables (invoice customers, nominal
 * coupons and the customer register). Each table is grouped by document, name, city and state, so
 * repeated rows collapse into one.
 */
namespace FenteDex.SynchService.ViewModel
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using FenteDex.Framework.ServicesInfo;
    using FenteDex.SynchService.ModelPortal;
    using System.Windows;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity;
    using Newtonsoft.Json;
    using FenteDex.Framework.Infra.Security;

    public partial class IExportPortal : IExport
    {
        /// <summary>
        /// The key list is built before blank IDs are removed, so id can hold entries for rows that
        /// are not returned.
        /// </summary>
        private IList<dynamic> Clientes(DBModel model, ref string id)
        {
            var _Id = new StringBuilder();
            // Calling ToList here makes a list that the other two sources can be appended to.
            // AddRange only compiles because all three projections have the same property names,
            // types and order, and so share one anonymous type.
            var customers = model.NotasFiscais_Clientes
                .Where(e => e.SynchPS_Stamp == null && !string.IsNullOrEmpty(e.CPF_CNPJ))
                .GroupBy(a => new {
                    a.CPF_CNPJ,
                    a.RazaoSocial,
                    a.Municipio,
                    a.UF
                })
                .Select(a => new
                {
                    ID = a.Key.CPF_CNPJ,
                    Name = a.Key.RazaoSocial,
                    City = a.Key.Municipio,
                    UF = a.Key.UF
                }).ToList();
            
            var fromCupons = model.Cupons_Nominais
             .Where(e => e.SynchPS_Stamp == null && !string.IsNullOrEmpty(e.CPF_CGC))
             .GroupBy(s => new 
                 {
                     s.CPF_CGC,
                     s.Nome,
                     s.Município,
                     s.UF
                 }
             )
             .Select(a => new
             {
                 ID = a.Key.CPF_CGC,
                 Name = a.Key.Nome,
                 City = a.Key.Município,
                 UF = a.Key.UF
             });

            customers.AddRange(fromCupons.ToList());
            
            // This source is not filtered for an empty document. Doc falls back to CGC when CPF is
            // null or empty, and the final ID != "" check drops a row whose CGC is also empty.
            var fromClientes = model.Clientes
             .Where(e => e.SynchPS_Stamp == null)
             .GroupBy(s => new 
                 {
                    Doc = string.IsNullOrEmpty(s.CPF) ? s.CGC : s.CPF,
                    s.Nome, 
                    s.Cidade,
                    s.UF
                 }
             )
             .Select(a => new
             {
                 ID = a.Key.Doc,
                 Name = a.Key.Nome,
                 City = a.Key.Cidade,
                 UF = a.Key.UF
             });

            customers.AddRange(fromClientes.ToList());

            customers.ForEach(x =>
            {
                _Id = _Id.AppendFormat("{0}{1}", x.ID, Base.ConstDelSynch);
            });
            id = _Id.ToString();
            return customers.Where(e => e.ID != "").ToList<dynamic>();
        }

        private IList<dynamic> Funcionarios(DBModel model, ref string id, DateTime DateInitial)
        {
            var _Id = new StringBuilder();
            // The query runs each time it is enumerated, once in the loop and once for the return.
            // CompanyID is the same Cnpj value on every row, so its filter keeps either all rows
            // or none.
            var dados = 
                model.Funcionários.Where(e => e.SynchPS_Stamp == null)
                .Select(s => new
                {
                    IDPK = s.Código,
                    ID = s.Synch_ID,
                    FunctionaryTP = s.Código,
                    CompanyID = Cnpj,
                    Name = s.Nome,
                    City = s.Cidade,
                    UF = s.UF
                }).OrderBy(a => a.IDPK);

            foreach (var item in dados.Where(e => e.CompanyID != "" && e.City != "" && e.UF != ""))
            {
                // The list is built from the Código key, not Synch_ID, and covers only the
                // employees that are returned.
                _Id = _Id.AppendFormat("{0}{1}", item.IDPK, Base.ConstDelSynch);
            }
            id = _Id.ToString();
            return dados.Where(e => e.CompanyID != "" && e.City != "" && e.UF != "").ToList<dynamic>();
        }       
    }
}
