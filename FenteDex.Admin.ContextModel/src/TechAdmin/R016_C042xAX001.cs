/*
 * Entity class for one pairing of AX001_RamosAtividade with C042_RecursosTPPlus. It holds both IDs
 * and a navigation property to each row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class R016_C042xAX001
    {
        #region Propriedades

        public int AX001_Id { get; set; }
        /// <summary>
        /// A Guid, while AX001_Id is an int.
        /// </summary>
        public Guid C042_Id { get; set; }

        #endregion

        #region Relacionamentos

        public virtual AX001_RamosAtividade AX001_RamosAtividade { get; set; }
        public virtual C042_RecursosTPPlus C042_RecursosTPPlus { get; set; }

        #endregion
    }
}
