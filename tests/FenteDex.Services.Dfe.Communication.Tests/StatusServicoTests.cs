using FenteDex.Framework.DFe;
using FenteDex.Framework.Model;
using FenteDex.Framework.CommonsBase;
using Xunit;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    [Collection("Station")]
    public class StatusServicoTests
    {
        private readonly Station _station;

        public StatusServicoTests(Station station) => _station = station;

        /// <summary>
        /// The periodic work of the NF-e/NFC-e handler asks the SEFAZ (status service of the
        /// state, from S050) for its status and keeps the time zone it answered in.
        /// </summary>
        [Fact]
        public void Outros_QueriesTheSefazStatus_AndKeepsItsTimeZone()
        {
            BaseControllerSvc.TimeZoneNfce = null;
            using var context = new ContextModel(new BaseController().ConnectionString);
            var nfce = new INfe_Nfce(context, Documento.NFCe, INfe_Nfce.Version.v400);

            nfce.Outros(context);

            Assert.Equal("-03:00", BaseControllerSvc.TimeZoneNfce);
            Assert.Equal("-03:00", BaseControllerSvc.TimeZoneNfe);
        }
    }
}
