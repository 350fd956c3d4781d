/*
 * Queued download entity linking an entity to a release, with host, time and position.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    public class L004_DownloadQueue {

        public int C003_Id { get; set; }

        public string L004_HostAddress { get; set; }

        public DateTime L004_Datetime { get; set; }

        /// <summary>
        /// Part of the key, so null is rejected while an empty string passes validation; length is
        /// capped at 250.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(250)]
        public string L004_Estacao { get; set; }

        public Guid S004_Id { get; set; }

        public long S010_Posicao { get; set; }


        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual S004_Releases S004_Releases { get; set; }

    }
}
