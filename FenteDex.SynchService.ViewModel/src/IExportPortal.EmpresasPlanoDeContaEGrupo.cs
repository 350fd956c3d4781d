/*
 * Collects the Empresa, Plano_de_Contas and Grupos rows whose SynchPS_Stamp is still null, maps
 * each to an anonymous object tagged with the Cnpj value, and returns them ordered by key. Each
 * method also writes the keys of those rows into the ref id string, each followed by
 * Base.ConstDelSynch, so the caller gets both the data and the key list for the same rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using FenteDex.Framework.Infra.Security;
using FenteDex.SynchService.ModelPortal;
using FenteDex.SynchService.ViewModel.Properties;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportPortal : IExport
    {
        #region Método IList<TModel>
        #region Empresas
        /// <summary>
        /// Each company row becomes an object whose ID is the shared Cnpj rather than the row's own
        /// key, which is kept apart as IDPK; IsOff is always false.
        /// </summary>
        IList<dynamic> Empresas(FenteDex.SynchService.ModelPortal.DBModel model, ref string id, DateTime DateInitial)
        {
            var ilist = new StringBuilder();
            var result = model.Empresa
                          .Where(e => e.SynchPS_Stamp == null)
                          .Select(s => new
                          {
                              IDPK = s.ID,
                              ID = Cnpj,
                              Name = s.RazaoSocial,
                              FantacyName = s.Fantasia,
                              City = s.Cidade,
                              s.UF,
                              IsOff = false,
                              UpdateDate = DateTime.Now,
                              IsTankTracker = CommonFile.Default.Setting_WsTankTracker
                          })
                          .OrderBy(a => a.IDPK);

            foreach (var row in result)
            {

                // For keys 1 and 2 and a delimiter D, id becomes "1D2D", with a trailing
                // delimiter; no rows gives an empty string.
                ilist.AppendFormat("{0}{1}", row.IDPK, Base.ConstDelSynch);
            }

            id = ilist.ToString();

            // The ordered query result is returned as a list of dynamic, in the same IDPK order as
            // the keys written to id.
            return result.ToList<dynamic>();
        }
        #endregion

        #region PlanoDeConta
        IList<dynamic> PlanoDeConta(FenteDex.SynchService.ModelPortal.DBModel model, ref string id, DateTime DateInitial)
        {
            var ilist = new StringBuilder();
            var result = model.Plano_de_Contas
                          .Where(e => e.SynchPS_Stamp == null)
                          .Select(s => new
                          {
                              IDPK = s.Código,
                              ID = s.Código,
                              CompanyID = Cnpj,
                              Description = s.Descrição
                          })
                          .OrderBy(a => a.IDPK);

            foreach (var row in result)
            {
                // Account codes are wrapped in single quotes here, so codes A and B give
                // "'A'D'B'D", unlike the unquoted keys in Empresas and Grupo.
                ilist.AppendFormat("'{0}'{1}", row.IDPK, Base.ConstDelSynch);
            }

            id = ilist.ToString();

            return result.ToList<dynamic>();
        }
        #endregion

        #region Grupo
        IList<dynamic> Grupo(FenteDex.SynchService.ModelPortal.DBModel model, ref string id, DateTime DateInitial)
        {
            var ilist = new StringBuilder();
            var result = model.Grupos
                          .Where(e => e.SynchPS_Stamp == null)
                          .Select(s => new
                          {
                              IDPK = s.Código,
                              ID = s.Código,
                              Name = s.Descrição,
                              CompanyID = Cnpj,
                          })
                          .OrderBy(a => a.IDPK);

            foreach (var row in result)
            {
                // Group codes are appended without quotes, in the same key-then-delimiter form as
                // Empresas.
                ilist.AppendFormat("{0}{1}", row.IDPK, Base.ConstDelSynch);
            }

            id = ilist.ToString();

            return result.ToList<dynamic>();

        }
        #endregion
        #endregion
    }
}
