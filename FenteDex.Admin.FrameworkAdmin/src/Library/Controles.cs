/*
 * Helpers for WinForms screens: toggling a label's highlight, reading one column of the selected
 * row in a Syncfusion SfDataGrid, and recursively resetting input controls. The methods share no
 * state and act only on the control passed in.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using System.Data.SqlClient;
using Syncfusion.WinForms.DataGrid;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
    public static class Controles
    {
        /// <summary>
        /// Works as a toggle keyed on ForeColor. A label in ControlText turns blue with the
        /// requested style, and any other colour is reset to ControlText with a regular font. With
        /// both flags false, only the colour changes.
        /// </summary>
        private static void _DestacarLabels(Label label, bool underline, bool bold)
        {
            if (label.ForeColor == System.Drawing.SystemColors.ControlText)
            {
                label.ForeColor = System.Drawing.Color.Blue;
                if (bold & underline)
                    label.Font = new System.Drawing.Font(label.Font.FontFamily, label.Font.Size, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
                else if (bold)
                    label.Font = new System.Drawing.Font(label.Font.FontFamily, label.Font.Size, System.Drawing.FontStyle.Bold);
                else if (underline)
                    label.Font = new System.Drawing.Font(label.Font.FontFamily, label.Font.Size, System.Drawing.FontStyle.Underline);
            }
            else
            {
                label.ForeColor = System.Drawing.SystemColors.ControlText;
                label.Font = new System.Drawing.Font(label.Font.FontFamily, label.Font.Size, System.Drawing.FontStyle.Regular);
            }
        }

        /// <summary>
        /// The one-argument form underlines without bold.
        /// </summary>
        public static void DestacarLabels(Label  label) => _DestacarLabels(label, true, false); 
       public static void DestacarLabels(Label  label, bool underline, bool bold) => _DestacarLabels(label, underline, bold);




        /// <summary>
        /// Returns the selected row's value in column columnPKId (the first column by default) as
        /// text, or an empty string when no row is selected; the index must exist in grid.Columns.
        /// </summary>
        public static string GetColValueFromSelectedGridRow(SfDataGrid grid, int columnPKId=0)
        {
            string Id = "";

            if (grid.SelectedItem != null)
            {
                var propertyAccess = grid.View.GetPropertyAccessProvider();
                var value = grid.SelectedItem;
                var MappingName = grid.Columns[columnPKId].MappingName;
                var data = propertyAccess.GetValue(value, MappingName);
                Id = data.ToString();
            }
            return Id;
        }




        public static void LimparControles(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                // Children are cleared first, so nested panels are emptied at any depth; the
                // container itself then goes through the type checks below.
                if (c.Controls.Count > 0)
                {
                    LimparControles(c.Controls);
                }
                if (c is FrameworkAdmin.UI.TSTextBox || c is System.Windows.Forms.TextBox)
                {
                    c.Text = "";
                }
                else if (c is MultiColumnComboBox comboBoxMultiColumn)
                {
                    // This branch also blanks the text, which the plain ComboBox branch does not;
                    // control types not listed here, such as check boxes, stay unchanged.
                    comboBoxMultiColumn.SelectedIndex = -1;
                    comboBoxMultiColumn.SelectedItem = null;
                    comboBoxMultiColumn.Text = "";
                }
                else if (c is ComboBox comboBox)
                {
                    comboBox.SelectedIndex = -1;
                    comboBox.SelectedItem = null;
                }
                else if (c is RadioButton radioButton)
                {
                    radioButton.Checked = false;
                }
            }
        }
    }
}
