using System.Reflection;

namespace FenteDex.Services.Backup.Communication.Auxiliary
{
    public static class Extensions
    {
        /// <summary>
        /// Value of a private or public instance field of obj, read by reflection; default when the
        /// object's type has no such field.
        /// </summary>
        public static T GetFieldValue<T>(object obj, string fieldName)
        {
            var field = obj?.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return field == null ? default : (T)field.GetValue(obj);
        }
    }
}
