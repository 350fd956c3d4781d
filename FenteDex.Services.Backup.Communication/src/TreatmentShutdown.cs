/*
 * Powers the machine off once a configured time of day has passed. ShutDown reads the enable flag
 * and the target time from SettingFileStatic, and Execute then either suspends through
 * SetSuspendState or enables the shutdown privilege on the current process token and passes the
 * enum value to ExitWindowsEx as its flags.
 */
using System;
using static FenteDex.Framework.CommonsBase.BaseController;

namespace FenteDex.Services.Backup.Communication
{
    public class TreatmentShutdown
    {
        internal const int SE_PRIVILEGE_ENABLED = 0x00000002;
        internal const int TOKEN_QUERY = 0x00000008;
        internal const int TOKEN_ADJUST_PRIVILEGES = 0X00000020;
        internal const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
        internal const int EWX_LOGOFF = 0x00000000;
        internal const int EWX_SHUTDOWN = 0x00000001;
        internal const int EWX_REBOOT = 0x00000002;
        internal const int EWX_FORCE = 0x00000004;
        internal const int EWX_POWEROFF = 0x00000008;
        internal const int EWX_FORCEIFHUNG = 0x00000010;
        /// <summary>
        /// Except for Sleep and Hibernate, each member's numeric value is passed unchanged as the
        /// ExitWindowsEx flags. PowerOffForce, for example, is 0x8 | 0x4 = 12. Sleep and Hibernate
        /// are caught by the switch in Execute and never reach ExitWindowsEx.
        /// </summary>
        private enum PowerOption
        {
            Reboot = (int)EWX_REBOOT,
            PowerOff = (int)EWX_POWEROFF,
            /// <summary>
            /// PowerOffForce combines the power-off bit with EWX_FORCE in the
            /// flags.
            /// </summary>
            PowerOffForce = (int)(EWX_POWEROFF | EWX_FORCE),
            PowerOffForceIfHung = 10,
            Sleep = 100,
            Hibernate = 102
        }

        public TreatmentShutdown()
        {

        }

        /// <summary>
        /// Nothing happens unless the enable flag is set. The configured time string is compared
        /// with the current time of day, so with "22:00" a call at 22:05 forces a power-off and a
        /// call at 21:59 does nothing. An unparsable time string makes TimeSpan.Parse throw.
        /// </summary>
        public void ShutDown()
        {
            if (SettingFileStatic.Config_Bkp_ShutdownPc)
            {
                if (DateTime.Now.TimeOfDay >= TimeSpan.Parse(SettingFileStatic.Config_Bkp_TimeShutdownPc))
                {
                    Execute(PowerOption.PowerOffForce);
                }
            }
        }

        private void Execute(PowerOption type)
        {
            switch (type)
            {
                case PowerOption.Sleep:
                    {
                        WindowsApi.SetSuspendState(false, true, true);
                        break;
                    }

                case PowerOption.Hibernate:
                    {
                        WindowsApi.SetSuspendState(true, true, true);
                        break;
                    }

                default:
                    {
                        // ExitWindowsEx needs SeShutdownPrivilege enabled on the caller's token.
                        // The token is opened with adjust and query rights, the privilege's LUID
                        // is looked up into a one-entry privilege record, and that privilege is
                        // enabled before the exit request is made.
                        IntPtr _currentProcess = WindowsApi.GetCurrentProcess();
                        IntPtr _tokenHandle = IntPtr.Zero;
                        WindowsApi.OpenProcessToken(_currentProcess, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref _tokenHandle);

                        WindowsApi.TokPriv1Luid _tokenPrivilege;
                        _tokenPrivilege.Count = 1;
                        _tokenPrivilege.Luid = 0;
                        _tokenPrivilege.Attr = SE_PRIVILEGE_ENABLED;

                        WindowsApi.LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref _tokenPrivilege.Luid);
                        WindowsApi.AdjustTokenPrivileges(_tokenHandle, false, ref _tokenPrivilege, 0, IntPtr.Zero, IntPtr.Zero);
                        WindowsApi.ExitWindowsEx(((int)type), 0);

                        break;
                    }

            }
        }
    }
}
