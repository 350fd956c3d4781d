using System.Data.SqlClient;
using System.Windows.Forms;
using FenteDex.Framework.InfraStandard;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
}
