using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace FenteDex.Framework.Infra
{
    /// <summary>
    /// What a program reports about itself in S043_Servicos: its name, version and product id,
    /// plus the suite assemblies beside it for S044_Servicos_Assemblies.
    /// </summary>
    public class ApplicationData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public List<AssemblyData> Assemblies { get; set; } = new List<AssemblyData>();
    }

    public class AssemblyData
    {
        /// <summary>
        /// The assembly's GuidAttribute value, null when it has none.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Version { get; set; }
        public string Path { get; set; }
    }

    public static class AppInfo
    {
        /// <summary>
        /// Reads the program at location. A nameApp gives the name "FenteDex.&lt;nameApp&gt;" (the
        /// first part of the program's own name, then nameApp), the service name the suite uses;
        /// otherwise the product name when isGetProductName is set, else the assembly name.
        /// Assemblies lists the .dll and .exe files beside it whose names start with that first
        /// part.
        /// </summary>
        public static ApplicationData GetAppData(string location, bool isGetProductName = false, string nameApp = "")
        {
            var main = Assembly.LoadFrom(location);
            var data = ToAssemblyData(main);
            var prefix = data.Name.Split('.')[0];
            var product = main.GetCustomAttribute<AssemblyProductAttribute>()?.Product;

            var name = !string.IsNullOrEmpty(nameApp) ? $"{prefix}.{nameApp}"
                     : isGetProductName && !string.IsNullOrEmpty(product) ? product
                     : data.Name;

            var assemblies = Directory.GetFiles(System.IO.Path.GetDirectoryName(location))
                .Where(f => new[] { ".dll", ".exe" }.Contains(System.IO.Path.GetExtension(f).ToLowerInvariant())
                            && System.IO.Path.GetFileName(f).StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .Select(TryRead)
                .Where(a => a != null)
                .ToList();

            return new ApplicationData { Id = data.Id, Name = name, Version = data.Version, Assemblies = assemblies };
        }

        private static AssemblyData TryRead(string file)
        {
            try
            {
                return ToAssemblyData(Assembly.LoadFrom(file));
            }
            catch (BadImageFormatException)
            {
                // Native files are not assemblies.
                return null;
            }
        }

        private static AssemblyData ToAssemblyData(Assembly assembly)
        {
            return new AssemblyData
            {
                Id = assembly.GetCustomAttribute<GuidAttribute>()?.Value,
                Name = assembly.GetName().Name,
                Title = assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title,
                Version = assembly.GetName().Version?.ToString(),
                Path = assembly.Location
            };
        }
    }
}
