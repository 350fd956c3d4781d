/*
 * Lets the user pick records from any enumerable shown in a Janus grid, where column 0 holds an
 * integer key. The constructor binds the source and builds the columns. Shown applies the starting
 * filter text to column 2. OK or a double-click asks for confirmation, stores Result and closes
 * the form through the Cancel button.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace FenteDex.Admin.Framework.UI.SeachForm
{
    public partial class SeachForm : Form
    {
        public SeachForm(IEnumerable source, string filter = null, bool multiSelection = false)
        {
            this.InitializeComponent();
            gdPesquisa.DataSource = source;
            gdPesquisa.RetrieveStructure();
            _filter = filter;
            _multiSelection = multiSelection;

            // Each column's filter cell takes typed text.
            foreach (Janus.Windows.GridEX.GridEXColumn coluna in gdPesquisa.RootTable.Columns) coluna.FilterEditType = Janus.Windows.GridEX.FilterEditType.TextBox;

            //Campo Chave
            gdPesquisa.RootTable.Columns[0].Visible = false;

            if (multiSelection)
            {
                // Column 0 is shown again with row-selector checkboxes so that GetCheckedRows can
                // return the chosen rows.
                gdPesquisa.RootTable.Columns[0].Visible = true;
                gdPesquisa.RootTable.Columns[0].ShowRowSelector = true;
            }

            gdPesquisa.AutoSizeColumns();
            gdPesquisa.Refresh();
        }

        private readonly string _filter;

        /// <summary>
        /// Se está na modal de múltipla seleção.
        /// </summary>
        private readonly bool _multiSelection;

        /// <summary>
        /// O resultado da pesquisa.
        /// </summary>
        /// <value>
        /// Um inteiro, ou uma lista de inteiros caso seja seleciona de múltiplos registros.
        /// </value>
        public object Result { get; private set; }


        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }


        private void btnOk_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Confirma operação para o registro selecionado?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                DialogResult.Yes)
            {
                //Trata o resultado quando a pesquisa for multipla seleção. Caso contrário, pega o valor simples.
                Result = _multiSelection ? gdPesquisa.GetCheckedRows().Select(a => Convert.ToInt32(a.Cells[0].Value)).ToList() : gdPesquisa.GetValue(0);

                // The form closes through the Cancel button, so its DialogResult ends as Cancel
                // even after a confirmed choice. Callers should look at Result, which stays null
                // when nothing was confirmed.
                btnCancelar.PerformClick();
            }
        }

        private void gdPesquisa_DoubleClick(object sender, EventArgs e)
        {
            btnOk.PerformClick();
        }

        private void SeachForm_Shown(object sender, EventArgs e)
        {
            // Col is set to 2 before the condition is built, because CurrentColumn is read from
            // it.
            gdPesquisa.Row = -2;
            gdPesquisa.Col = 2;

            var condicao = new Janus.Windows.GridEX.GridEXFilterCondition(gdPesquisa.CurrentColumn, Janus.Windows.GridEX.ConditionOperator.Contains, _filter);

            gdPesquisa.RootTable.ApplyFilter(condicao);
            // ApplyFilter can move the position, so Row and Col are set again before SetValue
            // writes the filter text.
            gdPesquisa.Row = -2;
            gdPesquisa.Col = 2;
            gdPesquisa.SetValue(2, _filter);
        }
    }
}
