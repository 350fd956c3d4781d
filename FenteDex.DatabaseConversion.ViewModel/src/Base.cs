/*
 * Holds the wizard state that every step shares and turns the saved settings into database
 * connections. The constructor copies Settings.Default into a new CommonSettings, which the steps
 * then edit. dbCnn builds the source connection from that object's database type and credentials
 * on first read and keeps it in the static _dbCnn, so all instances share one connection until
 * something sets it to null. Initialize writes the destination credentials into the DBEntities
 * connection string of the executable's config file, which the entity context reads when it is
 * created. model_Db maps the chosen source program to its query model.
 */
using System.ComponentModel;
using System.Configuration;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using FenteDex.DatabaseConversion.Model;
using FenteDex.DatabaseConversion.View.Properties;
using FirebirdSql.Data.FirebirdClient;
using Npgsql;
using static FenteDex.DatabaseConversion.Library.Resources;

namespace FenteDex.DatabaseConversion.ViewModel
{
    /// <summary>
    /// State shared by the wizard steps: the settings being edited, the source connection, the
    /// source queries of the chosen program and the two status lines.
    /// </summary>
    public class Base : INotifyPropertyChanged
    {
        /// <summary>
        /// The source connection, built from FileCommon on first use; set to null to build it
        /// again from changed settings.
        /// </summary>
        public static DbConnection _dbCnn;

        public Base()
        {
            // Each instance starts from the last saved values; the Origem_* fields are not filled
            // here but later, when the credentials step is saved.
            var s = Settings.Default;
            FileCommon = new CommonSettings
            {
                Sistema_Origem = s.Sistema_Origem,
                Tipo_BancoDados = s.Tipo_BancoDados,
                Destino_Servidor = s.Credenciais_Destino_LocalBanco,
                Destino_Usuario = s.Credenciais_Destino_Usuario,
                Destino_Senha = s.Credenciais_Destino_Senha,
                Destino_BancoDados = s.Credenciais_Destino_BancoDados,
                Oracle_TnsName = s.Credenciais_Oracle_TnsNames,
                Oracle_Usuario = s.Credenciais_Oracle_Usuario,
                Oracle_Senha = s.Credenciais_Oracle_Senha,
                Firebird_Servidor = s.Credenciais_Firebird_Servidor,
                Firebird_Usuario = s.Credenciais_Firebird_Usuario,
                Firebird_Senha = s.Credenciais_Firebird_Senha,
                Firebird_BancoDados = s.Credenciais_Firebird_BancoDados,
                Postgres_Servidor = s.Credenciais_Postgres_Servidor,
                Postgres_Usuario = s.Credenciais_Postgres_Usuario,
                Postgres_Senha = s.Credenciais_Postgres_Senha,
                Postgres_Porta = s.Credenciais_Postgres_Porta,
                Postgres_BancoDados = s.Credenciais_Postgres_BancoDados,
                Sqlserver_Servidor = s.Credenciais_Sqlserver_Servidor,
                Sqlserver_Usuario = s.Credenciais_Sqlserver_Usuario,
                Sqlserver_Senha = s.Credenciais_Sqlserver_Senha,
                Sqlserver_BancoDados = s.Credenciais_Sqlserver_BancoDados,
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool bEmExecucao { get; set; }

        public string Info_Linha1 { get; set; }

        public string Info_Linha2 { get; set; }

        public CommonSettings FileCommon { get; set; }

        public DbConnection dbCnn
        {
            // The connection is built here, not opened; callers such as CanConnect_Origem call
            // Open. Once built it is reused even if FileCommon changes, until the setter clears
            // it.
            get { return _dbCnn ?? (_dbCnn = NewConnection()); }
            set { _dbCnn = value; }
        }

        /// <summary>
        /// The source queries of the program chosen in Sistema_Origem (null for a program without
        /// a model).
        /// </summary>
        public IModel model_Db
        {
            get
            {
                // Sistema_Origem is stored as an int, so any number without a case here falls to
                // default.
                switch ((Enum_Program)FileCommon.Sistema_Origem)
                {
                    // Each read creates a new model, so a caller that needs the same instance
                    // twice must keep it in a variable.
                    case Enum_Program.AutoSystem: return new IModel_AutoSystem();
                    case Enum_Program.ClippStore: return new IModel_ClippStore();
                    case Enum_Program.Opcao: return new IModel_Opcao();
                    case Enum_Program.Petros: return new IModel_Petros();
                    case Enum_Program.Seller: return new IModel_Seller();
                    case Enum_Program.SelteDor: return new IModel_SelteDor();
                    case Enum_Program.BeltaDex: return new IModel_BeltaDex();
                    case Enum_Program.Ionics: return new IModel_Ionics();
                    case Enum_Program.ResendePdv: return new IModel_Resende_PDV();
                    default: return null;
                }
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling member's name, so a property can call this with no
        /// argument; callers elsewhere pass the name, as with "FileCommon".
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Points the DBEntities connection string of the program's config file at the destination
        /// settings.
        /// </summary>
        public void Initialize()
        {
            // MultipleActiveResultSets lets the destination connection run a new command while a
            // reader on it is still open.
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = FileCommon.Destino_Servidor,
                InitialCatalog = FileCommon.Destino_BancoDados,
                UserID = FileCommon.Destino_Usuario,
                Password = FileCommon.Destino_Senha,
                MultipleActiveResultSets = true,
            };
            // ConfigurationUserLevel.None opens the executable's own .config file, not a per-user
            // one, so the change applies to every user of that install.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var section = config.ConnectionStrings;
            // The old entry is removed first so the collection holds a single DBEntities entry,
            // the one with the new values.
            section.ConnectionStrings.Remove("DBEntities");
            section.ConnectionStrings.Add(new ConnectionStringSettings("DBEntities", builder.ConnectionString, "System.Data.SqlClient"));
            config.Save(ConfigurationSaveMode.Modified);
            // ConfigurationManager caches sections it has read; refreshing makes the next
            // DBEntities context, as in CanConnect_Destino, read the saved string instead of the
            // old one.
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        private DbConnection NewConnection()
        {
            // Tipo_BancoDados follows Enumeradores.BancoDados: 0 Firebird, 1 Oracle, 2 PostgreSql;
            // 3 and any other number reach the SQL Server default.
            switch ((Enumeradores.BancoDados)FileCommon.Tipo_BancoDados)
            {
                case Enumeradores.BancoDados.Firebird:
                    // Firebird_BancoDados is the database file path chosen in _selFile, and
                    // Firebird_Servidor the host that serves it.
                    return new FbConnection(new FbConnectionStringBuilder
                    {
                        DataSource = FileCommon.Firebird_Servidor,
                        Database = FileCommon.Firebird_BancoDados,
                        UserID = FileCommon.Firebird_Usuario,
                        Password = FileCommon.Firebird_Senha,
                    }.ConnectionString);
                case Enumeradores.BancoDados.Oracle:
                    // Oracle is reached by its TNS name alone, so no host or database name is set.
                    return new OracleConnection(new OracleConnectionStringBuilder
                    {
                        DataSource = FileCommon.Oracle_TnsName,
                        UserID = FileCommon.Oracle_Usuario,
                        Password = FileCommon.Oracle_Senha,
                    }.ConnectionString);
                case Enumeradores.BancoDados.PostgreSql:
                    return new NpgsqlConnection(new NpgsqlConnectionStringBuilder
                    {
                        Host = FileCommon.Postgres_Servidor,
                        Port = FileCommon.Postgres_Porta,
                        Database = FileCommon.Postgres_BancoDados,
                        Username = FileCommon.Postgres_Usuario,
                        Password = FileCommon.Postgres_Senha,
                    }.ConnectionString);
                default:
                    return new SqlConnection(new SqlConnectionStringBuilder
                    {
                        DataSource = FileCommon.Sqlserver_Servidor,
                        InitialCatalog = FileCommon.Sqlserver_BancoDados,
                        UserID = FileCommon.Sqlserver_Usuario,
                        Password = FileCommon.Sqlserver_Senha,
                    }.ConnectionString);
            }
        }
    }
}
