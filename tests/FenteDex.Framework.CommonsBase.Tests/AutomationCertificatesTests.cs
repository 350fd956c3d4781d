using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;
using Xunit;

namespace FenteDex.Framework.CommonsBase.Tests
{
    public class AutomationCertificatesTests
    {
        [Fact]
        public void SicrediPixCertificate_RequestSignedByTheBank_BecomesAPfxWithTheGeneratedKey()
        {
            var folder = Path.Combine(Path.GetTempPath(), "fentedex-007-cert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var carteira = new Proxy_Carteira { eBanco = enum_DW_Bancos.eSicredRS, ContaCorrente = new Proxy_ContasCorrentes { ClientIdPix = "client-pix-123" } };
                AutomationCertificates.GenerateCertificate_Step_2(carteira, new Proxy_Empresa { UF = "RS", Cidade = "Porto Alegre" }, ref folder, out _);

                // The bank signs the request that step 2 left on the account.
                var request = CertificateRequest.LoadSigningRequestPem(carteira.CertificateSignRequest, HashAlgorithmName.SHA256);
                Assert.Equal("C=BR, S=RS, L=Porto Alegre, OU=BELTADEX, CN=client-pix-123", request.SubjectName.Name);
                using var bankKey = RSA.Create(2048);
                using var bank = new CertificateRequest("CN=Banco Teste", bankKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                    .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(2));
                using var signed = request.Create(bank, DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1), new byte[] { 1, 2, 3, 4 });
                carteira.CertificateCrtReceive = signed.ExportCertificatePem();

                AutomationCertificates.GenerateCertificate_Step_3(carteira, ref folder, out var pfxName, out var toDelete);

                using var pfx = X509CertificateLoader.LoadPkcs12FromFile(Path.Combine(folder, pfxName), "KEY_PASSWORD");
                Assert.Equal(signed.Thumbprint, pfx.Thumbprint);
                using var key = pfx.GetRSAPrivateKey();
                var signature = key.SignData(new byte[] { 7 }, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                Assert.True(signed.GetRSAPublicKey().VerifyData(new byte[] { 7 }, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
                Assert.Contains(toDelete, f => f.EndsWith(".key"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
