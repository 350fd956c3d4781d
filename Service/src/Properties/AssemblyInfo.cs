using System.Reflection;
using System.Runtime.InteropServices;

// The product id the update service (048) knows this service by: S043_ProductId and the releases SelftUpdate looks for.
[assembly: Guid("27126724-e603-4579-949b-c86543996380")]
// The version SelftUpdate compares with the releases of that product, and ServiceInfo reports to 048.
[assembly: AssemblyVersion("1.0.0.0")]
