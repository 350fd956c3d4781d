/*
 * Backs a WPF settings screen. It decides which configuration tabs and sync fields are visible,
 * fills the combo box lists, maps combo selections to and from the shared SettingFileStatic
 * values, and saves them. The constructor sets the visibilities and builds every list from the
 * current settings; each selection getter then lazily finds the list item that matches the stored
 * setting, and each setter writes the chosen item back. Picking a sync company rebuilds the
 * service list, and picking a printer communication type rebuilds the printer list, because each
 * of those lists depends on the earlier choice. Buttons run through lazily created relay commands
 * that either store a folder path from a dialog or broadcast a token message through the default
 * messenger.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Input;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.Infra.Helpers;
using FenteDex.Framework.Infra.Mensagens;
using FenteDex.Framework.Model;

namespace FenteDex.Services.ViewModel
{
    public class VmProperties : BaseController
    {
        /// <summary>
        /// Cached selections, one per combo box. Each stays null until its getter finds the item
        /// that matches the stored setting, or until the view assigns one.
        /// </summary>
        private Proxy_ListItem _companieSelected;
        private Proxy_ListItem _serviceSelected;
        private Proxy_ListItem _portPinpadSelected;
        private Proxy_ListItem _printSelected;
        private Proxy_ListItem _typePrintSelected;

        /// <summary>
        /// Backing fields for the command properties. Each is created on first read and reused
        /// after that.
        /// </summary>
        private RelayCommand<object> cmd_DFe_SelXmlStorePath;
        private RelayCommand<object> cmd_DFe_Tools;
        private RelayCommand<object> cmd_SuperManager_AjusteEncerrante;
        private RelayCommand<object> cmd_SuperManager_AssistenteArquivo;
        
        private RelayCommand<object> cmd_Sync_SearchFileImport;
        private RelayCommand<object> cmd_Sync_SearchFileExport;
        private RelayCommand<object> cmd_Backup_AjusteBackup;

        #region COMMAND

        /// <summary>
        /// Every command uses ??= so that each read returns the same RelayCommand instance. The
        /// command parameter is ignored.
        /// </summary>
        public ICommand DFe_SelectXmlStorePath
        {
            get
            {
                return cmd_DFe_SelXmlStorePath ??= new RelayCommand<object>((param) =>
                {
                    _DFe_SelectXmlStorePath();
                });
            }
        }

        public ICommand DFe_Tools
        {
            get
            {
                return cmd_DFe_Tools ??= new RelayCommand<object>((param) =>
                {
                    _DFe_Tools();
                });
            }
        }

        public ICommand SuperManager_AjusteEncerrante
        {
            get
            {
                return cmd_SuperManager_AjusteEncerrante ??= new RelayCommand<object>((param) =>
                {
                    _SuperManager_AjusteEncerrante();
                });
            }
        }

        public ICommand SuperManager_AssistenteArquivo
        {
            get
            {
                return cmd_SuperManager_AssistenteArquivo ??= new RelayCommand<object>((param) =>
                {
                    _SuperManager_AssistenteArquivo();
                });
            }
        }

        public ICommand Sync_SearchFileImport
        {
            get
            {
                return cmd_Sync_SearchFileImport ??= new RelayCommand<object>((param) =>
                {
                    _Sync_SearchFileImport();
                });
            }
        }

        public ICommand Sync_SearchFileExport
        {
            get
            {
                return cmd_Sync_SearchFileExport ??= new RelayCommand<object>((param) =>
                {
                    _Sync_SearchFileExport();
                });
            }
        }

        public ICommand Backup_AjusteBackup
        {
            get
            {
                return cmd_Backup_AjusteBackup ??= new RelayCommand<object>((param) =>
                {
                    _Backup_AjusteBackup();
                });
            }
        }
        #endregion

        /// <summary>
        /// True only when every section's validity flag holds. The Sat flag is needed only when UF
        /// is "SP". For example, with UF "RJ" and IsValid_Sat false, the check moves on to the
        /// remaining flags, but with UF "SP" and IsValid_Sat false it returns false.
        /// </summary>
        protected override bool CanSave
        {
            get
            {
                if (SettingFileStatic.IsValid_DFe)
                {
                    // The second operand reduces to IsValid_Sat, since it is only evaluated when
                    // UF equals "SP".
                    if (GetEmpresa.UF != "SP" || (SettingFileStatic.IsValid_Sat && GetEmpresa.UF == "SP"))
                    {
                        if (SettingFileStatic.IsValid_SuperManager
                            && SettingFileStatic.IsValid_Boleto
                            && SettingFileStatic.IsValid_TankMonitor
                            && SettingFileStatic.IsValid_UpdateService
                            && SettingFileStatic.IsValid_SyncService
                            && SettingFileStatic.IsValid_DigitalWallet
                            && SettingFileStatic.IsValid_Mobile)
                            return SettingFileStatic.IsValid_Backup;
                    }
                }
                return false;
            }
        }

        #region PROPS VISIBILITY
        /// <summary>
        /// Plain auto-properties that raise no change notification of their own, so the constructor
        /// raises OnPropertyChanged after assigning each one.
        /// </summary>
        public Visibility Tab_DFe { get; set; }

        public Visibility Tab_SuperManager { get; set; }

        public Visibility Tab_Boleto { get; set; }

        public Visibility Tab_TankMonitor { get; set; }

        public Visibility Tab_UpdateService { get; set; }

        public Visibility Tab_SyncService { get; set; }

        public Visibility Tab_DigitalWallet { get; set; }
        public Visibility Tab_BackupManager { get; set; }
        public Visibility Tab_Mobile { get; set; }

        /// <summary>
        /// Shown only when the stored sync service is File (this one) or WS (Cbo_SelecaoWs). The
        /// constructor and both sync selection setters recompute them.
        /// </summary>
        public Visibility Cbo_SelecaoFile { get; set; }

        public Visibility Cbo_SelecaoWs { get; set; }
        public bool IsDominioTs { get; set; }

        #endregion

        #region COMBOBOXES
        //COMPANHIA DO SYNC
        public Proxy_ListItem CompanieSelected
        {
            get
            {
                // Lazy lookup, matching the stored company id as a string against the item Value.
                // For example, Config_Sync_Companie 2 selects the item whose Value is "2". If
                // nothing matches, the field stays null and the lookup runs again on the next
                // read. Values of 0 or less skip the lookup entirely.
                if (_companieSelected == null && SettingFileStatic.Config_Sync_Companie > 0)
                {
                    var cmp = SettingFileStatic.Config_Sync_Companie.ToString();
                    var companie = ListCompanies.FirstOrDefault(a => a.Value == cmp);
                    if (companie != null)
                        _companieSelected = companie;
                }
                return _companieSelected;
            }
            set
            {
                // Assigning null clears the cache but leaves the setting untouched, so the next
                // read restores the saved company.
                _companieSelected = value;
                if (_companieSelected != null)
                {
                    // int.Parse throws FormatException if the item Value is not an integer. The
                    // enum-built lists always hold integer strings.
                    SettingFileStatic.Config_Sync_Companie = int.Parse(_companieSelected.Value.ToString());
                    Cbo_SelecaoFile = SettingFileStatic.Config_Sync_Service == (int)enum_Sync_TypeService.File ? Visibility.Visible : Visibility.Collapsed;
                    Cbo_SelecaoWs = SettingFileStatic.Config_Sync_Service == (int)enum_Sync_TypeService.WS ? Visibility.Visible : Visibility.Collapsed;
                    OnPropertyChanged(nameof(Cbo_SelecaoFile));
                    OnPropertyChanged(nameof(Cbo_SelecaoWs));
                    OnPropertyChanged(nameof(SettingFileStatic));
                    // The service list depends on the company, so it is rebuilt after the new
                    // company is stored.
                    ListaServicos();
                }
            }
        }

        //tipo de serviço do sync
        public Proxy_ListItem ServiceSelected
        {
            get
            {
                // Resolved the same way as the company: the stored service id as a string is
                // compared with the item Value in ListServices.
                if (_serviceSelected == null && SettingFileStatic.Config_Sync_Service > 0)
                {
                    var service = SettingFileStatic.Config_Sync_Service.ToString();
                    var serv = ListServices.FirstOrDefault(a => a.Value == service);
                    if (serv != null)
                        _serviceSelected = serv;
                }
                return _serviceSelected;
            }
            set
            {
                _serviceSelected = value;
                if (_serviceSelected != null)
                {
                    // The visibilities below are recomputed from the value just stored, so only
                    // the File or WS field group shows.
                    SettingFileStatic.Config_Sync_Service = int.Parse(_serviceSelected.Value.ToString());
                    Cbo_SelecaoFile = SettingFileStatic.Config_Sync_Service == (int)enum_Sync_TypeService.File ? Visibility.Visible : Visibility.Collapsed;
                    Cbo_SelecaoWs = SettingFileStatic.Config_Sync_Service == (int)enum_Sync_TypeService.WS ? Visibility.Visible : Visibility.Collapsed;
                    OnPropertyChanged(nameof(Cbo_SelecaoFile));
                    OnPropertyChanged(nameof(Cbo_SelecaoWs));
                    OnPropertyChanged(nameof(SettingFileStatic));
                }
            }
        }

        //Configuração do pinpad
        public Proxy_ListItem PortPinpadSelected
        {
            get
            {
                // The pinpad port is stored as the item's Text (for example "COM_03"), not its
                // number, so matching is by Text.
                if (_portPinpadSelected == null && !string.IsNullOrEmpty(SettingFileStatic.Config_DigitalWallet_Tef_PinpadPorta))
                {
                    var pinpad = SettingFileStatic.Config_DigitalWallet_Tef_PinpadPorta;
                    var porta = ListPortPinpad.FirstOrDefault(a => a.Text == pinpad);
                    if (porta != null)
                        _portPinpadSelected = porta;
                }
                return _portPinpadSelected;
            }
            set
            {
                _portPinpadSelected = value;
                if (_portPinpadSelected != null)
                {
                    // Stores the display text. The number in the item is never written back.
                    SettingFileStatic.Config_DigitalWallet_Tef_PinpadPorta = _portPinpadSelected.Text;
                    OnPropertyChanged(nameof(SettingFileStatic));
                }
            }
        }

        //Configuração das Impressoras
        public Proxy_ListItem PrintSelected
        {
            get
            {
                // Printer entries are matched by Text because their Value is only a running index
                // that changes whenever the list is rebuilt.
                if (_printSelected == null && !string.IsNullOrEmpty(SettingFileStatic.Config_DigitalWallet_ParametroDeImpressao))
                {
                    var port = SettingFileStatic.Config_DigitalWallet_ParametroDeImpressao;
                    var print = ListPrint.FirstOrDefault(a => a.Text == port);
                    if (print != null)
                        _printSelected = print;
                }
                return _printSelected;
            }
            set
            {
                _printSelected = value;
                if (_printSelected != null)
                {
                    SettingFileStatic.Config_DigitalWallet_ParametroDeImpressao = _printSelected.Text;
                    OnPropertyChanged(nameof(SettingFileStatic));
                }
            }
        }

        //Configuração do Tipo de comunicação das impressoras
        public Proxy_ListItem TypePrintSelected
        {
            get
            {
                // There is no greater-than-zero guard here, so a stored type of 0 is also matched
                // against the list.
                if (_typePrintSelected == null)
                {
                    var tipo = SettingFileStatic.Config_DigitalWallet_TipoImpressao.ToString();
                    var tipoport = ListTypePrint.FirstOrDefault(a => a.Value == tipo);
                    if (tipoport != null)
                        _typePrintSelected = tipoport;
                }
                return _typePrintSelected;
            }
            set
            {
                _typePrintSelected = value;
                if (_typePrintSelected != null)
                {
                    SettingFileStatic.Config_DigitalWallet_TipoImpressao = int.Parse(_typePrintSelected.Value.ToString());
                    OnPropertyChanged(nameof(SettingFileStatic));
                    // Where printers come from depends on the communication type, so the printer
                    // list is rebuilt for the type just stored.
                    ListaImpressoras();
                }
            }
        }
        #endregion

        #region Listas
        /// <summary>
        /// Each list is replaced with a new instance and then announced, so bindings pick up the
        /// replacement rather than in-place edits.
        /// </summary>
        public List<Proxy_ListItem> ListCompanies { get; set; }

        public List<Proxy_ListItem> ListServices { get; set; }

        public List<Proxy_ListItem> ListPortPinpad { get; set; }

        public List<Proxy_ListItem> ListPrint { get; set; }

        public List<Proxy_ListItem> ListTypePrint { get; set; }

        public List<Proxy_ListItem> ListVersionDll { get; set; }
        #endregion

        /// <summary>
        /// eServiceOrApp decides which tabs appear: most service tabs need both their Service_ flag
        /// and Service mode, while the Boleto, TankMonitor and UpdateService tabs are always
        /// collapsed.
        /// </summary>
        public VmProperties(enum_ServiceOrApp eServiceOrApp)
        {
            Tab_DFe = (SettingFileStatic.Service_DFe && eServiceOrApp == enum_ServiceOrApp.Service) ? Visibility.Visible : Visibility.Collapsed;
            OnPropertyChanged(nameof(Tab_DFe));

            Tab_SuperManager = (SettingFileStatic.Service_SuperManager && eServiceOrApp == enum_ServiceOrApp.Service) ? Visibility.Visible : Visibility.Collapsed;
            OnPropertyChanged(nameof(Tab_SuperManager));

            Tab_Boleto = Visibility.Collapsed;
            OnPropertyChanged(nameof(Tab_Boleto));

            Tab_TankMonitor = Visibility.Collapsed;
            OnPropertyChanged(nameof(Tab_TankMonitor));

            Tab_UpdateService = Visibility.Collapsed;
            OnPropertyChanged(nameof(Tab_UpdateService));

            Tab_SyncService = (SettingFileStatic.Service_SyncService && eServiceOrApp == enum_ServiceOrApp.Service) ? Visibility.Visible : Visibility.Collapsed;
            OnPropertyChanged(nameof(Tab_SyncService));

            // Visible in App mode, or when App_DigitalWallet is set and the mode is anything other
            // than Service. In Service mode it is always collapsed.
            Tab_DigitalWallet = (eServiceOrApp == enum_ServiceOrApp.App || (SettingFileStatic.App_DigitalWallet && eServiceOrApp != enum_ServiceOrApp.Service)) ? Visibility.Visible : Visibility.Collapsed;
            OnPropertyChanged(nameof(Tab_DigitalWallet));

            Tab_BackupManager = (SettingFileStatic.Service_BackupManager && eServiceOrApp == enum_ServiceOrApp.Service) ? Visibility.Visible : Visibility.Collapsed;
            OnPropertyChanged(nameof(Tab_BackupManager));

            Tab_Mobile = (SettingFileStatic.Service_Mobile && eServiceOrApp == enum_ServiceOrApp.Service) ? Visibility.Visible : Visibility.Collapsed;
            OnPropertyChanged(nameof(Tab_Mobile));

            Cbo_SelecaoFile = SettingFileStatic.Config_Sync_Service == (int)enum_Sync_TypeService.File ? Visibility.Visible : Visibility.Collapsed;
            OnPropertyChanged(nameof(Cbo_SelecaoFile));

            Cbo_SelecaoWs = SettingFileStatic.Config_Sync_Service == (int)enum_Sync_TypeService.WS ? Visibility.Visible : Visibility.Collapsed;
            OnPropertyChanged(nameof(Cbo_SelecaoWs));

            // The domain tab is enabled in debug builds or when the machine's DNS domain contains
            // "FenteDex". The match is case-sensitive.
            IsDominioTs = IsDebug || IPGlobalProperties.GetIPGlobalProperties().DomainName.Contains("FenteDex");
            OnPropertyChanged(nameof(IsDominioTs));


            // Every list is filled from the current settings so that the lazy selection getters
            // can find their saved items when the view first binds.
            ListaTiposComunicacaoImpressoras();
            ListaImpressoras();
            ListaVersoesDll();
            ListaEmpresas();
            ListaServicos();
            ListaPortsPinpad();
        }

        /// <summary>
        /// The cursor switches to Wait and is restored in finally, whether the save succeeds or
        /// throws.
        /// </summary>
        protected override void _save()
        {
            try
            {
                Cursor = Cursors.Wait;
                OnPropertyChanged(nameof(Cursor));
                // Raised before saving so that bindings on SettingFileView read the current
                // values.
                OnPropertyChanged(nameof(SettingFileView));
                using (ContextModel c = GetContextModel(enum_NotMappedEFCore.None))
                {
                    Console.Write(SettingFileView.Config_Mobile_PortaWs);
                    // The connection check comes before the settings file is written, so nothing
                    // is saved when the database cannot be reached. Every exception in this block
                    // ends up as an ErrorHandlingMessage carrying its message text.
                    if (!c.Database.CanConnect()) throw new Exception("Não foi aberta a conexão com o banco de dados...");

                    // The screen edits every section, so all of them are saved.
                    if (SettingFile_Save(enum_ServiceOrApp.All))
                    {
                        // The success notice shows the server and database names taken from the
                        // saved credentials.
                        Messenger.Default.Send(new NotificationMessage($"Salvo com Sucesso!\nServidor: {SettingFileStatic.Cred_ServerName}\nBanco de dados: {SettingFileStatic.Cred_Database}"), this);

                        // The firewall step runs only after a successful save, and only when the
                        // mobile service is enabled, using its configured port.
                        if (SettingFileStatic.Service_Mobile)
                            ReleaseFirewall(SettingFileStatic.Config_Mobile_PortaWs, "Serviço - Mobile");
                    }
                    else throw new Exception("Não foi possivel salvar arquivo de configuração...");
                }
            }
            catch (Exception ex) { Messenger.Default.Send(new ErrorHandlingMessage(ex.Message, "Ops! Ocorreu um erro em sua solicitação."), this); }
            finally
            {
                Cursor = Cursors.Arrow;
                OnPropertyChanged(nameof(Cursor));
            }
        }
        /// <summary>
        /// Does nothing for ports of 0 or less. When CheckPort returns true, any existing rule for
        /// the port is removed and the port is opened again, and a notice is sent. Failures in that
        /// step are swallowed with no message. When CheckPort returns false, an "in use" error
        /// message is sent instead.
        /// </summary>
        private void ReleaseFirewall(Int32 port, string app)
        {
            if (port > 0)
            {
                if (WindowsFirewallHelper.CheckPort(port))
                {
                    try
                    {
                        WindowsFirewallHelper.RemoveRule(port);
                        WindowsFirewallHelper.OpenPort(port);
                        Messenger.Default.Send(new NotificationMessage($"Porta ({port}) do ({app}) adicionada no Firewall!"), this);
                    }
                    catch { }
                }
                else
                {
                    Messenger.Default.Send(new ErrorHandlingMessage($"Porta ({port}) do ({app}) em uso!", "FenteDex"), this);
                    return;
                }
            }
        }
        #region AUXILIARES
        /// <summary>
        /// Builds one item per enum value: Text comes from the Display attribute and Value is the
        /// numeric value as a string. A value whose attribute lookup throws is skipped.
        /// </summary>
        private void ListaVersoesDll()
        {
            ListVersionDll = new List<Proxy_ListItem>();
            foreach (var item in Enum.GetValues(typeof(enum_Pos_VersionPTI)))
            {
                try { ListVersionDll.Add(new Proxy_ListItem(((enum_Pos_VersionPTI)item).GetAtt_Display(), ((int)item).ToString())); }
                catch { }
            }
            OnPropertyChanged(nameof(ListVersionDll));
        }
        /// <summary>
        /// Same pattern as the DLL version list, but the Text comes from each value's description.
        /// </summary>
        private void ListaTiposComunicacaoImpressoras()
        {
            ListTypePrint = new List<Proxy_ListItem>();
            foreach (var item in Enum.GetValues(typeof(enum_TypePrinter)))
            {
                try { ListTypePrint.Add(new Proxy_ListItem(((enum_TypePrinter)item).GetEnumDescription(), ((int)item).ToString())); }
                catch { }
            }
            OnPropertyChanged(nameof(ListTypePrint));
        }

        /// <summary>
        /// Value is a running index (0, 1, 2…) in enumeration order, so it is only a position. Any
        /// type not handled below leaves the list empty.
        /// </summary>
        private void ListaImpressoras()
        {
            ListPrint = new List<Proxy_ListItem>();
            int total = 0;

            switch (SettingFileStatic.Config_DigitalWallet_TipoImpressao)
            {
                case (int)enum_TypePrinter.Usb_Raw:
                    // Installed printers are listed by name.
                    foreach (String printer in PrinterSettings.InstalledPrinters)
                        try { ListPrint.Add(new Proxy_ListItem(printer, (total++).ToString())); }
                        catch { }
                    break;

                case (int)enum_TypePrinter.Serial:
                    // Serial port names come from the operating system, for example "COM1".
                    foreach (string port in SerialPort.GetPortNames())
                        try { ListPrint.Add(new Proxy_ListItem(port, (total++).ToString())); }
                        catch { }
                    break;

                case (int)enum_TypePrinter.Network:
                    // Network entries are the formatted "address [ HOST ]" strings built by
                    // GetAllHostNames.
                    foreach (var item in GetAllHostNames())
                        try { ListPrint.Add(new Proxy_ListItem(item, (total++).ToString())); }
                        catch { }
                    break;
            }
            OnPropertyChanged(nameof(ListPrint));
        }

        /// <summary>
        /// Lists every integration company value. Its Value strings are what CompanieSelected
        /// matches and parses.
        /// </summary>
        private void ListaEmpresas()
        {
            ListCompanies = new List<Proxy_ListItem>();
            foreach (var item in Enum.GetValues(typeof(enum_Sync_CompanyIntegration)))
            {
                try { ListCompanies.Add(new Proxy_ListItem(((enum_Sync_CompanyIntegration)item).GetEnumDescription(), ((int)item).ToString())); }
                catch { }
            }
            OnPropertyChanged(nameof(ListCompanies));
        }

        /// <summary>
        /// A fixed set of eleven entries, from "AUTO_USB" at 0 through "COM_10" at 10. These items
        /// are built from ints, not strings, and selection uses only Text.
        /// </summary>
        private void ListaPortsPinpad()
        {
            ListPortPinpad = new List<Proxy_ListItem>();
            ListPortPinpad.AddRange(new List<Proxy_ListItem>()
            {
                new Proxy_ListItem("AUTO_USB", 0),
                new Proxy_ListItem("COM_01", 1),
                new Proxy_ListItem("COM_02", 2),
                new Proxy_ListItem("COM_03", 3),
                new Proxy_ListItem("COM_04", 4),
                new Proxy_ListItem("COM_05", 5),
                new Proxy_ListItem("COM_06", 6),
                new Proxy_ListItem("COM_07", 7),
                new Proxy_ListItem("COM_08", 8),
                new Proxy_ListItem("COM_09", 9),
                new Proxy_ListItem("COM_10", 10)
            });
            OnPropertyChanged(nameof(ListPortPinpad));
        }

        /// <summary>
        /// The available services depend on the stored company. The first case offers three
        /// services, the second offers File and WS, and any other company gets an empty list, which
        /// leaves ServiceSelected with nothing to match.
        /// </summary>
        private void ListaServicos()
        {
            ListServices = new List<Proxy_ListItem>();
            switch (SettingFileStatic.Config_Sync_Companie)
            {
                case (int)enum_Sync_CompanyIntegration.BeltaDex:
                    ListServices.Add(new Proxy_ListItem(enum_Sync_TypeService.File.GetEnumDescription(), ((int)enum_Sync_TypeService.File).ToString()));
                    ListServices.Add(new Proxy_ListItem(enum_Sync_TypeService.DashBoard.GetEnumDescription(), ((int)enum_Sync_TypeService.DashBoard).ToString()));
                    ListServices.Add(new Proxy_ListItem(enum_Sync_TypeService.BrasilBestTaxi.GetEnumDescription(), ((int)enum_Sync_TypeService.BrasilBestTaxi).ToString()));
                    break;

                case (int)enum_Sync_CompanyIntegration.Sankhya:
                    ListServices.Add(new Proxy_ListItem(enum_Sync_TypeService.File.GetEnumDescription(), ((int)enum_Sync_TypeService.File).ToString()));
                    ListServices.Add(new Proxy_ListItem(enum_Sync_TypeService.WS.GetEnumDescription(), ((int)enum_Sync_TypeService.WS).ToString()));
                    break;
            }
            OnPropertyChanged(nameof(ListServices));
        }

        /// <summary>
        /// Lists this machine's own IPv4 addresses that share the first two octets of its first
        /// IPv4 address, with each entry labelled by its host name.
        /// </summary>
        private List<string> GetAllHostNames()
        {
            List<string> ListReturn = new List<string>();

            IPAddress[] ipAddresses = Dns.GetHostAddresses(Dns.GetHostName());
            // If the host has no IPv4 address, defaultIP is null and an empty list is returned.
            IPAddress defaultIP = Dns.GetHostEntry(Dns.GetHostName())?.AddressList?.FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
            if (defaultIP != null)
            {
                var ipDef = defaultIP.ToString().Split('.');
                var IpCheck = ipDef[0] + "." + ipDef[1] + ".";
                foreach (var ipAddress in ipAddresses.Where(a => a.ToString().StartsWith(IpCheck)).ToList())
                {
                    if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        // This does a reverse DNS lookup for each address and can be slow or
                        // throw. An address whose lookup fails is left out of the list.
                        string hostName;
                        try { hostName = Dns.GetHostEntry(ipAddress).HostName.ToLower(); }
                        catch (System.Net.Sockets.SocketException) { continue; }
                        if (!ListReturn.Contains(hostName))
                            ListReturn.Add($"{ipAddress} [ {hostName.ToUpper()} ]");
                    }
                }
            }
            return ListReturn;
        }

        private void _DFe_SelectXmlStorePath()
        {
            // If the dialog is cancelled, the stored path stays as it was.
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SettingFileStatic.Config_Dfe_PastaXml = dlg.SelectedPath;
                // The change is raised for SettingFileView so that its bindings show the new
                // folder.
                OnPropertyChanged(nameof(SettingFileView));
            }
        }

        /// <summary>
        /// Sends a new Messenger object under the "_DFe_Tools" token. Delivery through
        /// Messenger.Default is synchronous, so the AppStarting cursor stays on while the
        /// registered handlers run.
        /// </summary>
        private void _DFe_Tools()
        {
            Cursor = Cursors.AppStarting;
            OnPropertyChanged(nameof(Cursor));
            Messenger.Default.Send(new Messenger(), "_DFe_Tools");
            Cursor = Cursors.Arrow;
            OnPropertyChanged(nameof(Cursor));
        }

        /// <summary>
        /// Same token-message pattern, using the "_SuperManager_AjusteEncerrante" token.
        /// </summary>
        private void _SuperManager_AjusteEncerrante()
        {
            Cursor = Cursors.AppStarting;
            OnPropertyChanged(nameof(Cursor));
            Messenger.Default.Send(new Messenger(), "_SuperManager_AjusteEncerrante");
            Cursor = Cursors.Arrow;
            OnPropertyChanged(nameof(Cursor));
        }

        /// <summary>
        /// Same token-message pattern, using the "_SuperManager_AssistenteArquivo" token.
        /// </summary>
        private void _SuperManager_AssistenteArquivo()
        {
            Cursor = Cursors.AppStarting;
            OnPropertyChanged(nameof(Cursor));
            Messenger.Default.Send(new Messenger(), "_SuperManager_AssistenteArquivo");
            Cursor = Cursors.Arrow;
            OnPropertyChanged(nameof(Cursor));
        }

        /// <summary>
        /// Stores the import folder for sync. Cancelling leaves the setting unchanged.
        /// </summary>
        private void _Sync_SearchFileImport()
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SettingFileStatic.Config_Sync_FilesImport = dlg.SelectedPath;
                OnPropertyChanged(nameof(SettingFileView));
            }
        }

        /// <summary>
        /// Stores the export folder for sync. Cancelling leaves the setting unchanged.
        /// </summary>
        private void _Sync_SearchFileExport()
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SettingFileStatic.Config_Sync_FilesExport = dlg.SelectedPath;
                OnPropertyChanged(nameof(SettingFileView));
            }
        }

        /// <summary>
        /// Same token-message pattern, using the "_Backup_AjusteBackup" token. The cursor returns
        /// to Arrow after Send returns.
        /// </summary>
        private void _Backup_AjusteBackup()
        {
            Cursor = Cursors.AppStarting;
            OnPropertyChanged(nameof(Cursor));
            Messenger.Default.Send(new Messenger(), "_Backup_AjusteBackup");
            Cursor = Cursors.Arrow;
            OnPropertyChanged(nameof(Cursor));
        }
        #endregion

    }
}
