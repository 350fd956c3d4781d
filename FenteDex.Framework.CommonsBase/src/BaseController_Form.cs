/*
 * Adds two Windows registry flags to the base controller, stored as "True"/"False" strings, plus a
 * manual update routine that uses one of them. UpdateAppManually uses the company's connection
 * string to check for an applicable version. It sets the update-running flag while applying that
 * version. Its finally block clears the flag on every exit, even when nothing was applied.
 */
using System;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;


namespace FenteDex.Framework.CommonsBase
{
    public class BaseController_Form : BaseController
    {
        public string PaymentTransaction { get; set; }

        public bool IsUpdateAppRunning
        {
            get
            {
                // A missing or empty value reads as false. Any other text that bool.Parse rejects
                // throws.
                var result = Commons.Regedit.GetValue("SOFTWARE\\FenteDex\\Apps", "IsUpdateAppRunning");

                if (string.IsNullOrEmpty(result))
                    return false;

                return bool.Parse(result);
            }
            set
            {
                // The value is written only when CreateKeys returns true; otherwise the assignment
                // is silently dropped.
                if (Commons.Regedit.CreateKeys("SOFTWARE\\FenteDex", "Apps"))
                    Commons.Regedit.SetValue("SOFTWARE\\FenteDex\\Apps", "IsUpdateAppRunning", value.ToString(), Microsoft.Win32.RegistryValueKind.String);
            }
        }

        public bool IsOpenView
        {
            get
            {
                var result = Commons.Regedit.GetValue("SOFTWARE\\FenteDex\\DigitalWalletClient", "IsOpenView");

                if (string.IsNullOrEmpty(result))
                    return false;

                return bool.Parse(result);
            }
            set
            {
                if (Commons.Regedit.CreateKeys("SOFTWARE\\FenteDex", "DigitalWalletClient"))
                    Commons.Regedit.SetValue("SOFTWARE\\FenteDex\\DigitalWalletClient", "IsOpenView", value.ToString(), Microsoft.Win32.RegistryValueKind.String);
            }
        }

        public void UpdateAppManually()
        {
            try
            {
                // Without a company or a connection string, no update is attempted, but finally
                // still writes false.
                if (GetEmpresa != null && !String.IsNullOrEmpty(GetEmpresa.tsus_connection))
                {
                    try
                    {
                        var service = new Infra.UpdateService.SelfUpdate(enum_ServiceOrApp.Macro,
                            GetEmpresa.tsus_connection, 1);

                        if (service.IsCheckApplicableVersion())
                        {
                            // The flag is set before AplicarVersion starts, so it reads true for
                            // the whole application step.
                            IsUpdateAppRunning = true;
                            service.AplicarVersion();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Update failures are logged instead of rethrown, and the outer catch
                        // swallows anything else.
                        Utility_Events.SavePathLogs(ex.FullMessage(false), "", enum_ServiceOrApp.Macro, enum_Notification.Error, "UpdateAppManually");
                    }
                }
            }
            catch { return; }
            finally
            {
                IsUpdateAppRunning = false;
            }
        }
    }
}
