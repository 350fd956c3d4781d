// Stand-in for Chilkat's RSA key classes (outside Chilkat library, not served): Rsa, PrivateKey,
// PublicKey and SshKey, over .NET RSA; the OpenSSL-style encrypted PEM (Proc-Type/DEK-Info) is
// written and read with BouncyCastle.
using System;
using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace Chilkat
{
    public class PrivateKey
    {
        internal RSA Key { get; private set; }

        internal PrivateKey(RSA key)
        {
            Key = key;
        }

        public PrivateKey()
        {
        }

        /// <summary>The XML form of .NET's RSA.ToXmlString(true).</summary>
        public bool LoadXml(string xml)
        {
            return Load(rsa => rsa.FromXmlString(xml));
        }

        /// <summary>
        /// Reads PKCS#1 or PKCS#8 PEM, encrypted or not, or the same keys in DER.
        /// </summary>
        public bool LoadAnyFormatFile(string path, string password)
        {
            if (!File.Exists(path))
                return false;

            var bytes = File.ReadAllBytes(path);
            var text = System.Text.Encoding.ASCII.GetString(bytes);
            if (text.Contains("Proc-Type: 4,ENCRYPTED"))
            {
                try
                {
                    var pair = (AsymmetricCipherKeyPair)new PemReader(new StringReader(text), new Password(password)).ReadObject();
                    return Load(rsa => rsa.ImportParameters(DotNetUtilities.ToRSAParameters((RsaPrivateCrtKeyParameters)pair.Private)));
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidCastException || ex is InvalidCipherTextException)
                {
                    return false;
                }
            }
            if (text.Contains("-----BEGIN ENCRYPTED PRIVATE KEY-----"))
                return Load(rsa => rsa.ImportFromEncryptedPem(text, password));
            if (text.Contains("-----BEGIN"))
                return Load(rsa => rsa.ImportFromPem(text));
            return Load(rsa => rsa.ImportPkcs8PrivateKey(bytes, out _)) || Load(rsa => rsa.ImportRSAPrivateKey(bytes, out _));
        }

        public string GetPkcs8Pem()
        {
            return Key?.ExportPkcs8PrivateKeyPem();
        }

        private bool Load(Action<RSA> import)
        {
            var rsa = RSA.Create();
            try
            {
                import(rsa);
            }
            catch (CryptographicException)
            {
                rsa.Dispose();
                return false;
            }
            Key = rsa;
            return true;
        }

        private sealed class Password : IPasswordFinder
        {
            private readonly string _password;

            public Password(string password)
            {
                _password = password ?? string.Empty;
            }

            public char[] GetPassword() => _password.ToCharArray();
        }
    }

    public class PublicKey
    {
        private RSA _key;

        /// <summary>The XML form of .NET's RSA.ToXmlString(false).</summary>
        public bool LoadXml(string xml)
        {
            var rsa = RSA.Create();
            try
            {
                rsa.FromXmlString(xml);
            }
            catch (CryptographicException)
            {
                return false;
            }
            _key = rsa;
            return true;
        }

        /// <summary>PKCS#1 "RSA PUBLIC KEY" when preferPkcs1, else X.509 "PUBLIC KEY".</summary>
        public string GetPem(bool preferPkcs1)
        {
            if (_key == null)
                return null;
            return preferPkcs1 ? _key.ExportRSAPublicKeyPem() : _key.ExportSubjectPublicKeyInfoPem();
        }
    }

    public class Rsa
    {
        private RSA _key;

        public bool GenerateKey(int numBits)
        {
            _key = RSA.Create(numBits);
            return true;
        }

        /// <summary>The private key in RSA XML (RSAKeyValue with the private parts).</summary>
        public string ExportPrivateKey()
        {
            return _key?.ToXmlString(true);
        }

        public string ExportPublicKey()
        {
            return _key?.ToXmlString(false);
        }

        public PrivateKey ExportPrivateKeyObj()
        {
            if (_key == null)
                return null;
            var copy = RSA.Create();
            copy.ImportParameters(_key.ExportParameters(true));
            return new PrivateKey(copy);
        }

        /// <summary>Takes a private key as PEM (PKCS#1 or PKCS#8) or RSA XML.</summary>
        public bool ImportPrivateKey(string keyStr)
        {
            var rsa = RSA.Create();
            try
            {
                if (keyStr.TrimStart().StartsWith("<"))
                    rsa.FromXmlString(keyStr);
                else
                    rsa.ImportFromPem(keyStr);
            }
            catch (Exception ex) when (ex is CryptographicException || ex is ArgumentException)
            {
                return false;
            }
            _key = rsa;
            return true;
        }
    }

    public class SshKey
    {
        private AsymmetricCipherKeyPair _pair;

        /// <summary>Names the PEM cipher used when the key is written encrypted (default AES-128-CBC).</summary>
        public string UncommonOptions { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public bool GenerateRsaKey(int numBits, int exponent)
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(exponent), new SecureRandom(), numBits, 100));
            _pair = generator.GenerateKeyPair();
            return true;
        }

        /// <summary>
        /// OpenSSH's PEM private key ("RSA PRIVATE KEY"); encrypted with Password when bEncrypt.
        /// </summary>
        public string ToOpenSshPrivateKey(bool bEncrypt)
        {
            if (_pair == null)
                return null;

            var cipher = string.IsNullOrWhiteSpace(UncommonOptions) ? "AES-128-CBC" : UncommonOptions.Trim();
            var writer = new StringWriter();
            var pem = new PemWriter(writer);
            if (bEncrypt)
                pem.WriteObject(new MiscPemGenerator(_pair.Private, cipher, Password.ToCharArray(), new SecureRandom()));
            else
                pem.WriteObject(_pair.Private);
            pem.Writer.Flush();
            return writer.ToString();
        }
    }
}
