using System.Runtime.InteropServices;

// The product id the update service (048) knows this service by: S043_ProductId and the releases SelftUpdate looks for.
[assembly: Guid("27126724-e603-4579-949b-c86543996380")]
