/*
 * Enumerates symmetric block ciphers from the .NET cryptography library by name.
 */
using System.Security;
using System.Security.Cryptography;

namespace FenteDex.Framework.Security
{
    public enum CryptProviderEnum
    {
        Rijndael,
        RC2,
        DES,
        TripleDES
    }
}
