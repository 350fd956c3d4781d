/*
 * Adds two design-time properties to every Windows Forms control: a Label linked to the control,
 * and a boolean flag whose description ties it to the IsPendingChanges flag of dialogs. Values
 * live in one Hashtable keyed by control instance. Each Get or Set goes through
 * EnsurePropertiesExists, so a control's entry appears the first time either property is touched.
 * The ShouldSerialize and Reset helpers report and restore the stored values.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;


namespace FenteDex.Admin.FrameworkAdmin.UI
{
    [ProvideProperty("TSLabelToControl", typeof(Control))]
    [ProvideProperty("TSNotUseIsPendingChangesFlag", typeof(Control))]
    public sealed class InfoLabelExtender : Component, IExtenderProvider
    {
        /// <summary>
        /// Maps each extended control to its Properties holder; nothing in this class removes
        /// entries.
        /// </summary>
        private readonly Hashtable _properties;
        private Container _components;

        /// <summary>
        /// Accepts any Control, including derived types, so both properties are offered on all
        /// controls.
        /// </summary>
        bool IExtenderProvider.CanExtend(object obj)
        {
            if (obj is Control)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The Hashtable indexer yields null for a missing key, so even a first read inserts a
        /// default holder with no label and the flag false.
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
        public InfoLabelExtender()
        {
            _properties = new Hashtable();
            InitializeComponent();
        }
        /// <summary>
        /// Registers with the given container so the container disposes this component; a null
        /// container throws at Add.
        /// </summary>
        public InfoLabelExtender(IContainer container)
            : this()
        {
            container.Add(this);
        }
        /// <summary>
        /// The inner container is disposed only on explicit disposal, not on a finalizer call.
        /// </summary>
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

        [Description("Seta controle label para o controle.")]
        [Category("FenteDex")]
        public Label GetTSLabelToControl(Control obj)
        {
            return EnsurePropertiesExists(obj).TSLabelToControl;
        }
        public void SetTSLabelToControl(Control obj, Label value)
        {
            EnsurePropertiesExists(obj).TSLabelToControl = value;
        }
        /// <summary>
        /// True only when a label has been assigned to the control.
        /// </summary>
        private bool ShouldSerializeSetTSLabelToControl(Control obj)
        {
            return GetTSLabelToControl(obj) != null;
        }
        private void ResetSetTSLabelToControl(Control obj)
        {
            SetTSLabelToControl(obj, null);
        }

        [Description("Define se o controle estará sensibilizando flag IsPendingChanges para diálogos herdados da base Dialogs.")]
        [Category("FenteDex")]
        public bool GetTSNotUseIsPendingChangesFlag(Control obj)
        {
            return EnsurePropertiesExists(obj).TSNotUseIsPendingChangesFlag;
        }
        public void SetTSNotUseIsPendingChangesFlag(Control obj, bool value)
        {
            EnsurePropertiesExists(obj).TSNotUseIsPendingChangesFlag = value;
        }
        private bool ShouldSerializeTSUseIsPendingChangesFlag(Control obj)
        {
            return GetTSNotUseIsPendingChangesFlag(obj);
        }
        private void ResetTSUseIsPendingChangesFlag(Control obj)
        {
            SetTSNotUseIsPendingChangesFlag(obj, true);
        }

        private class Properties
        {
            public Label TSLabelToControl;
            public bool TSNotUseIsPendingChangesFlag;

            public Properties()
            {
                TSLabelToControl = null;
                TSNotUseIsPendingChangesFlag = false;
            }
        }
    }
}
