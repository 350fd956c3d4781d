using System.Linq;
using System.Windows.Forms;
using FenteDex.Admin.Bases.UC.Grid;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Tests;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

namespace FenteDex.Admin.Bases.Tests
{
    /// <summary>
    /// The generic grid screen (015 UC.Grid.Base) and the combo fillers over the admin database on the
    /// stand-in SQL Server (runs under xvfb).
    /// </summary>
    public class GridTests : IClassFixture<TechAdminDb>
    {
        /// <summary>A grid screen as the back office writes them: it sets its key column and query.</summary>
        class Grupos : Base
        {
            public Grupos()
            {
                // Column 0, C004_ID, is the column whose value GetColValueFromSelectedGridRow
                // returns in the test below.
                columnPKId = 0;
                query = "SELECT C004_ID, C004_Descricao FROM C004_GruposDeRelacionamento ORDER BY C004_ID";
            }

            /// <summary>
            /// These properties expose the base class's grid and pager so the test can read and
            /// move them.
            /// </summary>
            public Syncfusion.WinForms.DataGrid.SfDataGrid Grid => sfDataGrid1;
            public Syncfusion.WinForms.DataPager.SfDataPager Pager => sfDataPager1;
        }

        public GridTests()
        {
            // The fixture's database is shared by the tests in this class, so the groups are added
            // only once. Their ids run 1 to 30, and the asserts below rely on that.
            using (var db = new DBModel_TechAdmin())
                if (!db.C004_GruposDeRelacionamento.Any())
                {
                    for (int i = 1; i <= 30; i++)
                        db.C004_GruposDeRelacionamento.Add(new C004_GruposDeRelacionamento { C004_Descricao = $"Grupo {i:00}" });
                    db.SaveChanges();
                }
        }

        [Fact]
        public void The_query_of_a_screen_is_shown_in_pages_of_23_rows_with_the_key_of_the_selected_row()
        {
            using (var screen = new Grupos())
            {
                var grid = screen.Grid;
                // header, filter row, 23 records and the count summary row
                Assert.Equal(26, grid.RowCount);
                // The key column comes first and also carries the count summary.
                Assert.Equal("C004_ID", grid.Columns[0].MappingName);
                Assert.Equal("C004_ID", grid.TableSummaryRows.Single().SummaryColumns.Single().MappingName);
                Assert.Equal("1", Controles.GetColValueFromSelectedGridRow(grid));

                screen.Pager.MoveToNextPage();
                // The second page holds the remaining 7 of the 30 groups, plus the header, filter
                // and summary rows.
                Assert.Equal(1 + 1 + 7 + 1, grid.RowCount);
                // Moving pages selects the first row of the new page, group 24.
                Assert.Equal("24", Controles.GetColValueFromSelectedGridRow(grid));
            }
        }

        [Fact]
        public void The_group_combo_lists_the_groups_by_name_with_their_ids()
        {
            using (var cbo = new MultiColumnComboBox())
            using (var form = new Form())
            {
                form.Controls.Add(cbo);
                // The filter matches "Grupo 01" through "Grupo 09", so nine items, because no
                // group 00 exists.
                FillCombo.Entidade_Tipo(cbo, g => g.C004_Descricao.StartsWith("Grupo 0"));
                Assert.Equal(9, cbo.Items.Count);
                cbo.SelectedIndex = 2;
                Assert.Equal("Grupo 03", cbo.Text);
                // The selected item's ID column gives 3, so the items are in name order with
                // matching ids.
                Assert.Equal(3, Misc.ComboBox_GetValue<int>(cbo, "ID"));
            }
        }
    }
}
