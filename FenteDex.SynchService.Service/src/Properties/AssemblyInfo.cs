using System.Reflection;
using System.Runtime.InteropServices;

// The product id the update service (FenteDex.WS.UpdateService) knows this service by (FenteDex.SynchService): S043_ProductId and the releases SelftUpdate looks for.
[assembly: Guid("c3760b37-05d4-4e29-b387-338ac721f2e7")]
// The version SelftUpdate compares with the releases of that product, and ServiceInfo reports to the update service.
[assembly: AssemblyVersion("1.0.0.0")]
