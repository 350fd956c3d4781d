/*
 * Lists card and wallet transactions for a date range, taken from the database, from the wallet
 * servers or from JSON files, and lets the user print or view one of them. The constructor checks
 * the database connection, loads the wallet base and sets both dates to now with the database
 * filter preselected. The Filter command runs _Filter, which validates the inputs, runs the chosen
 * source method and fills ListaTransacoes newest first. The item commands read ObjTransacao into
 * TransacaoSelecionada, and Filter_Servers also reuses that same object to pass each operator and
 * bank to the server query.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using FenteDex.DigitalWalletClient.Communication;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
using static FenteDex.Framework.InfraStandard.Commons.Utility_Events;

namespace FenteDex.Services.View.Dw
{
    public class vm_ListaTransacoes : _vm_baseWallet
    {
        #region [ ATTRIBUTE for COMMAND ]

        /// <summary>
        /// Backing fields for the commands, each built on first read of its property and then
        /// reused.
        /// </summary>
        RelayCommand<object> commandPrintItem;
        RelayCommand<object> commandViewItem;
        RelayCommand<object> commandFilter;

        #endregion

        #region [ Commands ]

        public ICommand Filter
        {
            get
            {
                // The command parameter is ignored; the filter works only from the bound dates and
                // FilterSelected.
                return commandFilter ?? (commandFilter = new RelayCommand<object>(param =>
                {
                    _Filter();
                }));
            }
        }
        public ICommand ViewItem
        {
            get
            {
                // Like PrintItem, the parameter is ignored and the item comes from ObjTransacao.
                if (commandViewItem == null)
                {
                    commandViewItem = new RelayCommand<object>((param) =>
                    {
                        _ViewItem();
                    });
                }

                return commandViewItem;

            }
        }
        public ICommand PrintItem
        {
            get
            {
                if (commandPrintItem == null)
                {
                    commandPrintItem = new RelayCommand<object>((param) =>
                    {
                        _PrintItem();
                    });
                }

                return commandPrintItem;

            }
        }

        #endregion

        #region [ Constructor ]

        public vm_ListaTransacoes()
        {
            strError = string.Empty;

            // Without a connection the constructor returns early, so TefBase, TransacaoSelecionada
            // and the default dates stay unset and only strError carries the message.
            if (!Software.TestConnection())
            {
                strError = "Não há conexão com Banco de Dados.\n Favor configurar e tentar novamente!";
                return;
            }

            TefBase = Software.GetBaseWallet();
            TransacaoSelecionada = new Proxy_Transacoes();

            GetDefaultDates();
        }

        #endregion

        #region [ Methods ]

        public ObservableCollectionEx<Proxy_Transacoes> ListaTransacoes { get; set; }
        public Proxy_Transacoes TransacaoSelecionada { get; set; }
        /// <summary>
        /// Untyped item that the print and view commands act on, cast to Proxy_Transacoes when
        /// used.
        /// </summary>
        public object ObjTransacao { get; set; }

        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        public bool IsWaitStatus { get; set; }

        public BaseWallet TefBase { get; set; }

        /// <summary>
        /// Checks run in order as an else-if chain, so at most one message is reported, e.g. a
        /// start after the end hides a missing filter type. Any message is sent as a
        /// NotificationMessage with this view model as token, and the result is true only when no
        /// message was built.
        /// </summary>
        private bool ValidateFilter()
        {
            StringBuilder strMsgError = new StringBuilder();

            if (DataInicial > DataFinal)
            {
                strMsgError.Append($"Data Inicial deve ser menor que Data Final!");
            }
            else if (DataInicial == DateTime.MinValue)
            {
                strMsgError.Append($"Data Inicial deve ser maior que o minimo!");
            }
            else if (DataFinal == DateTime.MinValue)
            {
                strMsgError.Append($"Data Final deve ser maior que o minimo!");
            }
            else if (DataInicial == DateTime.MaxValue)
            {
                strMsgError.Append($"Data Inicial deve ser maior que o máximo!");
            }
            else if (DataFinal == DateTime.MaxValue)
            {
                strMsgError.Append($"Data Final deve ser maior que o máximo!");
            }
            else if (FilterSelected == null)
            {
                strMsgError.Append($"Tipo de Filtro deve ser selecionado!");
            }

            if (!string.IsNullOrEmpty(strMsgError.ToString()))
            {
                Messenger.Default.Send(new NotificationMessage(strMsgError.ToString()), this);
            }

            return string.IsNullOrEmpty(strMsgError.ToString());
        }

        private void _PrintItem()
        {
            if (!ObjTransacao.IsNullOrDefault())
            {
                // The selection is updated before printing, so it still holds this item
                // afterwards.
                TransacaoSelecionada = ObjTransacao as Proxy_Transacoes;

                if (TransacaoSelecionada.eIntegradora == enum_DW_Integradora.Wallet)
                {
                    // Wallet receipts are printed with a reprint caption, TEF (Techtef) ones as
                    // stored; other integrators, including Nenhum, print nothing.
                    Software.ComprovantePagamento_Wallet(TransacaoSelecionada, "Via de Reimpressao");
                }
                else if (TransacaoSelecionada.eIntegradora == enum_DW_Integradora.Techtef)
                {
                    Software.ComprovantePagamento_Tef(TransacaoSelecionada);
                }
            }
        }

        /// <summary>
        /// The selection is set before the message goes out, so recipients of the "ViewItem" token
        /// can read TransacaoSelecionada.
        /// </summary>
        private void _ViewItem()
        {
            if (!ObjTransacao.IsNullOrDefault())
            {
                TransacaoSelecionada = ObjTransacao as Proxy_Transacoes;

                Messenger.Default.Send(new Messenger(), "ViewItem");
            }
        }

        private void _Filter()
        {
            try
            {
                // The wait flag is raised and announced before any work, and the finally block
                // clears it on every path, including errors.
                IsWaitStatus = true;
                OnPropertyChanged("IsWaitStatus");

                // The list is replaced before validation, so a failed validation or an empty
                // result still leaves a fresh instance, and the change is announced at once.
                ListaTransacoes = new ObservableCollectionEx<Proxy_Transacoes>();
                OnPropertyChanged("ListaTransacoes");

                if (ValidateFilter())
                {
                    // FilterSelected.Value holds the integer value of an enum_DW_Filtro, as built
                    // in GetDefaultDates; a value matching no case leaves the list empty.
                    enum_DW_Filtro eFiltro = (enum_DW_Filtro)int.Parse(FilterSelected.Value.ToString());

                    var listaTransacoes = new List<Proxy_Transacoes>();
                    switch (eFiltro)
                    {
                        case enum_DW_Filtro.Banco_Dados:
                            {
                                listaTransacoes = Filter_BD();
                                break;
                            }
                        case enum_DW_Filtro.Servidores:
                            {

                                listaTransacoes = Filter_Servers();
                                break;
                            }
                        case enum_DW_Filtro.Arquivos:
                            {
                                listaTransacoes = Filter_Files();
                                break;
                            }
                    }

                    if (listaTransacoes != null && listaTransacoes.Any())
                    {
                        // Sorting uses DataHoraMov.Value, so a transaction without a date makes
                        // Value throw InvalidOperationException, which lands in the warning
                        // handler below.
                        ListaTransacoes.AddRange(listaTransacoes.OrderByDescending(a => a.DataHoraMov.Value));
                        OnPropertyChanged("ListaTransacoes");
                    }
                }
            }
            catch (DwException e)
            {
                MessageBox.Show(e.Message, "FenteDex", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (InvalidOperationException e)
            {
                MessageBox.Show(e.FullMessage(), "FenteDex", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.FullMessage(), "FenteDex", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                IsWaitStatus = false;
                OnPropertyChanged("IsWaitStatus");
            }
        }

        private void GetDefaultDates()
        {
            DataInicial = DateTime.Now;
            DataFinal = DateTime.Now;

            OnPropertyChanged("DataInicial");
            OnPropertyChanged("DataFinal");

            // The default item pairs the description with the integer value, which _Filter parses
            // back into enum_DW_Filtro.
            FilterSelected = new Proxy_ListItem(enum_DW_Filtro.Banco_Dados.GetEnumDescription(), (int)enum_DW_Filtro.Banco_Dados);
            OnPropertyChanged("FilterSelected");
        }

        private List<Proxy_Transacoes> Filter_BD()
        {
            return Software.GetTransacoes(DataInicial, DataFinal);
        }

        /// <summary>
        /// Keeps only log folders whose directory name is among the date names for the range,
        /// newest name first. Then, for each integrator other than Nenhum, it looks in a subfolder
        /// named by the upper-cased integrator description. Each file found there is read whole and
        /// deserialized as one Proxy_Transacoes. Results are grouped by integrator, then by folder,
        /// and _Filter sorts them by date afterwards.
        /// </summary>
        private List<Proxy_Transacoes> Filter_Files()
        {
            var listTransacoes = new List<Proxy_Transacoes>();

            var listaPathsTransactions = GetPathsLogs(false, PathTransactions);

            var listDatas = GetDatesFolders(DataInicial, DataFinal);

            var listaPathDataTransactions = listaPathsTransactions.Where(a => listDatas.Contains(a.Dir.Name)).OrderByDescending(a => a.Dir.Name).ToList();

            foreach (enum_DW_Integradora eIntegradora in Enum.GetValues(typeof(enum_DW_Integradora)))
            {
                if (eIntegradora == enum_DW_Integradora.Nenhum)
                {
                    continue;
                }

                foreach (var itemIntegradora in listaPathDataTransactions)
                {
                    var pathIntegradora = Path.Combine(itemIntegradora.Dir.FullName, eIntegradora.GetEnumDescription().ToUpper());

                    if (Directory.Exists(pathIntegradora))
                    {
                        var listaFiles = Directory.GetFiles(pathIntegradora);

                        foreach (var strFile in listaFiles)
                        {
                            FileInfo fileInfo = new FileInfo(strFile);
                            string conteudo = File.ReadAllText(fileInfo.FullName);

                            Proxy_Transacoes transacao = JsonConvert.DeserializeObject<Proxy_Transacoes>(conteudo);

                            listTransacoes.Add(transacao);
                        }
                    }
                }
            }

            return listTransacoes;
        }

        private List<Proxy_Transacoes> Filter_Servers()
        {
            var listTransacoes = new List<Proxy_Transacoes>();

            // The range is widened to whole days, and the changed dates stay in DataInicial and
            // DataFinal after the call. The start is cut to midnight. An end on another day
            // becomes 23:59:59, while an end today stops an hour back at whole minutes, e.g. at
            // 14:37 it becomes 13:37:00 today.
            DataInicial = new DateTime(DataInicial.Year, DataInicial.Month, DataInicial.Day);
            DataFinal = DataFinal.Date == DateTime.Now.Date ? new DateTime(DataFinal.Year, DataFinal.Month, DataFinal.Day, DateTime.Now.AddHours(-1).Hour, DateTime.Now.AddHours(-1).Minute, 0) : new DateTime(DataFinal.Year, DataFinal.Month, DataFinal.Day, 23, 59, 59);

            foreach (enum_DW_Integradora eIntegradora in Enum.GetValues(typeof(enum_DW_Integradora)))
            {
                // Called once for each integrator value, before the check for Wallet.
                View_GetData_Wallet(TefBase, null, enum_DW_Operadoras.nenhum, enum_DW_Bancos.nenhum);

                // Only the Wallet integrator is queried on servers; other integrators add nothing.
                if (eIntegradora == enum_DW_Integradora.Wallet)
                {
                    foreach (enum_DW_Operadoras eOperadora in Enum.GetValues(typeof(enum_DW_Operadoras)))
                    {
                        try
                        {
                            // TransacaoSelecionada is reused to carry the operator, and for Tectoy
                            // the bank, so after the loop it holds the last operator and bank
                            // tried.
                            TransacaoSelecionada.eOperadora = eOperadora;

                            if (eOperadora == enum_DW_Operadoras.nenhum)
                            {
                                Console.Write("nada faz");
                            }
                            else if (eOperadora == enum_DW_Operadoras.Tectoy)
                            {
                                // Tectoy is queried once per bank, skipping nenhum; other
                                // operators besides nenhum are queried once with whatever bank is
                                // left on the selection.
                                foreach (enum_DW_Bancos eBanco in Enum.GetValues(typeof(enum_DW_Bancos)))
                                {
                                    if (eBanco == enum_DW_Bancos.nenhum)
                                    {
                                        continue;
                                    }

                                    TransacaoSelecionada.eBanco = eBanco;

                                    listTransacoes.AddRange(Filter_Servers_ConsultaOperadora(TransacaoSelecionada));
                                }
                            }
                            else
                            {
                                listTransacoes.AddRange(Filter_Servers_ConsultaOperadora(TransacaoSelecionada));
                            }
                        }
                        catch (DwException tex)
                        {
                            // A DwException is logged as a warning and the loop goes on with the
                            // next operator.
                            SavePathLogs(tex.Message, "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Warning, "Filter_Servers");
                        }
                    }
                }
                else
                {
                    Console.Write("Nada faz, por não ter servidores!");
                }
            }

            return listTransacoes;
        }

        /// <summary>
        /// Refreshes the operator from the transaction's settings and then queries the widened
        /// period. Any failure is logged as a warning and gives an empty list, so one failing
        /// operator or bank leaves the others' results in place.
        /// </summary>
        private List<Proxy_Transacoes> Filter_Servers_ConsultaOperadora(Proxy_Transacoes transacao)
        {
            try
            {
                TefBase.RefreshOperadora(transacao);

                return TefBase.Consulta_Periodo(transacao, DataInicial, DataFinal);
            }
            catch (Exception ex)
            {
                SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Warning, "Filter_Servers_ConsultaOperadora");

                return new List<Proxy_Transacoes>();
            }
        }

        #endregion
    }
}
