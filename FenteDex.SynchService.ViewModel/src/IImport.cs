/*
 * Declares the import side of one protocol, with the same register list and schema member as the
 * export side and Import in place of Export.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>One import protocol, the counterpart of IExport.</summary>
    public interface IImport
    {
        List<Enum> EnumRegisters { get; }

        void UpdateDB(SettingConfig_SS fileConfig);

        void DataBase(ref string stringConnection, Resources.EnumInterfaceOptionsBD options);

        void Import(SettingConfig_SS fileConfig);
    }
}
