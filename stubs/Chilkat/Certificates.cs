// Stand-in for Chilkat's certificate classes (outside Chilkat library, not served): Cert,
// CertChain, Csr and Pfx, over .NET X509 and PKCS#10/PKCS#12 support.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Chilkat
{
    public class Cert
    {
        internal X509Certificate2 Certificate { get; private set; }

        /// <summary>A certificate file in PEM or DER.</summary>
        public bool LoadFromFile(string path)
        {
            return File.Exists(path) && LoadFromBinary(File.ReadAllBytes(path));
        }

        public bool LoadFromBinary(byte[] data)
        {
            if (data == null || data.Length == 0)
                return false;
            try
            {
                var text = Encoding.ASCII.GetString(data);
                Certificate = text.Contains("-----BEGIN CERTIFICATE-----")
                    ? X509Certificate2.CreateFromPem(text)
                    : X509CertificateLoader.LoadCertificate(data);
                return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        public bool ExportCertPemFile(string path)
        {
            if (Certificate == null)
                return false;
            File.WriteAllText(path, Certificate.ExportCertificatePem() + "\n");
            return true;
        }

        /// <summary>
        /// The certificate followed by the issuers found in the system stores; a chain that does
        /// not reach a root holds what could be found.
        /// </summary>
        public CertChain GetCertChain()
        {
            if (Certificate == null)
                return null;
            using (var chain = new X509Chain())
            {
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllFlags;
                chain.ChainPolicy.DisableCertificateDownloads = true;
                chain.Build(Certificate);
                var certificates = chain.ChainElements.Select(e => e.Certificate).ToList();
                if (certificates.Count == 0)
                    certificates.Add(Certificate);
                return new CertChain(certificates);
            }
        }
    }

    public class CertChain
    {
        internal List<X509Certificate2> Certificates { get; }

        public CertChain()
        {
            Certificates = new List<X509Certificate2>();
        }

        internal CertChain(List<X509Certificate2> certificates)
        {
            Certificates = certificates;
        }
    }

    /// <summary>PKCS#10 certificate signing request, signed with SHA-256.</summary>
    public class Csr
    {
        public string Country { get; set; }
        public string State { get; set; }
        public string Locality { get; set; }
        public string Company { get; set; }
        public string CompanyDivision { get; set; }
        public string CommonName { get; set; }
        public string EmailAddress { get; set; }

        public string GenCsrPem(PrivateKey privKey)
        {
            if (privKey?.Key == null)
                return null;

            var subject = new X500DistinguishedNameBuilder();
            if (!string.IsNullOrEmpty(Country)) subject.AddCountryOrRegion(Country);
            if (!string.IsNullOrEmpty(State)) subject.AddStateOrProvinceName(State);
            if (!string.IsNullOrEmpty(Locality)) subject.AddLocalityName(Locality);
            if (!string.IsNullOrEmpty(Company)) subject.AddOrganizationName(Company);
            if (!string.IsNullOrEmpty(CompanyDivision)) subject.AddOrganizationalUnitName(CompanyDivision);
            if (!string.IsNullOrEmpty(CommonName)) subject.AddCommonName(CommonName);
            if (!string.IsNullOrEmpty(EmailAddress)) subject.AddEmailAddress(EmailAddress);

            var request = new CertificateRequest(subject.Build(), privKey.Key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return request.CreateSigningRequestPem() + "\n";
        }
    }

    public class Pfx
    {
        private RSA _key;
        private List<X509Certificate2> _certificates = new List<X509Certificate2>();

        public bool LoadPfxBytes(byte[] pfxData, string password)
        {
            if (pfxData == null)
                return false;
            try
            {
                var collection = X509CertificateLoader.LoadPkcs12Collection(pfxData, password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.EphemeralKeySet);
                _certificates = collection.Cast<X509Certificate2>().ToList();
                _key = _certificates.Select(c => c.GetRSAPrivateKey()).FirstOrDefault(k => k != null);
                return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>
        /// PEM of the contents: the private key (encrypted PKCS#8 when encryptAlg names AES, else
        /// plain PKCS#8) unless noKeys, the certificates unless noCerts, leaving out the CA ones when
        /// noCaCerts. Bag attributes are not written.
        /// </summary>
        public string ToPemEx(bool extendedAttrs, bool noKeys, bool noCerts, bool noCaCerts, string encryptAlg, string password)
        {
            var pem = new StringBuilder();
            if (!noKeys && _key != null)
            {
                var bits = (encryptAlg ?? string.Empty).ToLowerInvariant() switch
                {
                    "aes128" => PbeEncryptionAlgorithm.Aes128Cbc,
                    "aes192" => PbeEncryptionAlgorithm.Aes192Cbc,
                    "aes256" => PbeEncryptionAlgorithm.Aes256Cbc,
                    _ => (PbeEncryptionAlgorithm?)null
                };
                pem.AppendLine(bits == null
                    ? _key.ExportPkcs8PrivateKeyPem()
                    : _key.ExportEncryptedPkcs8PrivateKeyPem(password, new PbeParameters(bits.Value, HashAlgorithmName.SHA256, 2048)));
            }
            if (!noCerts)
            {
                foreach (var certificate in _certificates.Where(c => !noCaCerts || !IsCa(c)))
                    pem.AppendLine(certificate.ExportCertificatePem());
            }
            return pem.ToString();
        }

        public bool AddPrivateKey(PrivateKey privKey, CertChain certChain)
        {
            if (privKey?.Key == null || certChain == null || certChain.Certificates.Count == 0)
                return false;
            _key = privKey.Key;
            _certificates = certChain.Certificates.ToList();
            return true;
        }

        /// <summary>
        /// Writes the PKCS#12 file; the first certificate carries the private key, which must match
        /// its public key.
        /// </summary>
        public bool ToFile(string password, string path)
        {
            if (_key == null || _certificates.Count == 0)
                return false;
            try
            {
                var collection = new X509Certificate2Collection();
                collection.Add(_certificates[0].CopyWithPrivateKey(_key));
                collection.AddRange(_certificates.Skip(1).ToArray());
                File.WriteAllBytes(path, collection.Export(X509ContentType.Pkcs12, password));
                return true;
            }
            catch (Exception ex) when (ex is CryptographicException || ex is ArgumentException)
            {
                return false;
            }
        }

        private static bool IsCa(X509Certificate2 certificate)
        {
            return certificate.Extensions.OfType<X509BasicConstraintsExtension>().Any(b => b.CertificateAuthority);
        }
    }
}
