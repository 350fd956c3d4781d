using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace FenteDex.Framework.Infra.Security
{
    /// <summary>
    /// Symmetric cipher of the mobile device tokens (Base64 text). Key and IV are taken from the
    /// SHA-256 of the key text, sized to the chosen algorithm. The key text is a placeholder, as
    /// in the other cipher classes here: the real one is not in the source.
    /// </summary>
    public class WsMobileEncryption
    {
        private const string m_Key = "WSMOBILE_KEY_PLACEHOLDER";

        private readonly CryptProviderEnum _provider;

        public WsMobileEncryption(CryptProviderEnum provider)
        {
            _provider = provider;
        }

        public string Encrypt(string value)
        {
            using (var algorithm = CreateAlgorithm())
            {
                var bytes = Encoding.UTF8.GetBytes(value);
                return Convert.ToBase64String(Transform(algorithm.CreateEncryptor(), bytes));
            }
        }

        public string Decrypt(string value)
        {
            using (var algorithm = CreateAlgorithm())
            {
                var bytes = Convert.FromBase64String(value);
                return Encoding.UTF8.GetString(Transform(algorithm.CreateDecryptor(), bytes));
            }
        }

        private SymmetricAlgorithm CreateAlgorithm()
        {
            SymmetricAlgorithm algorithm;
            switch (_provider)
            {
                case CryptProviderEnum.Rijndael: algorithm = Rijndael.Create(); break;
                case CryptProviderEnum.RC2: algorithm = RC2.Create(); break;
                case CryptProviderEnum.DES: algorithm = DES.Create(); break;
                default: algorithm = TripleDES.Create(); break;
            }

            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(m_Key));
                algorithm.Key = hash.Take(algorithm.KeySize / 8).ToArray();
                algorithm.IV = hash.Take(algorithm.BlockSize / 8).ToArray();
            }
            return algorithm;
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] bytes)
        {
            using (transform)
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                    cs.Write(bytes, 0, bytes.Length);
                return ms.ToArray();
            }
        }
    }
}
