using System;
using System.Collections.Generic;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>One export protocol (BeltaDex replication, Portal, SOLRAVIK, Sankhya files).</summary>
    public interface IExport
    {
        List<Enum> EnumRegisters { get; }

        void UpdateDB(SettingConfig_SS fileConfig);

        void DataBase(ref string stringConnection, Resources.EnumInterfaceOptionsBD options);

        void Export(SettingConfig_SS fileConfig);
    }
}
