/*
 * Backs a step-by-step conversion wizard whose current step is the public CurrentPosition field,
 * read by the Avancar and Voltar commands. On each step Avancar saves the values held in
 * FileCommon into Settings.Default: source system and database type, the chosen engine's source
 * credentials, or the destination credentials. At the Conversao step it starts a background thread
 * that runs ImportaBase. CanAvancar checks FileCommon.IsValid on the credential steps.
 * CanConnect_Origem and CanConnect_Destino try a real connection and show or hide an error flag.
 * Changes to FileCommon are announced with OnPropertyChanged("FileCommon") so bound fields
 * refresh.
 */
using System;
using System.Threading;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using static FenteDex.DatabaseConversion.Library.Resources;
using FenteDex.DatabaseConversion.Model;
using FenteDex.DatabaseConversion.View.Properties;
using System.Windows.Forms;
using System.Windows;
using Npgsql;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

namespace FenteDex.DatabaseConversion.ViewModel
{
    public class VM_ViewController : ImportBase
    {
        /// <summary>
        /// Created once in the constructor and started at most once, by _avancar.
        /// </summary>
        private Thread threadDTW;

        /// <summary>
        /// A plain field with no change notice. The can-execute checks and _avancar read it, and
        /// _avancar never changes it.
        /// </summary>
        public EnumPosition CurrentPosition;

        public VM_ViewController()
        {
            // The thread is built once, so Avancar at Conversao starts the import only once; a
            // second press does not start it again.
            threadDTW = new Thread(() => { ImportaBase(); });
            // As a background thread, it does not keep the process alive once the foreground
            // threads end.
            threadDTW.IsBackground = true;
            // These are auto-properties whose setters raise nothing, so every assignment here and
            // below is paired with OnPropertyChanged for the binding to update.
            ErroConnect_Origem = Visibility.Hidden;
            OnPropertyChanged("ErroConnect_Origem");
            ErroConnect_Destino = Visibility.Hidden;
            OnPropertyChanged("ErroConnect_Destino");
        }
        
        public string ButtonAvancarContent
        {
            get;
            set;
        }

        public string ButtonCancelarContent
        {
            get;
            set;
        }

        public Visibility ErroConnect_Origem { get; set; }

        public Visibility ErroConnect_Destino { get; set; }

        private RelayCommand commandAvancar = null;
        /// <summary>
        /// The command is created on first read and cached, so every binding gets the same
        /// instance, gated by CanAvancar.
        /// </summary>
        public ICommand Avancar
        {
            get
            {
                if (commandAvancar == null)
                {
                    commandAvancar = new RelayCommand(() => _avancar(), () => CanAvancar());
                }

                return commandAvancar;
            }
        }

        private RelayCommand commandVoltar = null;
        public ICommand Voltar
        {
            get
            {
                if (commandVoltar == null)
                {
                    commandVoltar = new RelayCommand(() => _voltar(), () => CanVoltar());
                }

                return commandVoltar;
            }
        }

        private RelayCommand commandSelecionaBanco = null;
        public ICommand SelecionaBanco
        {
            get
            {
                if (commandSelecionaBanco == null)
                {
                    // No can-execute predicate is given, so this command is always enabled.
                    commandSelecionaBanco = new RelayCommand(() => _selFile());
                }

                return commandSelecionaBanco;
            }
        }

        /// <summary>
        /// On the two credential steps, moving forward needs valid fields for the matching group;
        /// any other step skips that check.
        /// </summary>
        private bool CanAvancar()
        {
            switch (CurrentPosition)
            {
                case EnumPosition.CampoOrigemCredenciais:

                    if (!FileCommon.IsValid((int)EnumPosition.CampoOrigem, FileCommon.Tipo_BancoDados))
                        return false;

                    break;

                case EnumPosition.CampoDestinoCredenciais:

                    // Destino selects the destination field set, next to the CampoOrigem value
                    // used on the step above.
                    if (!FileCommon.IsValid((int)EnumPosition.Destino, FileCommon.Tipo_BancoDados))
                        return false;

                    break;
            }

            // This relies on the declaration order of EnumPosition, so every step up to and
            // including Conversao allows Avancar.
            return CurrentPosition <= EnumPosition.Conversao;
        }
        
        /// <summary>
        /// Besides answering, this clears dbCnn each time it is evaluated while on Conversao. Back
        /// is allowed only strictly between Inicial and Conversao.
        /// </summary>
        private bool CanVoltar()
        {
            if (CurrentPosition == EnumPosition.Conversao)
                dbCnn = null;
            
            return CurrentPosition > EnumPosition.Inicial && CurrentPosition < EnumPosition.Conversao;
        }
        
        private bool CanFechar()
        {
            return !bEmExecucao;
        }

        /// <summary>
        /// Opening dbCnn is the test. Any exception is written to the console, shows the error flag
        /// and returns false; success hides the flag.
        /// </summary>
        public bool CanConnect_Origem()
        {
            try
            {
                Base._dbCnn = null;

                dbCnn.Open();

                ErroConnect_Origem = Visibility.Hidden;
                OnPropertyChanged("ErroConnect_Origem");
            }
            catch (Exception ex)
            {
                Console.Write(ex.ToString());

                ErroConnect_Origem = Visibility.Visible;
                OnPropertyChanged("ErroConnect_Origem");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Initialize runs first, then a DBEntities context opens its connection. The using block
        /// disposes the context after the test, and any failure shows the flag and returns false.
        /// </summary>
        public bool CanConnect_Destino()
        {
            try
            {
                Initialize();

                using (DBEntities _base = new DBEntities())
                {
                    _base.Database.Connection.Open();

                    ErroConnect_Destino = Visibility.Hidden;
                    OnPropertyChanged("ErroConnect_Destino");
                }
            }
            catch
            {
                ErroConnect_Destino = Visibility.Visible;
                OnPropertyChanged("ErroConnect_Destino");
                return false;
            }

            return true;
        }

        private void _avancar()
        {
            switch (CurrentPosition)
            {
                // Inicial and CampoOrigem share this branch and save the source system and
                // database type.
                case EnumPosition.Inicial:
                case EnumPosition.CampoOrigem:
                    Settings.Default.Sistema_Origem = FileCommon.Sistema_Origem;
                    Settings.Default.Tipo_BancoDados = FileCommon.Tipo_BancoDados;
                    Settings.Default.Save();
                    break;

                case EnumPosition.CampoOrigemCredenciais:
                    SaveConfiguracaoConnection(FileCommon.Tipo_BancoDados);
                    break;

                case EnumPosition.CampoDestinoCredenciais:
                    Settings.Default.Credenciais_Destino_LocalBanco = FileCommon.Destino_Servidor;
                    Settings.Default.Credenciais_Destino_Usuario = FileCommon.Destino_Usuario;
                    Settings.Default.Credenciais_Destino_Senha = FileCommon.Destino_Senha;
                    Settings.Default.Credenciais_Destino_BancoDados = FileCommon.Destino_BancoDados;
                    Settings.Default.Save();
                    break;

                case EnumPosition.Conversao:
                    // Unstarted is set only before Start, and calling Start on a started thread
                    // throws ThreadStateException, so this check lets repeated presses pass
                    // quietly.
                    if ((threadDTW.ThreadState & System.Threading.ThreadState.Unstarted) != 0)
                        threadDTW.Start();
                    break;
            }
        }

        private void _voltar()
        {
        }

        /// <summary>
        /// The dialog opens with "Firebird Databases" as the file name and lists only .fdb files.
        /// Only OK stores the chosen path, but the change notice is raised even on cancel.
        /// </summary>
        private void _selFile()
        {
            OpenFileDialog oFileFDB = new OpenFileDialog();
            oFileFDB.FileName = "Firebird Databases";
            oFileFDB.DefaultExt = ".fdb";
            oFileFDB.Filter = "Firebird Databases (.fdb)|*.fdb";

            if (oFileFDB.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FileCommon.Firebird_BancoDados = oFileFDB.FileName;
            }
            OnPropertyChanged("FileCommon");
        }

        /// <summary>
        /// idBD is compared with Enumeradores.BancoDados cast to int. The engine's own credentials
        /// are saved, then copied into the shared Origem_ fields so later steps read a single set.
        /// An unmatched id saves nothing.
        /// </summary>
        private void SaveConfiguracaoConnection(int idBD)
        {
            switch (idBD)
            {
                case (int)Enumeradores.BancoDados.Oracle:
                    Settings.Default.Credenciais_Oracle_Usuario = FileCommon.Oracle_Usuario;
                    Settings.Default.Credenciais_Oracle_Senha = FileCommon.Oracle_Senha;
                    Settings.Default.Credenciais_Oracle_TnsNames = FileCommon.Oracle_TnsName;
                    Settings.Default.Save();

                    // For Oracle, the TNS name fills the server field and the database name is
                    // left empty.
                    FileCommon.Origem_Servidor = FileCommon.Oracle_TnsName;
                    FileCommon.Origem_Usuario = FileCommon.Oracle_Usuario;
                    FileCommon.Origem_BancoDados = string.Empty;
                    break;
                case (int)Enumeradores.BancoDados.PostgreSql:
                    Settings.Default.Credenciais_Postgres_BancoDados = FileCommon.Postgres_BancoDados;
                    Settings.Default.Credenciais_Postgres_Porta = FileCommon.Postgres_Porta;
                    Settings.Default.Credenciais_Postgres_Senha = FileCommon.Postgres_Senha;
                    Settings.Default.Credenciais_Postgres_Servidor = FileCommon.Postgres_Servidor;
                    Settings.Default.Credenciais_Postgres_Usuario = FileCommon.Postgres_Usuario;
                    Settings.Default.Save();

                    FileCommon.Origem_Servidor = FileCommon.Postgres_Servidor;
                    FileCommon.Origem_Usuario = FileCommon.Postgres_Usuario;
                    FileCommon.Origem_BancoDados = FileCommon.Postgres_BancoDados;
                    break;
                case (int)Enumeradores.BancoDados.SqlServer:
                    Settings.Default.Credenciais_Sqlserver_Servidor = FileCommon.Sqlserver_Servidor;
                    Settings.Default.Credenciais_Sqlserver_BancoDados = FileCommon.Sqlserver_BancoDados;
                    Settings.Default.Credenciais_Sqlserver_Senha = FileCommon.Sqlserver_Senha;
                    Settings.Default.Credenciais_Sqlserver_Usuario = FileCommon.Sqlserver_Usuario;
                    Settings.Default.Save();

                    FileCommon.Origem_Servidor = FileCommon.Sqlserver_Servidor;
                    FileCommon.Origem_Usuario = FileCommon.Sqlserver_Usuario;
                    FileCommon.Origem_BancoDados = FileCommon.Sqlserver_BancoDados;
                    break;
                case (int)Enumeradores.BancoDados.Firebird:
                    Settings.Default.Credenciais_Firebird_BancoDados = FileCommon.Firebird_BancoDados;
                    Settings.Default.Credenciais_Firebird_Senha = FileCommon.Firebird_Senha;
                    Settings.Default.Credenciais_Firebird_Servidor = FileCommon.Firebird_Servidor;
                    Settings.Default.Credenciais_Firebird_Usuario = FileCommon.Firebird_Usuario;
                    Settings.Default.Save();

                    FileCommon.Origem_Servidor = FileCommon.Firebird_Servidor;
                    FileCommon.Origem_Usuario = FileCommon.Firebird_Usuario;
                    // For Firebird the database is the file path, which _selFile can set.
                    FileCommon.Origem_BancoDados = FileCommon.Firebird_BancoDados;
                    break;
            }
            // Raising the notice for the whole FileCommon object makes bindings to any of its
            // members read again.
            OnPropertyChanged("FileCommon");
        }
    }
}
