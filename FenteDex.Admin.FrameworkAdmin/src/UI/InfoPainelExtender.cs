/*
 * Adds a title and a description string to every Windows Forms control, meant by their design-time
 * descriptions for display in an information panel. Values are stored per control instance in a
 * Hashtable. EnsurePropertiesExists creates a control's entry on first access, with both strings
 * starting empty. The ShouldSerialize and Reset helpers treat the empty string as the default
 * value.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace FenteDex.Admin.FrameworkAdmin.UI
{
    [ProvideProperty("InfoPainelTitle", typeof(Control))]
    [ProvideProperty("InfoPainelDescription", typeof(Control))]
    public sealed class InfoPainelExtender : Component, IExtenderProvider
    {
        /// <summary>
        /// Keyed by control instance; reading a property of an unseen control adds an entry, and
        /// this class never removes entries.
        /// </summary>
        private readonly Hashtable _properties;
        private Container _components;

        bool IExtenderProvider.CanExtend(object obj)
        {
            if (obj is Control)
                return true;
            else
                return false;
        }

        /// <summary>
        /// A missing key yields null from the indexer, which triggers creation of a holder with
        /// both strings empty.
        /// </summary>
        private Properties EnsurePropertiesExists(object key)
        {
            Properties value = (Properties)_properties[key];
            if (value == null)
            {
                value = new Properties();
                _properties[key] = value;
            }
            return value;
        }
        public InfoPainelExtender()
        {
            _properties = new Hashtable();
            InitializeComponent();
        }
        /// <summary>
        /// Joining the container ties this component's disposal to it.
        /// </summary>
        public InfoPainelExtender(IContainer container)
            : this()
        {
            container.Add(this);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_components != null)
                    _components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            _components = new Container();
        }

        /// <summary>
        /// Holds one control's values; both fields start as empty strings rather than null.
        /// </summary>
        private class Properties
        {
            public string InfoPainelDescription;
            public string InfoPainelTitle;

            public Properties()
            {
                InfoPainelTitle = string.Empty;
                InfoPainelDescription = string.Empty;
            }
        }

        [Description("Título a ser exibido no InformationPainel.")]
        [Category("FenteDex - InformationPainel")]
        public string GetInfoPainelTitle(Control obj)
        {
            return EnsurePropertiesExists(obj).InfoPainelTitle;
        }
        public void SetInfoPainelTitle(Control obj, string value)
        {
            EnsurePropertiesExists(obj).InfoPainelTitle = value;
        }
        private bool ShouldSerializeInfoPainelTitle(Control obj)
        {
            // Compares against string.Empty, so a title set to null counts as non-default and is
            // reported for serialization.
            return GetInfoPainelTitle(obj) != string.Empty;
        }
        private void ResetInfoPainelTitle(Control obj)
        {
            SetInfoPainelTitle(obj, string.Empty);
        }

        [Description("Mensagem a ser exibida no InformationPainel.")]
        [Category("FenteDex - InformationPainel")]
        public string GetInfoPainelDescription(Control obj)
        {
            return EnsurePropertiesExists(obj).InfoPainelDescription;
        }
        public void SetInfoPainelDescription(Control obj, string value)
        {
            EnsurePropertiesExists(obj).InfoPainelDescription = value;
        }
        private bool ShouldSerializeInfoPainelDescription(Control obj)
        {
            // As with the title, only an exact empty string is treated as the default; null is
            // not.
            return GetInfoPainelDescription(obj) != string.Empty;
        }
        private void ResetInfoPainelDescription(Control obj)
        {
            SetInfoPainelDescription(obj, string.Empty);
        }
    }
}
