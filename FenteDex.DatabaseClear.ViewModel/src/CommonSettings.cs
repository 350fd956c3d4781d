/*
 * Connection settings (server, user, password, database) for the wizard, loaded from and saved to
 * the application's Properties.Settings, with the password stored encrypted through Cripto.
 * Through IDataErrorInfo, a bound view asks the indexer for each property's error text, while
 * IsValid checks the same rules for one wizard page. The constructor reloads the stored settings
 * and then copies them into the properties.
 */
using System;
using System.ComponentModel;
using FenteDex.DatabaseClear.ViewModel.Properties;
using System.Reflection;

using FenteDex.Framework.Infra.Security;

namespace FenteDex.DatabaseClear.ViewModel
{
    public class CommonSettings : IDataErrorInfo
    {
        
        private string _Cred_ServerName;
        public string Servidor
        {
            get { return this._Cred_ServerName; }
            set { _Cred_ServerName = value; }
        }

        private string _Cred_User;
        public string Usuario
        {
            get { return this._Cred_User; }
            set { _Cred_User = value; }
        }

        private string _Cred_Password;
        public string Senha
        {
            get { return this._Cred_Password; }
            set { this._Cred_Password = value; }
        }

        private string _Cred_Database;
        public string BancoDados
        {
            get { return this._Cred_Database; }
            set { this._Cred_Database = value; }
        }

        /// <summary>
        /// Reload discards unsaved in-memory setting changes before InitializeFile reads them.
        /// </summary>
        public CommonSettings()
        {
            Properties.Settings.Default.Reload();

            this.InitializeFile();
        }

        /// <summary>
        /// Returns false as soon as any public property yields an error for the given page.
        /// Reflection also visits Error and the indexer, which match no case and count as valid.
        /// Only EnumPosition.Origem has rules, so every other page is always valid.
        /// </summary>
        public bool IsValid(int Position)
        {
            //validade all properties of the class : 
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                string vError = GetValidationError(p.Name, Position);
                if (vError != null)
                    return false;
            }

            //return true is it is valid, false if it is not valid :
            return true;
        }

        // Get validation error :
        //Valitade values entered in form
        private string GetValidationError(string propertyName, int Position)
        {
            string error = null;
            switch (Position)
            {
                // On Origem each of the four connection fields must be non-empty; null and "" both
                // fail, but a string of spaces passes.
                case (int)EnumPosition.Origem:
                    switch (propertyName)
                    {
                        case "Servidor":
                            if (string.IsNullOrEmpty(this.Servidor))
                                error = "-> Nome do servidor (IP ou HostName).";
                            break;
                        case "Usuario":
                            if (string.IsNullOrEmpty(this.Usuario))
                                error = "-> Usuário (Acesso ao Banco de Dados).";
                            break;
                        case "Senha":
                            if (string.IsNullOrEmpty(this.Senha))
                                error = "-> Senha (Acesso ao Banco de Dados).";
                            break;
                        case "BancoDados":
                            if (string.IsNullOrEmpty(this.BancoDados))
                                error = "-> Nome do banco (Nome da base).";
                            break;
                    }
                    break;
                case (int)EnumPosition.Listagem:
                    break;
                case (int)EnumPosition.Resume:
                    break;
                case (int)EnumPosition.Execution:
                    break;
            }
            return error;
        }

        //Get all Error validatoin properties : 
        private string GetValidationError(string propertyName)
        {
            // Same checks as the Origem case but independent of page, so bound fields show their
            // errors on every page.
            string error = null;
            switch (propertyName)
            {
                case "Servidor":
                    if (string.IsNullOrEmpty(this.Servidor))
                        error = "-> Nome do servidor (IP ou HostName).";
                    break;
                case "Usuario":
                    if (string.IsNullOrEmpty(this.Usuario))
                        error = "-> Usuário (Acesso ao Banco de Dados).";
                    break;
                case "Senha":
                    if (string.IsNullOrEmpty(this.Senha))
                        error = "-> Senha (Acesso ao Banco de Dados).";
                    break;
                case "BancoDados":
                    if (string.IsNullOrEmpty(this.BancoDados))
                        error = "-> Nome do banco (Nome da base).";
                    break;
            }

            return error;
        }

        //Error proerty
        public string Error { get { return null; } }

        //See error when changing values in properties various properties
        public string this[string columnName] { get { return GetValidationError(columnName); } }

        //Gravar e Ler Configurações
        public void InitializeFile()
        {
            string strSenha = String.Empty;

            // A stored value that fails to decrypt is used as it is, so a password saved in plain
            // text still loads.
            try
            {
                strSenha = Cripto.DoDecryption(Properties.Settings.Default.Senha);
            }
            catch
            {
                strSenha = Properties.Settings.Default.Senha;
            }

            this.Servidor = Properties.Settings.Default.LocalBanco;
            this.Usuario = Properties.Settings.Default.Usuario;
            this.Senha = strSenha;
            this.BancoDados = Properties.Settings.Default.BancoDados;
        }

        /// <summary>
        /// Writes the four fields back to the settings and returns false if anything throws,
        /// including Save.
        /// </summary>
        public bool SaveFile()
        {
            try
            {
                string strSenha = String.Empty;
                // Senha may hold plain text or already encrypted text; decrypting first when
                // possible means the stored value is encrypted once, not twice.
                try
                {
                    strSenha = Cripto.DoDecryption(this.Senha);
                }
                catch
                {
                    strSenha = this.Senha;
                }

                Properties.Settings.Default.LocalBanco = this.Servidor;
                Properties.Settings.Default.Usuario = this.Usuario;
                Properties.Settings.Default.Senha = Cripto.DoEncryption(strSenha);
                Properties.Settings.Default.BancoDados = this.BancoDados;

                // Reload after Save makes Properties.Settings.Default reflect what was just
                // written.
                Properties.Settings.Default.Save();
                Properties.Settings.Default.Reload();

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
