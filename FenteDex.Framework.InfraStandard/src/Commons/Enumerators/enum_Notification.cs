/*
 * Maps notification levels to image paths held in each member's Description. Many names are
 * aliases that share one of six numeric values, 0 to 5, and each alias repeats the image of the
 * member it stands for. When several names share a value, ToString may return any of them. So a
 * lookup that goes from value to name to attribute finds the same path only while every alias
 * keeps its base member's Description.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Description holds the image path for each level, not a label, and is read as such.
    /// </summary>
    public enum enum_Notification
    {
        /// <summary>
        /// Info is 0, the default for an unset field, so a level that was never assigned reads as
        /// the info image.
        /// </summary>
        [Description("/Images/notification_info.png")]
        Info = 0,

        [Description("/Images/notification_warning.png")]
        Warning = 1,

        [Description("/Images/notification_error.png")]
        Error = 2,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Description("/Images/notification_error.png")]
        ERROR = Error,
        [Description("/Images/notification_error.png")]
        Erro = Error,
        [Description("/Images/notification_error.png")]
        erro = Error,
        [Description("/Images/notification_error.png")]
        ErrorMessage = Error,
        [Description("/Images/notification_error.png")]
        Error_Rotina = Error,
        [Description("/Images/notification_error.png")]
        Exception = Error,
        [Description("/Images/notification_error.png")]
        LogErro = Error,
        [Description("/Images/notification_error.png")]
        SaveThrow = Error,
        [Description("/Images/notification_info.png")]
        INFO = Info,
        [Description("/Images/notification_info.png")]
        Informacao = Info,
        [Description("/Images/notification_info.png")]
        Information = Info,
        [Description("/Images/notification_info.png")]
        Log = Info,
        [Description("/Images/notification_info.png")]
        LogNormal = Info,
        [Description("/Images/notification_info.png")]
        Message = Info,
        [Description("/Images/notification_info.png")]
        Destinada_Save_Detalhada_Evento = Info,
        [Description("/Images/notification_info.png")]
        Destinada_Save_Resumida_Evento = Info,
        [Description("/Images/notification_warning.png")]
        WARN = Warning,
        [Description("/Images/notification_warning.png")]
        WARNING = Warning,
        [Description("/Images/notification_warning.png")]
        WarningMessage = Warning,
        [Description("/Images/notification_warning.png")]
        aviso = Warning,
        [Description("/Images/notification_warning.png")]
        Attention = Warning,
        [Description("/Images/notification_warning.png")]
        Medium = Warning,
        /// <summary>
        /// Critical is its own value, 3, yet shows the error image, so code comparing numbers still
        /// tells it apart from Error.
        /// </summary>
        [Description("/Images/notification_error.png")]
        Critical = 3,
        [Description("/Images/notification_error.png")]
        Critico = Critical,
        [Description("/Images/notification_error.png")]
        Fatal = Critical,
        [Description("/Images/notification_error.png")]
        High = Critical,
        /// <summary>
        /// Success (4) and Nothing (5) reuse the info image, so only the number distinguishes them
        /// from Info.
        /// </summary>
        [Description("/Images/notification_info.png")]
        Success = 4,
        [Description("/Images/notification_info.png")]
        Nothing = 5,
        [Description("/Images/notification_info.png")]
        Sucesso = Success,
        /// <summary>
        /// Any alias added here must copy its base member's Description to keep lookups by name
        /// consistent.
        /// </summary>
        [Description("/Images/notification_info.png")]
        Approved = Success,
    }
}
