using System;
using System.Globalization;
using System.Threading;

namespace FenteDex.Framework.InfraStandard.Tests
{
    /// <summary>
    /// Runs a test body under pt-BR, the culture of the stations, and restores the previous one.
    /// </summary>
    internal sealed class PtBrCulture : IDisposable
    {
        private readonly CultureInfo _old = Thread.CurrentThread.CurrentCulture;

        public PtBrCulture(string name = "pt-BR")
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
        }

        public void Dispose() => Thread.CurrentThread.CurrentCulture = _old;
    }
}
