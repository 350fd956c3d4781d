/*
 * Gives derived settings classes XML persistence in a single file named after the entry assembly.
 * IsFileExist, Load and Save each rebuild the same path. The folder is the CommonProgramFiles
 * environment directory when FromCommons is true, and the entry assembly's own directory
 * otherwise; the file name comes from ApplicationName. Save serializes the runtime object through
 * XmlHandler and overwrites the file. Load deserializes the file into a second instance of the
 * runtime type and copies public property values back onto this one.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using FenteDex.Framework.InfraStandard.Commons;

namespace FenteDex.Admin.FrameworkAdmin
{
    /// <summary>
    /// Base reponsavel pela Implementação do filehandler
    /// </summary>
    public abstract class BaseSettings
    {
        private const string APPLICATION_NAME = "";
        /// <summary>
        /// Nome do Arquivo(com extensão)
        /// </summary>
        private string ApplicationName
        {
            // Prefers the entry assembly's product attribute, so product X gives X.settings.
            // Without that attribute, an assembly name with three or more dot-separated parts
            // keeps only the first two: A.B.C becomes A.B.settings, while A.B stays A.B.settings.
            get
            {
                Assembly assembly = GetEntryAssembly();
                foreach (Object attribute in assembly.GetCustomAttributes(true))
                    if (attribute is AssemblyProductAttribute)
                        return ((AssemblyProductAttribute)attribute).Product + ".settings";
                string[] productNameSplited = assembly.GetName().Name.Split('.');
                string productName = productNameSplited.Length > 2 ? productNameSplited[0] + "." + productNameSplited[1] : assembly.GetName().Name;
                return productName + ".settings";
            }
        }

        /// <summary>
        /// Public and not marked XmlIgnore, so it is written to the file and is copied back by Load
        /// as well.
        /// </summary>
        public bool FromCommons { get; set; }

        protected BaseSettings(bool fromCommons = false)
        {
            FromCommons = fromCommons;
        }

        static Assembly GetEntryAssembly()
        {
            return Assembly.GetEntryAssembly();
        }

        public virtual bool IsFileExist()
        {
            Assembly assembly = GetEntryAssembly();
            string applicationFolderPath = FromCommons ? Environment.GetEnvironmentVariable("CommonProgramFiles") : Path.GetDirectoryName(assembly.Location);
            string xmlPath = Path.Combine(applicationFolderPath, "", ApplicationName);
            return File.Exists(xmlPath);
        }

        public virtual BaseSettings Load()
        {
            Assembly assembly = GetEntryAssembly();
            string applicationFolderPath = FromCommons ? Environment.GetEnvironmentVariable("CommonProgramFiles") : Path.GetDirectoryName(assembly.Location);
            string xmlPath = Path.Combine(applicationFolderPath, "", ApplicationName);

            // A missing file leaves the instance untouched, so values set before Load survive.
            if (!File.Exists(xmlPath)) return this;
                string xmlString = XElement.Load(xmlPath).ToString();
                object loadedSettings = XmlHandler.UnSerializer(xmlString, GetType());

                // Properties are read from the loaded object's type and then looked up by name on
                // this type. A property marked XmlIgnoreAttribute here keeps its current value
                // instead of the file's.
                foreach (var p in loadedSettings.GetType().GetProperties())
                {
                    var customAttributes = GetType().GetProperty(p.Name).GetCustomAttributes(false);
                    if (!customAttributes.Any(a => a is XmlIgnoreAttribute))
                        GetType().GetProperty(p.Name).SetValue(this, p.GetValue(loadedSettings, null), null);
                }
                return this;
            
        }

        public virtual BaseSettings Save()
        {
            Assembly assembly = GetEntryAssembly();
            string applicationFolderPath = FromCommons ? Environment.GetEnvironmentVariable("CommonProgramFiles") : Path.GetDirectoryName(assembly.Location);
            string xmlString = XmlHandler.DoSerializer(this, string.Empty);
            var fi = new FileInfo(Path.Combine(applicationFolderPath, "", ApplicationName));

            // The directory is created when absent, and any existing file is deleted first, so the
            // result is a fresh write of the current state.
            if (!fi.Directory.Exists) fi.Directory.Create();
            if (fi.Exists) fi.Delete();

            // The serialized text is parsed again and wrapped in a document with a UTF-8
            // declaration, then saved without indentation.
            var xd = new XDocument(new XDeclaration("1.0", "UTF-8", string.Empty));
            xd.Add(XElement.Parse(xmlString));
            xd.Save(Path.Combine((new[]
            {
                fi.FullName
            })), SaveOptions.DisableFormatting);
            return this;
        }
    }
}
