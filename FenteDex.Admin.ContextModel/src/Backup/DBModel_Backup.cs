/*
 * Entity Framework 6 context over the backup database. It exposes twelve entity sets, maps column
 * types and declares the required one-to-many relationships between them. It is built either from
 * a connection string named in configuration or from server, database and login values that
 * BuildConnectionString turns into a SQL Server connection string.
 */
using System.Data.Entity;
using System.Data.SqlClient;

namespace FenteDex.Admin.ContextModel.Backup
{
    public class DBModel_Backup : DbContext
    {
        /// <summary>
        /// Resolves the connection string named DBModel_Backup from the application configuration
        /// file.
        /// </summary>
        public DBModel_Backup() : base("name=DBModel_Backup")
        {
        }

        /// <summary>
        /// When only the server is given, the optional parameters supply the database and login.
        /// All four values pass through BuildConnectionString before the base constructor runs.
        /// </summary>
        public DBModel_Backup(string serverName, string dbName = "TS_BackupRestore2", string userName = "backup_user", string password = "<DB_PASSWORD>") : base(BuildConnectionString(serverName, dbName, userName, password))
        {
        }

        private static string BuildConnectionString(string serverName, string dbName, string userName, string password)
        {
            var builder = new SqlConnectionStringBuilder();
            // Null arguments become empty strings, so nothing throws here; a missing value only
            // surfaces when EF opens the connection.
            builder.DataSource = serverName ?? string.Empty;
            builder.InitialCatalog = dbName ?? string.Empty;
            // Keeps the password in the ConnectionString text even after the connection opens,
            // instead of letting SqlClient strip it.
            builder.PersistSecurityInfo = true;
            builder.UserID = userName ?? string.Empty;
            builder.Password = password ?? string.Empty;
            // Multiple active result sets let one connection keep a reader open while another
            // query runs, for example lazy loading during enumeration.
            builder.MultipleActiveResultSets = true;
            builder.ApplicationName = "WSBackup";
            return builder.ConnectionString;
        }

        public virtual DbSet<C001_Clientes> C001_Clientes { get; set; }
        public virtual DbSet<L001_Log_Restauracao> L001_Log_Restauracao { get; set; }
        public virtual DbSet<L002_Log_Login> L002_Log_Login { get; set; }
        public virtual DbSet<L003_Log_Tabela> L003_Log_Tabela { get; set; }
        public virtual DbSet<L004_Solicitacoes_Download> L004_Solicitacoes_Download { get; set; }
        public virtual DbSet<S001_Parametros> S001_Parametros { get; set; }
        public virtual DbSet<S002_Estatisticas> S002_Estatisticas { get; set; }
        public virtual DbSet<S003_Notificacoes> S003_Notificacoes { get; set; }
        public virtual DbSet<S004_Tipo_Notificacao> S004_Tipo_Notificacao { get; set; }
        public virtual DbSet<S005_Processando> S005_Processando { get; set; }
        public virtual DbSet<U001_Usuarios> U001_Usuarios { get; set; }
        public virtual DbSet<U002_Perfil_Usuario> U002_Perfil_Usuario { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Every string property becomes varchar instead of the default nvarchar. Every
            // DateTime becomes datetime2, whose range covers DateTime.MinValue where datetime
            // would overflow.
            modelBuilder.Properties<string>().Configure(c => c.HasColumnType("varchar"));
            modelBuilder.Properties<System.DateTime>().Configure(c => c.HasColumnType("DateTime2"));

            // Each relationship below is required on the many side and has cascade delete turned
            // off. Deleting a parent row that still has child rows is therefore rejected by the
            // database instead of removing the children.
            modelBuilder.Entity<C001_Clientes>().HasMany(e => e.L001_Log_Restauracao).WithRequired(e => e.C001_Clientes).HasForeignKey(e => e.C001_Cliente_ID).WillCascadeOnDelete(false);
            modelBuilder.Entity<C001_Clientes>().HasMany(e => e.L004_Solicitacoes_Download).WithRequired(e => e.C001_Clientes).HasForeignKey(e => e.C001_Cliente_ID).WillCascadeOnDelete(false);
            modelBuilder.Entity<S004_Tipo_Notificacao>().HasMany(e => e.S003_Notificacoes).WithRequired(e => e.S004_Tipo_Notificacao).HasForeignKey(e => e.S004_Tipo_Notificacao_ID).WillCascadeOnDelete(false);
            modelBuilder.Entity<U001_Usuarios>().HasMany(e => e.L002_Log_Login).WithRequired(e => e.U001_Usuarios).HasForeignKey(e => e.U001_Usuario_ID).WillCascadeOnDelete(false);
            modelBuilder.Entity<U002_Perfil_Usuario>().HasMany(e => e.U001_Usuarios).WithRequired(e => e.U002_Perfil_Usuario).HasForeignKey(e => e.U002_Perfil_ID).WillCascadeOnDelete(false);
            // Passing null disables database initialization for this context type, so EF neither
            // creates nor checks the schema.
            Database.SetInitializer<DBModel_Backup>(null);
        }
    }
}
