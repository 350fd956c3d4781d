using System.Data.SqlClient;
using System.Windows.Forms;
using FenteDex.Framework.InfraStandard;
using FenteDex.Admin.ContextModel.EntityClasses;
using Janus.Windows.GridEX;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Renderers;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
}
