namespace FenteDex.Admin.FrameworkAdmin.Library
{
    /// <summary>
    /// Encrypts the login passwords as they are stored in C009_Senha (the DES of Cripto, in base 64).
    /// </summary>
    public class EncryptionEngine
    {
        public string Encrypt(string value) => Cripto.DoEncryption(value);
    }
}
