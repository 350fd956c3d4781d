/*
 * Records a host address string and a date-time against an entity id, with a virtual navigation
 * that EF6 can lazy-load to that entity.
 */
using System;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class L001_EntityHostAddress
    {
        #region Propriedades de estância

        public int C003_Id { get; set; }
        public string L001_HostAddress { get; set; }
        public DateTime L001_Datetime { get; set; }
        #endregion
        #region Already done relations
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        #endregion

    }
}
