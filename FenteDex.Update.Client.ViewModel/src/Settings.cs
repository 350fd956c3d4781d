/*
 * Holds the update client's connection settings, which the base class serializes as XML elements.
 * Load reads the stored values and imports them from a separate XML file when no server name was
 * stored. It then fills in a default service address. Save stores the password encrypted,
 * whichever form it was in.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Security;

namespace FenteDex.Update.Client.ViewModel
{
    [Serializable()]
    public class Settings : BaseSettings
    {
        public Settings() : base(false)
        {
        }

        [Required(ErrorMessage = "O campo Servidor é obrigatório")]
        [XmlElement()]
        public string ServerName { get; set; }

        [Required(ErrorMessage = "O campo Usuário é obrigatório")]
        [XmlElement()]
        public string UserId { get; set; }

        [Required(ErrorMessage = "O campo Senha é obrigatório")]
        [XmlElement()]
        public string Pwd { get; set; }

        /// <summary>
        /// Reads always give the fixed catalog name and the setter keeps nothing, so values loaded
        /// from either file do not change it.
        /// </summary>
        [XmlElement()]
        public string InitialCatalog
        {
            get { return "TSUS_db"; }
            set { value = ""; }
        }

        /// <summary>
        /// Holds catalog names separated by semicolons, and BaseController builds one connection
        /// string from each.
        /// </summary>
        [Required(ErrorMessage = "O campo Banco de Dados (BELTADEX) é óbrigatório")]
        [XmlElement()]
        public string InitialCatalog_TS { get; set; }

        [XmlElement()]
        public string ServerUri { get; set; }

        public override BaseSettings Load()
        {
            base.Load();

            // Verifica se possui configurações antigas
            if (string.IsNullOrEmpty(this.ServerName))
                LoadOldSettings();

            // The vendor's address is the default when the file holds none.
            if (string.IsNullOrEmpty(ServerUri))
                ServerUri = "http://updates.example/tsusrest5/Service.svc/";
            return this;
        }

        /// <summary>
        /// Decrypting and then encrypting leaves Pwd encrypted in both cases. Plain text makes
        /// decryption throw and is used as is, while an encrypted value is decrypted first.
        /// Repeated saves therefore never encrypt it twice.
        /// </summary>
        public override BaseSettings Save()
        {
            string plainPwd = string.Empty;

            try
            {
                plainPwd = Cripto.DoDecryption(this.Pwd);
            }
            catch
            {
                plainPwd = this.Pwd;
            }

            this.Pwd = Cripto.DoEncryption(plainPwd);

            base.Save();

            return this;
        }

        /// <summary>
        /// Reads a separate XML settings file under the common program files folder. A child
        /// element named after this machine, when present, replaces the Settings root as the
        /// source. Without a ServerName element nothing is copied, and only the elements present
        /// overwrite properties.
        /// </summary>
        private void LoadOldSettings()
        {
            var fileInfo = new FileInfo(
                   Path.Combine(
                       Path.Combine(Environment.GetEnvironmentVariable("CommonProgramFiles"), "FenteDex\\"),
                       "FenteDex.UpdateService.settings"));

            if (!fileInfo.Exists)
                return;

            var document = XDocument.Load(fileInfo.FullName);

            if (!document.Elements().Any())
                return;

            var rootElement = document.Element("Settings");
            if (rootElement == null)
                return;

            if (rootElement.Element(Environment.MachineName) != null)
                rootElement = rootElement.Element(Environment.MachineName);

            if (rootElement?.Element("ServerName") == null)
                return;

            var element = rootElement.Element("ServerName");
            if (element != null)
                this.ServerName = element.Value;

            element = rootElement.Element("UserId");
            if (element != null)
                this.UserId = element.Value;

            element = rootElement.Element("Pwd");
            if (element != null)
                this.Pwd = element.Value;

            element = rootElement.Element("InitialCatalog");
            if (element != null)
                this.InitialCatalog = element.Value;

            element = rootElement.Element("InitialCatalog_TS");
            if (element != null)
                this.InitialCatalog_TS = element.Value;

            // Saving at once stores the imported values with the password encrypted.
            this.Save();
        }
    }
}
