using System;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.CommonsBase
{
    /// <summary>
    /// The company's certificate in the Windows store (A1 installed, or A3 on a card or token).
    /// </summary>
    public static class Certificates
    {
        /// <summary>
        /// The certificate of the personal store (current user, or local machine when isCurrentUser
        /// is false) that has a private key, is inside its validity dates and whose subject holds
        /// the company's CNPJ or name; the one that expires last. Null when none.
        /// </summary>
        public static X509Certificate2 FindCertificateBySubjectName(string razaoSocial, string cnpj, bool isCurrentUser)
        {
            using (var store = new X509Store(StoreName.My, isCurrentUser ? StoreLocation.CurrentUser : StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                var now = DateTime.Now;
                return store.Certificates.Cast<X509Certificate2>()
                    .Where(c => c.HasPrivateKey && c.NotBefore <= now && c.NotAfter >= now)
                    .Where(c =>
                    {
                        var subject = c.Subject.RemoveIlegalChars().ToUpperInvariant();
                        return (!string.IsNullOrEmpty(cnpj) && subject.Contains(cnpj))
                            || (!string.IsNullOrEmpty(razaoSocial) && subject.Contains(razaoSocial.ToUpperInvariant()));
                    })
                    .OrderByDescending(c => c.NotAfter)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Gives the A3 PIN to the key's provider so that signing does not prompt for it.
        /// </summary>
        public static void SetPinPrivateKey(X509Certificate2 certificate, string pin)
        {
            var key = certificate.GetRSAPrivateKey();
            if (key is RSACng cng)
            {
                cng.Key.SetProperty(new CngProperty("SmartCardPin", Encoding.Unicode.GetBytes(pin + "\0"), CngPropertyOptions.None));
            }
            else if (key is RSACryptoServiceProvider csp)
            {
                var info = csp.CspKeyContainerInfo;
                var password = new SecureString();
                foreach (var c in pin)
                    password.AppendChar(c);
                var parameters = new CspParameters(info.ProviderType, info.ProviderName, info.KeyContainerName)
                {
                    KeyPassword = password,
                    Flags = CspProviderFlags.NoPrompt
                };
                // Opening the container with the password leaves the PIN with the provider.
                new RSACryptoServiceProvider(parameters).Dispose();
            }
        }

        /// <summary>
        /// True when the certificate is inside its validity dates and its private key signs (with
        /// the PIN when one is given); otherwise false and the reasons in erro.
        /// </summary>
        public static bool ValidateCertificate(X509Certificate2 certificate, string pin, out StringBuilder erro)
        {
            erro = new StringBuilder();
            if (certificate == null)
            {
                erro.AppendLine("Certificado digital não encontrado.");
                return false;
            }
            if (certificate.NotBefore > DateTime.Now || certificate.NotAfter < DateTime.Now)
                erro.AppendLine($"Certificado digital fora da validade ({certificate.NotBefore:dd/MM/yyyy} a {certificate.NotAfter:dd/MM/yyyy}).");
            if (!certificate.HasPrivateKey)
                erro.AppendLine("Certificado digital sem chave privada.");
            else
            {
                try
                {
                    if (!string.IsNullOrEmpty(pin))
                        SetPinPrivateKey(certificate, pin);
                    using (var key = certificate.GetRSAPrivateKey())
                        key.SignData(new byte[] { 1 }, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                }
                catch (CryptographicException ex)
                {
                    erro.AppendLine("Não foi possível usar a chave privada do certificado: " + ex.Message);
                }
            }
            return erro.Length == 0;
        }
    }
}
