using System;
using System.ServiceProcess;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Infra
{
    /// <summary>
    /// Windows service control and the release version rule shared by the services.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Asks the Windows service to stop unless it is already stopped or stopping.
        /// </summary>
        public static void ParaServico(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
            {
                if (service.Status != ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.StopPending)
                    service.Stop();
            }
        }

        /// <summary>
        /// The suite's services are named "FenteDex." plus the enum's description.
        /// </summary>
        public static void ParaServico(enum_ServiceOrApp eServiceOrApp)
        {
            ParaServico("FenteDex." + eServiceOrApp.GetEnumDescription());
        }

        public static void ReiniciarServiceo(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
            {
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    if (service.Status != ServiceControllerStatus.StopPending)
                        service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
                service.Start();
            }
        }

        /// <summary>
        /// True when the release version is newer than the installed one.
        /// </summary>
        public static bool IsVersionApplicable(string currentVersion, string releaseVersion)
        {
            return CompareVersion(currentVersion, releaseVersion) < 0;
        }

        /// <summary>
        /// True when the release version is newer, or the same version with a newer build.
        /// </summary>
        public static bool IsVersionApplicable(string currentVersion, string releaseVersion, int releaseBuild, int currentBuild)
        {
            var compare = CompareVersion(currentVersion, releaseVersion);
            return compare < 0 || (compare == 0 && releaseBuild > currentBuild);
        }

        /// <summary>
        /// A version that does not parse compares as newest, so it is never replaced by a release
        /// and an unreadable release is never applied.
        /// </summary>
        private static int CompareVersion(string currentVersion, string releaseVersion)
        {
            if (!Version.TryParse(currentVersion, out var current)) return 1;
            if (!Version.TryParse(releaseVersion, out var release)) return 1;
            return current.CompareTo(release);
        }
    }
}
