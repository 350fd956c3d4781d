/*
 * Provides the design-time smart-tag panel for TSTextBox. The ControlDesigner subclass builds a
 * single action list around the designed component on first request and reuses it afterwards. That
 * list exposes six TSTextBox properties. Each property reads straight from the control but writes
 * through the property descriptor found by name, so the change goes through the designer's
 * property system rather than a direct assignment. GetSortedActionItems names the same six
 * properties.
 */
using System;
using System.Dynamic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace FenteDex.Admin.Framework.UI
{
    class TSTextBoxActionList : DesignerActionList
    {
#region Construtor

        readonly TSTextBox _ctr;

        public TSTextBoxActionList(IComponent component)
            : base(component)
        {
            // If the component is not a TSTextBox, _ctr is null and every getter throws.
            this._ctr = component as TSTextBox;
        }

#endregion

#region Propriedades

        public TSTextBox.TSTextBoxFormatType Format
        {
            get { return _ctr.Format; }
            // The write goes through the PropertyDescriptor, the same path the Properties window
            // uses, rather than a direct assignment on _ctr.
            set { PropriedadePeloNome("Format").SetValue(_ctr, value); }
        }

        public int MaxLength
        {
            get { return _ctr.MaxLength; }
            set { PropriedadePeloNome("MaxLength").SetValue(_ctr, value); }
        }

        public Label  FocusLabel
        {
            get { return _ctr.FocusLabel; }
            set { PropriedadePeloNome("FocusLabel").SetValue(_ctr, value); }
        }

        public Boolean FocusLabelBold
        {
            get { return _ctr.FocusLabelBold; }
            set { PropriedadePeloNome("FocusLabelBold").SetValue(_ctr, value); }
        }

        public Boolean MandatoryFill
        {
            get { return _ctr.MandatoryFill; }
            set { PropriedadePeloNome("MandatoryFill").SetValue(_ctr, value); }
        }

        public Boolean Multiline
        {
            get { return _ctr.Multiline; }
            set { PropriedadePeloNome("Multiline").SetValue(_ctr, value); }
             
        }

        #endregion

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // The first argument of each item must match a property name on this class, because
            // the designer binds to it; the second is the label shown.
            var items = new DesignerActionItemCollection
            {
               new DesignerActionPropertyItem("Format", "Format"),
               new DesignerActionPropertyItem("MaxLength", "MaxLength"),
               new DesignerActionPropertyItem("FocusLabel", "FocusLabel"),               
               new DesignerActionPropertyItem("FocusLabelBold", "FocusLabelBold"),
               new DesignerActionPropertyItem("MandatoryFill", "MandatoryFill"),
               new DesignerActionPropertyItem("Multiline", "Multiline")
            };

            return items;
        }

        private PropertyDescriptor PropriedadePeloNome(string propName)
        {
            // The indexer returns null for an unknown name; the check turns that into an
            // ArgumentException carrying propName.
            PropertyDescriptor prop = TypeDescriptor.GetProperties(_ctr)[propName]; 
            if (prop == null)
            {
                throw new ArgumentException("Propriedade não encontrada!", propName);
            }
             return prop;
        }
    }
   

    class TSTextBoxActionListCollection : ControlDesigner
    {
        DesignerActionListCollection actionLists;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once and cached, so repeated ActionLists reads return the same list
                // object.
                return actionLists ?? (actionLists = new DesignerActionListCollection {new TSTextBoxActionList(Component)});
            }
        }
    }
}
