/*
 * Join record that links two S001_LoginInfo rows: S001_ID_Grupo names the group side and
 * S001_ID_Membro names the member side. Each side has its own navigation.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class R024_S001Grupo
    {
        [Required]
        public int S001_ID_Grupo { get; set; }
        [Required]
        public int S001_ID_Membro { get; set; }

        public virtual S001_LoginInfo S001_LoginInfo_Grupo { get; set; }
        public virtual S001_LoginInfo S001_LoginInfo_Membro { get; set; }
    }
}
