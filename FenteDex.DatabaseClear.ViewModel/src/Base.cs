using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

namespace FenteDex.DatabaseClear.ViewModel
{
    /// <summary>
    /// State shared by the wizard steps: the connection being edited, the running flag and the two
    /// status lines.
    /// </summary>
    public class Base : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool bEmExecucao { get; set; }

        public string Info_Linha1 { get; set; }

        public string Info_Linha2 { get; set; }

        public CommonSettings FileCommon { get; set; } = new CommonSettings();

        /// <summary>
        /// The SQL Server connection of the database to clear, from the first page's fields. MARS is
        /// on because Functions.ExecuteCommand leaves its readers open on the shared connection.
        /// </summary>
        public string ConnectionStr
        {
            get
            {
                return new SqlConnectionStringBuilder
                {
                    DataSource = FileCommon.Servidor,
                    InitialCatalog = FileCommon.BancoDados,
                    UserID = FileCommon.Usuario,
                    Password = FileCommon.Senha,
                    MultipleActiveResultSets = true,
                }.ConnectionString;
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
