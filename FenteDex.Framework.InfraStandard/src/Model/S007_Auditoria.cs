/*
 * Entity record for an audit entry with computer name, timestamp, IP, notes, Windows user name and
 * an IDEmpresa Guid. S001_ID and S004_ID are nullable, so an entry can be saved without a login or
 * resource attached. The four strings are required, so empty text fails validation; S007_OBS
 * allows up to 4000 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S007_Auditoria
    {
        public int? S001_ID { get; set; }
        public int? S004_ID { get; set; }
        [Required, StringLength(250)]
        public string S007_ComputerName { get; set; }
        public DateTime S007_DataHora { get; set; }
        public int S007_ID { get; set; }
        [Required, StringLength(30)]
        public string S007_IP { get; set; }
        [Required, StringLength(4000)]
        public string S007_OBS { get; set; }
        [Required, StringLength(20)]
        public string S007_WindowsUserName { get; set; }
        public Guid IDEmpresa { get; set; }

        public virtual S001_LoginInfo S001_LoginInfo { get; set; }
        public virtual S004_Recursos S004_Recursos { get; set; }
    }
}
