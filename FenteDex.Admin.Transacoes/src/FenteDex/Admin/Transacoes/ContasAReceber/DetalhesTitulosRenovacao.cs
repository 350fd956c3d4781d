/*
 * Shows the given titles in a read-only Janus grid inside a tool window, binding the list directly
 * as the grid's data source and resizing columns to fit content as each row loads.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using FenteDex.Admin.ContextModel.TechAdmin;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    public partial class DetalhesTitulosRenovacao : Form
    {
        public DetalhesTitulosRenovacao(IList<T003_Titulos> titulos)
        {
            this.InitializeComponent();

            this.gridEX1.DataSource = titulos;
        }

        private void gridEX1_LoadingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
        {
            this.gridEX1.AutoSizeColumns();
        }
    }
}
