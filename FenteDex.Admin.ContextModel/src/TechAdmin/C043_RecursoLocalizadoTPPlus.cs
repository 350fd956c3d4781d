/*
 * Holds one locale's title for a C042 resource, keyed by the resource id together with the locale.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using FenteDex.Framework.InfraStandard;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C043_RecursoLocalizadoTPPlus
    {
        #region Propriedades de estance
        public Guid C042_Id { get; set; }
        public string C043_Locale { get; set; }
        public string C043_Titulo { get; set; }
        #endregion

        #region Already done relations
        /// <summary>
        /// This navigation is not virtual, so EF6 will not lazy-load it. It is set only when the
        /// query includes it or the resource is already tracked.
        /// </summary>
        public C042_RecursosTPPlus C042_RecursosTpPlus { get; set; }
        #endregion

        public override string ToString()
        {
            return this.C043_Titulo;
        }
    }
}
