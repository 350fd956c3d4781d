using Microsoft.Win32;

namespace FenteDex.Framework.DigitalWallet
{
    /// <summary>
    /// Regeditdw class
    /// </summary>
    public static class RegeditDW
    {
        /// <summary>
        /// Creates the keys using the specified path
        /// </summary>
        /// <param name="path">The path</param>
        /// <param name="sName">The sname</param>
        /// <returns>A bool</returns>
        public static bool CreateKeys(string path, string sName)
        {
            // Registry helpers under HKEY_LOCAL_MACHINE. Every failure, including missing rights,
            // is swallowed and reported as false or as an empty string.
            try
            {
                RegistryKey rkParent = Registry.LocalMachine.OpenSubKey(path, true);
                if (rkParent == default)
                {
                    // Creating the full path also creates the missing parent, so the parent is
                    // opened again afterwards.
                    Registry.LocalMachine.CreateSubKey($"{path}\\{sName}", true);
                    rkParent = Registry.LocalMachine.OpenSubKey(path, true);
                }
                RegistryKey rkSubParent = Registry.LocalMachine.OpenSubKey($"{path}\\{sName}", true);
                // A non-short-circuit '&' is used, and both operands are plain comparisons, so the
                // result is the same as with '&&'.
                if (rkSubParent == default & rkParent != default)
                {
                    rkParent.CreateSubKey(sName);
                    rkSubParent = Registry.LocalMachine.OpenSubKey($"{path}\\{sName}", true);
                }
                // True means the subkey exists and is open for writing when the method returns.
                return rkSubParent != default;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Gains the value using the specified path
        /// </summary>
        /// <param name="path">The path</param>
        /// <param name="sName">The sname</param>
        /// <returns>The string</returns>
        public static string GetValue(string path, string sName)
        {
            try
            {
                RegistryKey rkSubParent = Registry.LocalMachine.OpenSubKey(path, true);
                if (rkSubParent != default)
                {
                    // A value that is absent gives null, and its ToString throws. That ends in the
                    // catch and returns an empty string.
                    return rkSubParent.GetValue(sName).ToString();
                }
            }
            catch { }
            return string.Empty;
        }
        /// <summary>
        /// Sets the value using the specified path
        /// </summary>
        /// <param name="path">The path</param>
        /// <param name="sName">The sname</param>
        /// <param name="sValue">The svalue</param>
        /// <param name="typeValue">The typevalue</param>
        /// <returns>The bool</returns>
        public static bool SetValue(string path, string sName, string sValue, RegistryValueKind typeValue = RegistryValueKind.DWord)
        {
            try
            {
                RegistryKey rkSubParent = Registry.LocalMachine.OpenSubKey(path, true);
                if (rkSubParent != default)
                {
                    // sValue is stored with the given kind, DWord by default. For a DWord, the
                    // registry API has to convert the text to a number, and text that cannot be
                    // converted ends in the catch and returns false.
                    rkSubParent.SetValue(sName, sValue, typeValue);
                    return true;
                }
            }
            catch { }
            return false;
        }
    }
}
