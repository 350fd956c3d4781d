using Xunit;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    [Collection("Station")]
    public class ChaveAcessoTests
    {
        public ChaveAcessoTests(Station station) { }

        private sealed class Service : ServiceController
        {
            public string Chave(bool contingencia) =>
                GetChaveAcesso(new DateTime(2024, 5, 10), "65", "1", 123, "12345678", contingencia);
        }

        /// <summary>
        /// cUF, yyMM, CNPJ, model, series, number, emission type and code, then the modulo-11
        /// check digit; the emission type is 1 (normal, also in homologation) or 9 (offline
        /// contingency), which changes the check digit.
        /// </summary>
        [Theory]
        [InlineData(false, "41240511222333000181650010000001231123456785")]
        [InlineData(true, "41240511222333000181650010000001239123456780")]
        public void GetChaveAcesso_ComposesTheKeyOfTheStation_WithItsCheckDigit(bool contingencia, string chave)
        {
            Assert.Equal(chave, new Service().Chave(contingencia));
        }
    }
}
