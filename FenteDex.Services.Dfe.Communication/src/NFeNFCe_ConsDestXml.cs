/*
 * Holds a version string, a 64-bit Nsu, a Cnpj string and an IsPorNsu flag, and nothing ties Nsu
 * to the flag.
 */
using System;

namespace FenteDex.Services.Dfe.Communication
{
    public class NFeNFCe_ConsDestXml
    {
        public string Versao { get; set; }

        public Int64 Nsu { get; set; }

        public string Cnpj { get; set; }

        public Boolean IsPorNsu { get; set; }
    }
}
