using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.InfraStandard.Proxy;
using Xunit;

namespace FenteDex.Framework.DigitalWallet.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// CRC16 that closes the BR Code (field 63): CCITT-FALSE known answers, the second being
        /// the static example of the Pix BR Code manual.
        /// </summary>
        [Theory]
        [InlineData("123456789", "29B1")]
        [InlineData("00020126580014br.gov.bcb.pix0136123e4567-e12b-12d1-a456-4266554400005204000053039865802BR5913Fulano de Tal6008BRASILIA62070503***6304", "1D3D")]
        public void BrCode_Crc16(string payload, string crc)
        {
            Assert.Equal(crc, BrCode.Crc16(payload));
        }

        /// <summary>
        /// The bank's error body becomes the message of the wallet error: the list shape and the
        /// single-error shape are both read.
        /// </summary>
        [Theory]
        [InlineData("{\"erros\":[{\"codigo\":\"4769515\",\"mensagem\":\"txid em uso\",\"ocorrencia\":\"X1\"}]}", "Codigo Status: 4769515", "Mensagem: txid em uso")]
        [InlineData("{\"statusCode\":401,\"error\":\"Unauthorized\",\"message\":\"token expirado\"}", "Codigo Status: 401", "Mensagem: token expirado")]
        public void BancoDoBrasil_MessageError(string body, string linha1, string linha2)
        {
            var banco = new IBanco_Brasil(new Proxy_Parametro());

            var msg = banco.Message_Error(body);

            Assert.Contains(linha1, msg);
            Assert.Contains(linha2, msg);
        }
    }
}
