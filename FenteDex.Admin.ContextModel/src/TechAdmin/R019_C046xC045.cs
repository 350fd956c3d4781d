/*
 * Entity class for one pairing of C045_RecursosTechAdmin with C046_PerfisDeUsuarios.
 * R019Configuration makes the two IDs its composite key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class R019_C046xC045
    {
        #region Propriedades

        /// <summary>
        /// A Guid, while C046_ID is an int.
        /// </summary>
        public Guid C045_ID { get; set; }
        public int C046_ID { get; set; }

        #endregion

        #region Relacionamentos

        public virtual C045_RecursosTechAdmin C045_RecursosTechAdmin { get; set; }
        public virtual C046_PerfisDeUsuarios C046_PerfisDeUsuarios { get; set; }

        #endregion
    }
}
