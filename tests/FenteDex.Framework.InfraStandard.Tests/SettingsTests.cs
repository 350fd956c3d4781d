using FenteDex.Framework.InfraStandard.Commons;
using Xunit;

namespace FenteDex.Framework.InfraStandard.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The Sat fields are part of the DFe settings: they are required when DFe is on and not
        /// when only the boleto service is on.
        /// </summary>
        [Theory]
        [InlineData(true, false, false)]
        [InlineData(false, true, true)]
        public void IsValid_Sat_follows_the_DFe_service(bool dfe, bool boleto, bool expected)
        {
            var settings = new FileSettings { Service_DFe = dfe, Service_Boleto = boleto };

            Assert.Equal(expected, settings.IsValid_Sat);
        }
    }
}
