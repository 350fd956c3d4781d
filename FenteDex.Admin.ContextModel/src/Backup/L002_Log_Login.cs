using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.Backup
{
    /// <summary>
    /// One row per successful login, linked to the user who signed in.
    /// </summary>
    [Table("L002_Log_Login")]
    /// <summary>
    /// Log de Login
    /// </summary>
    public class L002_Log_Login
    {
        /// <summary>
        /// Identificação
        /// </summary>
        [Key, Column("L002_ID")]
        public int L002_ID { get; set; }

        /// <summary>
        /// Usuario que fez o Login
        /// </summary>
        [Column("U001_Usuario_ID")]
        public int U001_Usuario_ID { get; set; }

        /// <summary>
        /// Data e hora que o usuario fez o login
        /// </summary>
        [Column("L002_Data_Hora_Login")]
        public DateTime L002_Data_Hora_Login { get; set; }

        ///<summary>
        /// Usuario
        ///</summary>
        public virtual U001_Usuarios U001_Usuarios { get; set; }
    }
}
