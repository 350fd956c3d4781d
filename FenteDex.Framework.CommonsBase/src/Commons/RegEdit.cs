/*
 * Static helpers that create keys, read values and write values under HKEY_LOCAL_MACHINE. Each one
 * catches every exception and reports failure as false or an empty string, so a denied access and
 * a missing key look the same to callers. SetValue changes nothing when the key is absent, so
 * CreateKeys must run first for new paths.
 */
using Microsoft.Win32;

namespace FenteDex.Framework.CommonsBase.Commons
{
    public static class Regedit
    {

        public static bool CreateKeys(string path, string sName)
        {
            try
            {
                RegistryKey? oReg = Registry.LocalMachine.OpenSubKey(path, true);

                if(oReg == null)
                {
                    // When path is missing, creating the full path makes both levels at once.
                    Registry.LocalMachine.CreateSubKey(path + @"\" + sName, true);
                    oReg = Registry.LocalMachine.OpenSubKey(path, true);
                }

                RegistryKey? child = Registry.LocalMachine.OpenSubKey(path + @"\" + sName, true);

                if (child == null && oReg != null)
                {
                    oReg.CreateSubKey(sName);
                    child = Registry.LocalMachine.OpenSubKey(path + @"\" + sName, true);
                }

                return child != null;
            }
            catch
            {
            }

            return false;

        }

        public static string GetValue(string path, string sName)
        {
            try
            {
                RegistryKey? oReg = Registry.LocalMachine.OpenSubKey(path, false);
                  
                if(oReg != null)
                {
                    // A missing value makes GetValue return null, so ToString throws, is caught,
                    // and the empty string comes back as for a missing key; a DWORD 1 comes back
                    // as "1".
                    return oReg.GetValue(sName)!.ToString()!;
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        public static bool SetValue(string path, string sName, string sValue, RegistryValueKind typeValue = RegistryValueKind.DWord)
        {
            try
            {
                RegistryKey? oReg = Registry.LocalMachine.OpenSubKey(path, true);

                if(oReg != null)
                {
                    // With the default DWord kind the string is converted to an integer, so "1"
                    // stores 1, while "abc" throws, is caught, and yields false.
                    oReg.SetValue(sName, sValue, typeValue);

                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

    }
}
