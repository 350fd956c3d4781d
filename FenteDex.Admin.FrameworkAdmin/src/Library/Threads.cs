using System.Data.SqlClient;
using System.Windows.Forms;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
}
