using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Description holds the image path for each level, not a label, and is read as such.
    /// </summary>
    public enum enum_Notification
    {
        [Description("/Images/notification_info.png")]
        Info = 0,

        [Description("/Images/notification_warning.png")]
        Warning = 1,

        [Description("/Images/notification_error.png")]
        Error = 2
    }
}
