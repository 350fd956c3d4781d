using System;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Display name and model code of a Documento member (read by ExtensionsUsage).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DocumentDf : Attribute
    {
        public string Display { get; set; }

        public string Modelo { get; set; }
    }
}
