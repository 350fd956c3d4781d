// Copy of 037's SettingsManager.cs. 037's file cannot serve its callers: it is internal and in
// 037's namespace, while 028's settings name FenteDex.Framework.Infra.SettingsManager.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;

namespace FenteDex.Framework.Infra
{
    /// <summary>
    /// A SettingsProvider that keeps every setting as element text in one XML file. Roaming
    /// settings sit directly under the Settings root, and all others sit under a child element
    /// named after the machine, so one file can hold values for several machines.
    /// </summary>
    public class SettingsManager : SettingsProvider
    {
        #region CONSTANTS

        /// <summary>
        /// Name of the document element. SetValue selects it by this name to append new nodes,
        /// while the lookup paths in GetValue and SetValue spell it out as "Settings/".
        /// </summary>
        private const string SETTINGSROOT = "Settings";
        #endregion

        #region PRIVATE_ATTRIBUTES
        /// <summary>
        /// Built once by SettingsXML and kept for the instance's lifetime. Reads and writes go to
        /// this in-memory copy and reach disk only when SetPropertyValues saves.
        /// </summary>
        private XmlDocument _settingsXML;

        #endregion

        #region PUBLIC_PROPERTIES
        public override string ApplicationName
        {
            get
            {
                // The entry assembly's AssemblyProduct wins; the name is derived from the assembly
                // name only when that attribute is absent.
                foreach (object attribute in Assembly.GetEntryAssembly().GetCustomAttributes(true))
                    if (attribute.GetType() == typeof(AssemblyProductAttribute))
                        return ((AssemblyProductAttribute)attribute).Product;

                string result = string.Empty;

                string[] myAssemblyName = Assembly.GetEntryAssembly().GetName().Name.Split('.');

                // Names with three or more dotted parts keep the first two ("A.B.C" gives "A.B");
                // names with one or two parts are used whole. This name also forms the file name,
                // so changing it changes which file is read.
                if (myAssemblyName.Length > 2)
                    result = string.Format("{0}.{1}", myAssemblyName[0], myAssemblyName[1]);
                else
                    result = Assembly.GetEntryAssembly().GetName().Name;

                return result;
            }
            set { }
        }

        public override string Name
        {
            get { return this.GetType().FullName; }
        }

        private XmlDocument SettingsXML
        {
            get
            {
                if (_settingsXML == null)
                {
                    _settingsXML = new XmlDocument();

                    if (File.Exists(Path.Combine(GetAppSettingsPath(), GetAppSettingsFilename())))
                    {
                        _settingsXML.Load(Path.Combine(GetAppSettingsPath(), GetAppSettingsFilename()));
                        return _settingsXML;
                    }

                    // With no file yet, an empty document holding just the declaration and an
                    // empty Settings root is built, so the lookups and root appends below have a
                    // node to work on.
                    XmlDeclaration docDeclaration = _settingsXML.CreateXmlDeclaration("1.0", "utf-8", string.Empty);
                    _settingsXML.AppendChild(docDeclaration);

                    XmlNode nodeRoot = null;
                    nodeRoot = _settingsXML.CreateNode(XmlNodeType.Element, SETTINGSROOT, "");
                    _settingsXML.AppendChild(nodeRoot);
                }
                return _settingsXML;
            }
        }
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsManager"/> class.
        /// </summary>
        public SettingsManager()
        { }

        #endregion

        #region PUBLIC_METHODS


        public override void Initialize(string name, NameValueCollection col)

        {
            // The name passed in is not used; the provider always initializes as "ViewModel".
            base.Initialize("ViewModel", col);
        }

        public virtual string GetAppSettingsPath()
        {
            // The trailing backslash makes DirectoryName the FenteDex folder under
            // CommonProgramFiles, which is created if it does not exist.
            FileInfo dir = new FileInfo(Path.Combine(Environment.GetEnvironmentVariable("CommonProgramFiles"), "FenteDex\\"));
            if (!dir.Directory.Exists)
            {
                dir.Directory.Create();
            }
            return dir.DirectoryName;
        }

        public virtual string GetAppSettingsFilename()
        {
            return ApplicationName + ".settings";

        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propvals)
        {
            // All values are written into the cached document first, then the whole document is
            // saved in one call.
            foreach (SettingsPropertyValue setting in propvals)
                SetValue(setting);

            try
            {
                // When the save fails, the new values survive only in memory until a later save
                // succeeds.
                SettingsXML.Save(Path.Combine(GetAppSettingsPath(), GetAppSettingsFilename()));
            }
            catch
            {
                /*Ignore if cant save , device been ejected*/
            }
        }


        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection props)
        {
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();

            foreach (SettingsProperty setting in props)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(setting);
                // Values just read start clean, and SerializedValue holds the raw text for
                // SettingsPropertyValue to deserialize.
                value.IsDirty = false;
                value.SerializedValue = GetValue(setting);
                values.Add(value);
            }
            return values;
        }

        #endregion

        #region PRIVATE_METHODS
        private string GetValue(SettingsProperty setting)
        {
            string ret = string.Empty;

            // A value stored under another machine's element is not found here.
            if (IsRoaming(setting))
            {
                if (SettingsXML.SelectSingleNode("Settings/" + setting.Name) != null)
                    ret = SettingsXML.SelectSingleNode("Settings/" + setting.Name).InnerText;
            }
            else
            {
                if (SettingsXML.SelectSingleNode("Settings/" + System.Environment.MachineName + "/" + setting.Name) != null)
                    ret = SettingsXML.SelectSingleNode("Settings/" + System.Environment.MachineName + "/" + setting.Name).InnerText;
            }

            // An element holding empty text reads the same as a missing one, so a setting saved as
            // an empty string comes back as its DefaultValue, or as an empty string when there is
            // no default.
            if (string.IsNullOrEmpty(ret)) // If Empty , use default value
                if (setting.DefaultValue != null)
                    ret = setting.DefaultValue.ToString();

            return ret;
        }

        private void SetValue(SettingsPropertyValue propVal)
        {
            XmlElement MachineNode = null;
            XmlElement SettingNode = null;

            try
            {
                if (IsRoaming(propVal.Property))
                    SettingNode = (XmlElement)SettingsXML.SelectSingleNode("Settings/" + propVal.Name);
                else
                    SettingNode = (XmlElement)SettingsXML.SelectSingleNode("Settings/" + System.Environment.MachineName + "/" + propVal.Name);
            }
            catch
            {
                // A lookup that throws counts as not found and falls through to creating the
                // element.
                SettingNode = null;
            }

            if (SettingNode != null)
            {
                // An existing element is overwritten in place; Convert.ToString turns a null
                // SerializedValue into an empty string.
                SettingNode.InnerText = Convert.ToString(propVal.SerializedValue);
            }
            else
            {
                if (IsRoaming(propVal.Property))
                {
                    SettingNode = SettingsXML.CreateElement(propVal.Name);
                    SettingNode.InnerText = Convert.ToString(propVal.SerializedValue);

                    SettingsXML.SelectSingleNode(SETTINGSROOT).AppendChild(SettingNode);
                }
                else
                {
                    try
                    {
                        MachineNode = (XmlElement)SettingsXML.SelectSingleNode("Settings/" + System.Environment.MachineName);
                    }
                    catch
                    {
                        // When the machine lookup throws, the machine element is created and
                        // appended here instead.
                        MachineNode = SettingsXML.CreateElement(System.Environment.MachineName);
                        SettingsXML.SelectSingleNode(SETTINGSROOT).AppendChild(MachineNode);
                    }

                    // Covers a machine element that does not exist yet, so the first non-roaming
                    // write creates it and later writes reuse it.
                    if (MachineNode == null)
                    {
                        MachineNode = SettingsXML.CreateElement(System.Environment.MachineName);
                        SettingsXML.SelectSingleNode(SETTINGSROOT).AppendChild(MachineNode);
                    }

                    SettingNode = SettingsXML.CreateElement(propVal.Name);
                    SettingNode.InnerText = Convert.ToString(propVal.SerializedValue);
                    MachineNode.AppendChild(SettingNode);
                }
            }
        }

        /// <summary>
        /// Any SettingsManageabilityAttribute on the property counts as roaming, whatever value it
        /// carries; without one, the setting is stored per machine.
        /// </summary>
        private bool IsRoaming(SettingsProperty prop)
        {
            //Determine if the setting is marked as Roaming
            foreach (DictionaryEntry d in prop.Attributes)
            {
                Attribute a = (Attribute)d.Value;
                if (a is SettingsManageabilityAttribute)
                    return true;
            }
            return false;
        }
        #endregion
    }
}
