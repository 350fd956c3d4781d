using System.Reflection;

// The version SelfUpdate (UpdateAppManually) compares with the releases of this program, and ServiceInfo reports.
[assembly: AssemblyVersion("1.0.0.0")]
