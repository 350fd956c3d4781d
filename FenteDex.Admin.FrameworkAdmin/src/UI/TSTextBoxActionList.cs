/*
 * Exposes selected TSTextBox properties in the designer's smart-tag panel. Each wrapper property
 * reads straight from the wrapped control, but writes through the property descriptor that
 * PropriedadePeloNome looks up by name. GetSortedActionItems lists the six wrappers by name so the
 * panel can bind to them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace FenteDex.Admin.FrameworkAdmin.UI
{
    internal class TSTextBoxActionList : DesignerActionList
    {
        private readonly TSTextBox _ctr;

        public TSTextBoxActionList(IComponent component) :
           base(component)
        {
            // The "as" cast yields null for any component that is not a TSTextBox, and every
            // wrapper property then throws on access.
            this._ctr = component as TSTextBox;
        }

        public TSTextBox.TSTextBoxFormatType Format
        {
            get { return _ctr.Format; }
            // Setting through the PropertyDescriptor rather than assigning _ctr.Format directly
            // routes the change through the designer's change notifications, so the edit is
            // recorded like one made in the property grid.
            set { PropriedadePeloNome("Format").SetValue(_ctr, value); }
        }
        public int MaxLength
        {
            get { return _ctr.MaxLength; }
            set { PropriedadePeloNome("MaxLength").SetValue(_ctr, value); }
        }
        public Label FocusLabel
        {
            get { return _ctr.FocusLabel; }
            set { PropriedadePeloNome("FocusLabel").SetValue(_ctr, value); }
        }
        public bool FocusLabelBold
        {
            get { return _ctr.FocusLabelBold; }
            set { PropriedadePeloNome("FocusLabelBold").SetValue(_ctr, value); }
        }
        public bool MandatoryFill
        {
            get { return _ctr.MandatoryFill; }
            set { PropriedadePeloNome("MandatoryFill").SetValue(_ctr, value); }
        }
        public bool Multiline
        {
            get { return _ctr.Multiline; }
            set { PropriedadePeloNome("Multiline").SetValue(_ctr, value); }
        }



        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Each item's first argument must exactly match a public property name on this class,
            // because the panel binds to it by name; the second is the caption shown.
            var Itens = new DesignerActionItemCollection
                   {

                    new DesignerActionPropertyItem("Format",
                        "Format"),
                    new DesignerActionPropertyItem("MaxLength",
                        "MaxLength"),
                    new DesignerActionPropertyItem("FocusLabel",
                        "FocusLabel"),
                    new DesignerActionPropertyItem("FocusLabelBold",
                        "FocusLabelBold"),
                    new DesignerActionPropertyItem("MandatoryFill",
                        "MandatoryFill"),
                    new DesignerActionPropertyItem("Multiline",
                        "Multiline")

                   };

            return Itens;

        }

        private PropertyDescriptor PropriedadePeloNome(string propName)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(_ctr)[propName];
            // The missing name is passed as the ArgumentException's parameter name, not as part of
            // its message.
            if (prop == null) throw new ArgumentException("Propriedade não encontrada!", propName);
            return prop;
        }




    }
}
