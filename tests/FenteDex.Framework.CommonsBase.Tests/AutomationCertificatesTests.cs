/*
 * These tests run AutomationCertificates through its steps in a temporary folder of their own.
 * First a key and a PEM signing request are made (step 1, or step 2 for the Pix wallet). The test
 * signs that request with a throwaway CA. Step 3 then joins the signed certificate and the
 * generated key into a PFX. The folder is passed by ref to every step, and Dispose deletes
 * whatever path it holds at the end. A PFX counts as correct when its thumbprint matches the
 * issued certificate and its private key signs data that the certificate's public key verifies.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;
using Xunit;

namespace FenteDex.Framework.CommonsBase.Tests
{
    /// <summary>
    /// The Pix certificate of a bank account, made in steps: a key and a signing request, the
    /// certificate the bank signs from it, then a PFX of both.
    /// </summary>
    public sealed class AutomationCertificatesTests : IDisposable
    {
        /// <summary>
        /// This field is not readonly because it is passed by ref to the steps. xUnit builds a new
        /// instance for each test, so the Guid suffix gives every test its own folder.
        /// </summary>
        private string _folder = Path.Combine(Path.GetTempPath(), "fentedex-007-cert-" + Guid.NewGuid().ToString("N"));

        public AutomationCertificatesTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void SicrediPixCertificate_RequestSignedByTheBank_BecomesAPfxWithTheGeneratedKey()
        {
            // Step 2 uses the Sicredi wallet's ClientIdPix as the request's CN, as the subject
            // check on the next lines shows.
            var carteira = new Proxy_Carteira { eBanco = enum_DW_Bancos.sicredi, ContaCorrente = new Proxy_ContasCorrentes { ClientIdPix = "client-pix-123" } };
            // Step 2 leaves the PEM request on carteira.CertificateSignRequest, so its out value
            // is not needed here.
            AutomationCertificates.GenerateCertificate_Step_2(carteira, new Proxy_Empresa { UF = "RS", Cidade = "Porto Alegre" }, ref _folder, out _);

            // The signature padding must be given because the request is signed with an RSA key.
            var request = CertificateRequest.LoadSigningRequestPem(carteira.CertificateSignRequest, HashAlgorithmName.SHA256, signerSignaturePadding: RSASignaturePadding.Pkcs1);
            Assert.Equal("C=BR, S=RS, L=Porto Alegre, OU=BELTADEX, CN=client-pix-123", request.SubjectName.Name);
            using var signed = SignedByTheBank(request);
            // Step 3 reads the bank's answer from CertificateCrtReceive, as PEM text.
            carteira.CertificateCrtReceive = signed.ExportCertificatePem();

            // The test joins pfxName with the folder. The files listed in toDelete are left for
            // the caller to remove, and they must include the key file.
            AutomationCertificates.GenerateCertificate_Step_3(carteira, ref _folder, out var pfxName, out var toDelete);

            AssertPfxHoldsTheKeyOf(signed, Path.Combine(_folder, pfxName));
            Assert.Contains(toDelete, f => f.EndsWith(".key"));
        }

        [Fact]
        public void RedecamCertificate_KeyEncryptedInStep1_IsReadBackForThePfx()
        {
            AutomationCertificates.GenerateCertificate_Step_1(enum_DW_Bancos.eSicredRedecam, new Proxy_Empresa { EMail = "posto@example.com" }, ref _folder, out var csrName);
            // The header shows the PEM private key is written encrypted with Triple DES, in the
            // traditional OpenSSL form.
            Assert.Contains(Directory.GetFiles(_folder, "*.key"), f => File.ReadAllText(f).Contains("DES-EDE3-CBC"));

            var request = CertificateRequest.LoadSigningRequestPem(File.ReadAllText(Path.Combine(_folder, csrName)), HashAlgorithmName.SHA256, signerSignaturePadding: RSASignaturePadding.Pkcs1);
            using var signed = SignedByTheBank(request);
            // For Redecam, the signed certificate goes back as DER bytes in DigitalCertificate
            // instead of PEM.
            var carteira = new Proxy_Carteira { eBanco = enum_DW_Bancos.eSicredRedecam, ContaCorrente = new Proxy_ContasCorrentes { DigitalCertificate = signed.RawData } };
            AutomationCertificates.GenerateCertificate_Step_2(carteira, new Proxy_Empresa(), ref _folder, out _);

            // Here the out value is used directly as the PFX path.
            AutomationCertificates.GenerateCertificate_Step_3(carteira, ref _folder, out var pfxPath, out _);

            AssertPfxHoldsTheKeyOf(signed, pfxPath);
        }

        /// <summary>
        /// The CA key is made fresh for every call, with a critical CA basic-constraints extension.
        /// Its validity runs from a day back to two years ahead. The issued certificate, valid one
        /// year with serial bytes 1,2,3,4, must fall inside that span or Create throws. The
        /// certificate returned holds no private key.
        /// </summary>
        private static X509Certificate2 SignedByTheBank(CertificateRequest request)
        {
            using var bankKey = RSA.Create(2048);
            var bankRequest = new CertificateRequest("CN=Banco Teste", bankKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            bankRequest.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            using var bank = bankRequest.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(2));
            return request.Create(bank, DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1), new byte[] { 1, 2, 3, 4 });
        }

        private static void AssertPfxHoldsTheKeyOf(X509Certificate2 signed, string pfxPath)
        {
            // "KEY_PASSWORD" is the password the PFX is opened with.
            using var pfx = X509CertificateLoader.LoadPkcs12FromFile(pfxPath, "KEY_PASSWORD");
            Assert.Equal(signed.Thumbprint, pfx.Thumbprint);
            using var key = pfx.GetRSAPrivateKey();
            // Signing one byte with the PFX key and verifying it with the issued certificate
            // proves the PFX holds the key the request was made from.
            var signature = key.SignData(new byte[] { 7 }, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            Assert.True(signed.GetRSAPublicKey().VerifyData(new byte[] { 7 }, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }
    }
}
