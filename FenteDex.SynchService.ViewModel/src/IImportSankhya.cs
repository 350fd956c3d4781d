/*
 * Gives Sankhya an import implementation that does nothing, so it can be used wherever an IImport
 * is expected.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>Sankhya only exports files; its import side does nothing.</summary>
    public class IImportSankhya : IImport
    {
        /// <summary>
        /// Returns a fresh empty list on each read, so any loop over the registers runs zero times.
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get { return new List<Enum>(); }
        }

        public void UpdateDB(SettingConfig_SS fileConfig)
        {
        }

        public void DataBase(ref string stringConnection, Resources.EnumInterfaceOptionsBD options)
        {
        }

        public void Import(SettingConfig_SS fileConfig)
        {
        }
    }
}
