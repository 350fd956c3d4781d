/*
 * Drives the four-page clearing wizard: Avancar and Voltar are RelayCommands whose enablement
 * depends on CurrentPosition. Checking the connection fills Tabelas, and the Resume page builds
 * TabelasResume. The Execution page starts ApagaBase on a background thread, and the settings are
 * saved when advancing from the Listagem page.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace FenteDex.DatabaseClear.ViewModel
{
    /// <summary>
    /// The declaration order, 0 to 3, is used in comparisons by CanAvancar and CanVoltar.
    /// </summary>
    public enum EnumPosition { Origem, Listagem, Resume, Execution }

    public class VM_ViewController : ClearBase
    {
        /// <summary>
        /// _avancar reads this position but doesn't change it.
        /// </summary>
        public EnumPosition CurrentPosition;

        private Thread threadDTW;

        public VM_ViewController()
        {
            this.FileCommon.InitializeFile();

            // The thread is created once and can be started only once. A second press on the
            // Execution page does not start it again.
            threadDTW = new Thread(() => this.ApagaBase());
            // A background thread doesn't keep the process alive, so closing the application ends
            // a running clean-up.
            threadDTW.IsBackground = true;

            this.ErroConnect_Origem = Visibility.Hidden;
            OnPropertyChanged("ErroConnect_Origem");
            this.ErroConnect_Destino = Visibility.Hidden;
            OnPropertyChanged("ErroConnect_Destino");
        }

        public string ButtonAvancarContent { get; set; }

        public string ButtonCancelarContent { get; set; }

        public Visibility ErroConnect_Origem { get; set; }

        public Visibility ErroConnect_Destino { get; set; }

        private RelayCommand commandAvancar;

        public ICommand Avancar
        {
            get
            {
                // Created on first read and cached, so the view always gets the same command.
                if (commandAvancar == null)
                    commandAvancar = new RelayCommand(
                        () => _avancar(),
                        () => CanAvancar()
                    );

                return commandAvancar;
            }
        }

        private RelayCommand commandVoltar;

        public ICommand Voltar
        {
            get
            {
                if (commandVoltar == null)
                    commandVoltar = new RelayCommand(
                        () => _voltar(),
                        () => CanVoltar()
                    );

                return commandVoltar;
            }
        }

        /// <summary>
        /// On Origem the connection fields must be filled; every other declared position returns
        /// true, since each is at most Execution.
        /// </summary>
        private bool CanAvancar()
        {
            switch (CurrentPosition)
            {
                case EnumPosition.Origem:
                    return FileCommon.IsValid((int)EnumPosition.Origem);
                case EnumPosition.Listagem:
                case EnumPosition.Execution:
                default:
                    return (CurrentPosition <= EnumPosition.Execution);
            }
        }

        /// <summary>
        /// True only on Listagem and Resume, so there is no going back from the first page or once
        /// execution is reached.
        /// </summary>
        private bool CanVoltar()
        {
            return CurrentPosition > EnumPosition.Origem && CurrentPosition < EnumPosition.Execution;
        }

        private bool CanFechar()
        {
            return !bEmExecucao;
        }

        private void _avancar()
        {
            switch (CurrentPosition)
            {
                case EnumPosition.Execution:
                    // ThreadState is a flags value, so Unstarted is tested with a bit mask.
                    if ((threadDTW.ThreadState & ThreadState.Unstarted) != 0)
                        threadDTW.Start();
                    break;
                case EnumPosition.Listagem:
                    // Connection settings are persisted when moving on from the table list, not
                    // when leaving Origem.
                    this.FileCommon.SaveFile();//Grava arquivo no Disco...
                    break;
                case EnumPosition.Resume:

                    // Tables with IsSelected false, sorted by name: the same set and order
                    // ApagaBase will clear.
                    TabelasResume = new List<string>();
                    TabelasResume.AddRange((from a in Tabelas.Where(a => !a.IsSelected) select a.Table).OrderBy(a => a).ToList<string>());

                    OnPropertyChanged("TabelasResume");

                    break;
            }
        }

        private void _voltar()
        {
        }

        /// <summary>
        /// Opens a connection with ConnectionStr, reads every table name from sys.tables as
        /// '[name]', and rebuilds Tabelas, skipping Tabelas_Basicas and preselecting
        /// Tabelas_Cadastros. Returns false and shows ErroConnect_Destino on any failure. Tabelas
        /// is assigned only after the read finishes, so a failed read leaves the earlier list in
        /// place.
        /// </summary>
        public bool CanConnect_Origem()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(ConnectionStr))

                {
                    conn.Open();

                    ErroConnect_Destino = Visibility.Hidden;
                    OnPropertyChanged("ErroConnect_Destino");

                    List<string> Lista = new List<string>();
                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandTimeout = 86400;
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = "SELECT '[' + t.name + ']' AS Tabelas FROM SYS.tables AS t ORDER BY t.name ASC";

                        SqlDataReader cmdDataReader = cmd.ExecuteReader();

                        while (cmdDataReader.Read())
                        {
                            Lista.Add(cmdDataReader[0].ToString());
                        }
                    }

                    Tabelas = new List<objTables>();
                    foreach (var item in Lista)
                    {
                        if (!Tabelas_Basicas.Any(a => a == item))
                        {
                            Tabelas.Add(new objTables()
                            {
                                IsSelected = (Tabelas_Cadastros.Any(a => a == item)),
                                Table = item
                            });
                        }
                    }

                    OnPropertyChanged("Tabelas");
                }
            }
            catch
            {
                OnPropertyChanged("Tabelas");

                ErroConnect_Destino = Visibility.Visible;
                OnPropertyChanged("ErroConnect_Destino");

                return false;
            }

            return true;
        }
    }
}
