using System;
using System.Linq;
using System.Reflection;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Reads the SynchAtt of an enum member. A value without a member carrying the attribute gives
    /// null (or false), so loops over undefined values skip them.
    /// </summary>
    public static class Enumerator
    {
        private static SynchAtt Att(Enum value)
        {
            return value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => Equals(f.GetValue(null), value))
                .Select(f => f.GetCustomAttribute<SynchAtt>())
                .FirstOrDefault(a => a != null);
        }

        public static string GetDisplay(this Enum value) => Att(value)?.Display;
        public static string GetTable(this Enum value) => Att(value)?.Table;
        public static string GetColumnPk(this Enum value) => Att(value)?.ColPk;
        public static string GetTrigger(this Enum value) => Att(value)?.Trigger;
        public static string GetWS(this Enum value) => Att(value)?.WS;
        public static string GetFilterTriggerUpdt(this Enum value) => Att(value)?.TgFilterUpdt;
        public static bool GetIsAddTgrDel(this Enum value) => Att(value)?.IsAddTgDel ?? false;
        public static bool IsCreateID(this Enum value) => Att(value)?.IsCreateID ?? false;
    }
}
