/*
 * Main window of the backup manager. It fills the controls from the shared
 * backupBase.fileConfiguration and stops the backup Windows service while the window is open. It
 * enables or disables groups of controls through write-only state properties for busy, maintenance
 * and editing modes. The constructor builds the controls first, then runs InitializeForm, which
 * checks for SQL Server and records the executable path in the configuration. InitializeForm then
 * stops the service and loads the backup and cloud settings. A background timer fires every four
 * hours; if forced closure is configured, it starts the service when it is stopped and ends the
 * process.
 */
using MetroFramework.Forms;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FenteDex.BackupManager.ViewModel;
using FenteDex.BackupManager.ViewModel.Events;
using System.Threading;
using System.ServiceProcess;
using MetroFramework;
using System.Diagnostics;
using System.Security.Principal;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.BackupManager.ContextModel;
using FenteDex.Framework.Security;
using System.Data.Entity;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using System.Data.SqlClient;
using FenteDex.BackupManager.ContextModel.Enums;
using FenteDex.BackupManager.ViewModel.Database;
using FenteDex.BackupManager.ViewModel.Database.Enums;
using FenteDex.BackupManager.ViewModel.Events.Enums;
using MetroFramework.Controls;

namespace FenteDex.BackupManager.View
{
    public partial class Main : MetroForm
    {
        /// <summary>
        /// Kept as a field so the timer created in the constructor stays reachable for as long as
        /// the form exists.
        /// </summary>
        private System.Threading.Timer _autoClose = null;
        /// <summary>
        /// Backing field for backupBase. Its fileConfiguration holds the settings that nearly every
        /// method here reads, saves or reloads.
        /// </summary>
        BackupBase _backupBase = null;
        /// <summary>
        /// Created on the first get. Assigning null makes the next get create a new instance, which
        /// discards any configuration changes that were not saved.
        /// </summary>
        BackupBase backupBase
        {
            get
            {
                if (_backupBase == null)
                    _backupBase = new BackupBase();

                return _backupBase;
            }
            set
            {
                _backupBase = value;
            }
        }
        /// <summary>
        /// The lazily created TreatmentsDatabase, TreatmentsFiles and TreatmentsOthers helpers
        /// below follow the same create-on-first-get pattern as backupBase.
        /// </summary>
        TreatmentsDatabase _treatmentsDatabase = null;
        TreatmentsDatabase treatmentsDatabase
        {
            get
            {
                if (_treatmentsDatabase == null)
                    _treatmentsDatabase = new TreatmentsDatabase();

                return _treatmentsDatabase;
            }
            set
            {
                _treatmentsDatabase = value;
            }
        }
        TreatmentsFiles _treatmentsFiles = null;
        TreatmentsFiles treatmentsFiles
        {
            get
            {
                if (_treatmentsFiles == null)
                    _treatmentsFiles = new TreatmentsFiles();

                return _treatmentsFiles;
            }
            set
            {
                _treatmentsFiles = value;
            }
        }
        TreatmentsOthers _treatmentsOthers = null;
        TreatmentsOthers treatmentsOthers
        {
            get
            {
                if (_treatmentsOthers == null)
                    _treatmentsOthers = new TreatmentsOthers();

                return _treatmentsOthers;
            }
            set
            {
                _treatmentsOthers = value;
            }
        }

        private IContainer components = null;
        /// <summary>
        /// These designer-created controls are switched on and off in groups by the write-only
        /// state properties further down.
        /// </summary>
        private MetroUserControl metroUserControl1;
        private MetroTabControl tabControl;
        private MetroTabPage tbPrincipal;
        private MetroTabPage tbBackup;
        private FolderBrowserDialog folderBrowserDialog1;
        private ServiceController serviceController1;
        private MetroPanel metroPanelPrincipal;
        private MetroTile tileDisplay;
        private MetroLabel lblMessageBackup;
        private MetroLabel metroLabel25;
        private MetroLabel lblTimeTotal;
        private MetroLabel metroLabel24;
        private MetroLabel lblNextBackup;
        private MetroLabel metroLabel23;
        private MetroLabel lblLastBackup;
        private MetroLabel metroLabel21;
        private MetroLabel lblStatusBackup;
        private MetroTile tileBackup;
        private MetroLabel lblPathBackup;
        private MetroLabel lblDatabase;
        private MetroLabel lblServerDatabase;
        private MetroLabel lblPathBackupText;
        private MetroLabel metroLabel4;
        private MetroLabel metroLabel3;
        private MetroTile tileCompany;
        private MetroLabel lblCompanyCNPJ;
        private MetroLabel lblCompanyName;
        private MetroLabel metroLabel2;
        private MetroLabel metroLabel1;
        private MetroTabPage tbAbout;
        private MetroTile tileAbout;
        private MetroLabel lblVersion;
        private MetroLabel metroLabel9;
        private MetroLabel metroLabel26;
        private TabPage tbCloud;
        private MetroTile metroTile2;
        private MetroButton btnCloudCancel;
        private MetroButton btnCloudEdit;
        private MetroButton btnCloudSave;
        private MetroTile metroTile1;
        private MetroComboBox cbSizeFile;
        private MetroLabel metroLabel31;
        private MetroToggle ToggleActiveCloud;
        private MetroLabel metroLabel30;
        private MetroButton btnForceClosing;
        private MetroTile tileAction;
        private MetroButton btnUpload;
        private MetroButton btnPathBackup;
        private MetroButton btnBackup;
        private MetroProgressSpinner metroProgressSpinner1;
        private MetroToggle ToggleOnlyBeltaDex;
        private MetroPanel metroPanel3;
        private MetroTile metroTile10;
        private TextBox txtEmail3;
        private TextBox txtEmail2;
        private TextBox txtEmail1;
        private MetroLabel metroLabel17;
        private MetroLabel metroLabel16;
        private MetroLabel metroLabel15;
        private MetroTile metroTile9;
        private MetroButton btnCancel;
        private MetroButton btnEdit;
        private MetroButton btnSave;
        private MetroTile metroTile7;
        private MetroPanel metroPanel4;
        private MetroLabel metroLabel20;
        private MetroLabel metroLabel8;
        private MaskedTextBox txtHourIndex;
        private MetroToggle toggleIndex;
        private MetroPanel metroPanel1;
        private MetroLabel metroLabel32;
        private MetroLabel txtTextoNovoMestre;
        private MetroLabel metroLabel29;
        private MetroRadioButton rbDias;
        private MetroRadioButton rbPercentage;
        private MetroButton btnReactiveMaster;
        private MetroLabel metroLabel19;
        private MetroToggle toggleDiff;
        private MetroPanel metroPanel2;
        private MaskedTextBox txtInterval;
        private MaskedTextBox txtFixedHour;
        private MetroRadioButton rbInterval;
        private MetroRadioButton rbFixedHour;
        private MetroTile metroTile6;
        private ComboBox cbDriverLetter;
        private MetroLabel metroLabel28;
        private TextBox txtPathIP;
        private MetroButton btnPathIP;
        private MetroLabel metroLabel22;
        private TextBox txtDatabase;
        private TextBox txtPassDatabase;
        private TextBox txtUserDatabase;
        private TextBox txtServerDatabase;
        /// <summary>
        /// txtPathBackup is a ListBox, so it holds several backup paths rather than a single text
        /// value.
        /// </summary>
        private ListBox txtPathBackup;
        private MetroLabel metroLabel18;
        private MetroButton btnDelPath;
        private MetroButton btnAddPath;
        private MetroLabel metroLabel7;
        private MetroButton btnDatabase;
        private MetroLabel metroLabel6;
        private MetroButton btnServer;
        private MetroLabel metroLabel11;
        private MetroLabel metroLabel12;
        private MetroLabel metroLabel13;
        private System.Windows.Forms.Timer timer1;
        private MetroLabel metroLabel33;
        private MetroLabel metroLabel14;
        private MetroLabel lblTimeCompaction;
        private MetroLabel lblTimeBackup;
        private MetroLabel lblTimeUpload;
        private MetroLabel metroLabel34;
        private MetroLabel lblUltimoMestre;
        private MetroLabel metroLabel35;
        private MetroLabel lblNextIndice;
        private MetroLabel metroLabel37;
        private MetroLabel lblLastIndice;
        private MetroLabel metroLabel36;
        private MetroLabel metroLabel38;
        private MetroLabel metroLabel40;
        private MetroLabel lblDifferentialLenght;
        private MetroLabel lblMasterLenght;
        private MetroLabel metroLabel39;
        private MetroLabel lblFreeSpace;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private MetroLabel lblLastDiffDb;
        private MetroLabel metroLabel42;
        private MetroLabel lblLastBackupDB;
        private MetroLabel metroLabel43;
        private MetroLabel lblCreateDate;
        private MetroLabel metroLabel41;
        private MetroLabel metroLabel48;
        private MetroLabel metroLabel47;
        private MetroLabel metroLabel50;
        private MetroLabel metroLabel49;
        private MetroLabel lblIndexSpace;
        private MetroLabel lblSpaceAvailable;
        private MetroLabel lblDataSpaceUsage;
        private MetroLabel lblVersionSql;
        private MetroProgressBar progressBar1;
        private MetroPanel metroPanel5;
        private MetroToggle toggleShrink;
        private MetroLabel metroLabel27;
        private TabPage tbManutencao;
        private MetroTile metroTile3;
        private MetroButton metroButton3;
        private MetroButton metroButton2;
        private MetroButton metroButton1;
        private MetroButton metroButton5;
        private MetroButton metroButton4;
        private MetroComboBox cbDatabaseList;
        private MetroFramework.Components.MetroToolTip metroToolTip1;
        private MetroLabel metroLabel44;
        private NumericUpDown nuQuantityBackup;
        private NumericUpDown nuValorNovoMestre;
        private MetroLabel lblUltimoUpload;
        private MetroLabel metroLabel46;
        private MetroButton metroButton6;
        private MetroTile metroTile4;
        private MetroComboBox cbCompress;
        private MetroTextBox txtPasswordNetwork;
        private MetroLabel metroLabel51;
        private MetroTextBox txtUserNetwork;
        private MetroLabel metroLabel45;
        private MetroTile metroTile8;
        private MetroLabel metroLabel56;
        private MetroTextBox txtPortaProxy;
        private MetroTextBox txtSenhaProxy;
        private MetroTextBox txtUsuarioProxy;
        private MetroLabel metroLabel55;
        private MetroLabel metroLabel54;
        private MetroTextBox txtEnderecoProxy;
        private MetroLabel metroLabel53;
        private MetroLabel lblSqlServer;
        private MetroLabel lblFramework;
        private MetroLabel lblSistema;
        private MetroLabel metroLabel58;
        private MetroLabel metroLabel57;
        private MetroLabel metroLabel52;
        private MetroLabel metroLabel5;
        private MetroToggle ToggleProxy;
        private MetroLabel metroLabel10;

        private bool IsProcessing { get; set; }
        /// <summary>
        /// Write-only busy switch for backup or upload work. It has no getter, so the current busy
        /// state has to be judged from the controls themselves.
        /// </summary>
        private bool DBBackupOrUploadActivity
        {
            set
            {
                // One chained assignment disables navigation, the main panel and every tile while
                // value is true. It re-enables them all when value is false.
                tabControl.Enabled =
                metroPanelPrincipal.Enabled =
                tileCompany.Enabled =
                tileBackup.Enabled =

                tileDisplay.Enabled =
                tileAbout.Enabled = tileAction.Enabled = !value;

                // The action buttons and both Edit buttons follow the same rule, so settings
                // cannot be edited while a job is running.
                btnBackup.Enabled =
                btnPathBackup.Enabled =
                btnUpload.Enabled = 
                btnEdit.Enabled =
                btnCloudEdit.Enabled = !value;
                // The force-close button is the opposite of the others: it is visible only while
                // busy.
                btnForceClosing.Visible = value;

                lblStatusBackup.UseCustomForeColor =
                metroProgressSpinner1.Spinning =
                metroProgressSpinner1.Visible = value;
                // The colour is set to white in both states. UseCustomForeColor, which follows
                // value, decides whether that colour is actually used.
                lblStatusBackup.ForeColor = Color.White;

                // Busy starts timer1. Idle stops it and restores the display in the order shown
                // below.
                if (value)
                {
                    timer1.Start();
                }
                else
                {
                    // The indeterminate mode is turned off before the bar is reset to 0. Then the
                    // configuration labels are reloaded and the waiting status message is shown.
                    SetIndeterminateProgressBar(false);
                    timer1.Stop();
                    progressBar1.Value = 0;
                    LoadInformationBackupConfigurations();
                    ShowStatusMessage(tipoMensagemEnum.Aguardando);
                }
            }
        }
        /// <summary>
        /// Write-only maintenance switch. It shows the wait cursor and disables the database list
        /// and the maintenance buttons while value is true.
        /// </summary>
        private bool DBMaintenanceActivity
        {
            set
            {
                Cursor.Current = value ? Cursors.WaitCursor : Cursors.Default;

                metroButton2.Enabled =
                metroButton3.Enabled = !value;

                cbDatabaseList.Enabled =
                metroButton1.Enabled =
                metroButton4.Enabled =
                metroButton5.Enabled = !value;
            }
        }
        /// <summary>
        /// Write-only edit mode for the cloud settings tab. value true unlocks editing, and
        /// btnCloudEdit always takes the opposite state.
        /// </summary>
        private bool BckCloudManagementConfigurationsEdit
        {
            set
            {
                ToggleActiveCloud.Enabled = btnCloudSave.Enabled = btnCloudCancel.Enabled = ToggleOnlyBeltaDex.Enabled = ToggleProxy.Enabled =  value;
                // The proxy fields unlock only in edit mode with ToggleProxy checked. The toggle's
                // state is read at the moment of assignment, so later changes to the toggle do not
                // re-evaluate this.
                txtEnderecoProxy.Enabled = txtPortaProxy.Enabled = txtUsuarioProxy.Enabled = txtSenhaProxy.Enabled = (value && ToggleProxy.Checked);
                // The file-size choice stays locked once NextFileCloud is above zero. For example,
                // NextFileCloud = 3 keeps cbSizeFile disabled even when value is true.
                cbSizeFile.Enabled = (value && !(backupBase.fileConfiguration.NextFileCloud > 0));
                btnCloudEdit.Enabled = !value;
            }
        }
        /// <summary>
        /// Write-only edit mode for the backup settings. The long chained assignment enables or
        /// disables every plain input and tile together.
        /// </summary>
        private bool BckManagementConfigurationsEdit
        {
            set
            {
                txtServerDatabase.Enabled = txtUserDatabase.Enabled = txtPassDatabase.Enabled = txtDatabase.Enabled = txtPathBackup.Enabled = nuQuantityBackup.Enabled =
                btnServer.Enabled = btnDatabase.Enabled = btnAddPath.Enabled = btnDelPath.Enabled = txtEmail1.Enabled = txtEmail2.Enabled = txtEmail3.Enabled =
                txtPathIP.Enabled = btnPathIP.Enabled = btnSave.Enabled = btnCancel.Enabled = toggleIndex.Enabled = toggleDiff.Enabled = toggleShrink.Enabled = 
                btnReactiveMaster.Enabled = cbDriverLetter.Enabled = cbCompress.Enabled = txtUserNetwork.Enabled = txtPasswordNetwork.Enabled = metroTile4.Enabled = metroTile6.Enabled =
                metroTile7.Enabled = metroTile10.Enabled = value;

                // The new-master options follow both edit mode and the differential toggle. With
                // toggleDiff unchecked they stay disabled while editing.
                rbDias.Enabled = rbPercentage.Enabled = nuValorNovoMestre.Enabled = value && toggleDiff.Checked;
                // The schedule choice is locked while cloud backup is active. This reads
                // ToggleActiveCloud from the cloud tab as it stands when the property is set.
                rbFixedHour.Enabled = rbInterval.Enabled = value && !ToggleActiveCloud.Checked;
                // Worked case: value true, rbFixedHour checked and cloud off gives an enabled
                // txtFixedHour. The same with cloud on leaves it disabled.
                txtFixedHour.Enabled = value && rbFixedHour.Checked && !ToggleActiveCloud.Checked;
                txtInterval.Enabled = value && rbInterval.Checked && !ToggleActiveCloud.Checked;
                // The index hour is editable only in edit mode with toggleIndex checked.
                txtHourIndex.Enabled = value && toggleIndex.Checked;
                btnEdit.Enabled = !value;
            }
        }
        /// <summary>
        /// InitializeComponent must run before InitializeForm, because InitializeForm reads and
        /// writes the designer controls.
        /// </summary>
        public Main()
        {
            InitializeComponent();
            InitializeForm();
            // A due time and period of 14400000 ms equal four hours. The callback first runs four
            // hours after start-up, then every four hours, on a thread-pool thread rather than the
            // UI thread.
            _autoClose = new System.Threading.Timer(AutoCloseForm, null, 14400000, 14400000);
        }
        /// <summary>
        /// Acts only when ForceProgramClosure is non-null and true; otherwise the tick does
        /// nothing. Once active, the process always exits with code 0, whether or not the service
        /// start succeeded.
        /// </summary>
        private void AutoCloseForm(object state)
        {
            if (backupBase.fileConfiguration.ForceProgramClosure != null)
            {
                if (backupBase.fileConfiguration.ForceProgramClosure.Value)
                {
                    try
                    {
                        // Refresh is needed because ServiceController caches Status, which would
                        // otherwise still show the stopped state recorded when the form opened.
                        serviceController1.Refresh();

                        if (serviceController1.Status.Equals(ServiceControllerStatus.Stopped))
                        {
                            serviceController1.Start();
                        }
                    }
                    catch
                    {
                        // A failed start is reported, but the exit below still happens.
                        MessageBox.Show("Não foi possivel iniciar o serviço do backup. Verifique o log para mais informações.");
                    }

                    Environment.Exit(0);
                }
            }
        }
        /// <summary>
        /// Reads the company name and CNPJ from the customer database into the configuration and
        /// the labels. It returns true only when an Empresa row was found. Any exception is written
        /// to the event log and the method returns false.
        /// </summary>
        private bool GetCustomerInfoFromTPDB()
        {
            bool result = false;

            try
            {
                // txtDatabase may hold several names separated by ';'. For example,
                // "Alpha;BeltaDex_X" splits into "Alpha" and "BeltaDex_X".
                var txtDatabaseArray = txtDatabase.Text.Split(';');
                // Uses the first ';'-separated entry containing "BeltaDex", otherwise the first
                // containing "TechConv". The match is case-sensitive. If neither is found, nothing
                // is written and the method returns false.
                string database = txtDatabaseArray.Where(item => item.Contains("BeltaDex")).FirstOrDefault();
                if (database == null)
                {
                    database = txtDatabaseArray.Where(item => item.Contains("TechConv")).FirstOrDefault();
                }

                if (database != null)
                {
                    // The app settings are updated from the server, user and password text boxes
                    // before the DBModel context below is opened.
                    treatmentsOthers.UpdateAppSettings(txtServerDatabase.Text, txtUserDatabase.Text, txtPassDatabase.Text, database ?? txtDatabase.Text.Replace(";", ""));

                    using (var entities = new DBModel())
                    {
                        // Reads without change tracking. With no ordering, the first row is
                        // whichever row the database returns first.
                        var emp = entities.Empresa.AsNoTracking().FirstOrDefault();
                        if (emp != null)
                        {
                            backupBase.fileConfiguration.CompanyName = emp.Fantasia;
                            backupBase.fileConfiguration.CompanyCnpj = emp.CNPJ;
                            // The company data is saved to the configuration file before the
                            // labels are refreshed. The labels show an empty string instead of
                            // null.
                            backupBase.fileConfiguration.Save();

                            lblCompanyName.Text = backupBase.fileConfiguration.CompanyName ?? "";
                            lblCompanyCNPJ.Text = backupBase.fileConfiguration.CompanyCnpj ?? "";

                            // Overwrites whatever is in the first e-mail field with the company's
                            // e-mail.
                            txtEmail1.Text = emp.EMail;

                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EvtLog.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
            }

            return result;
        }
        /// <summary>
        /// Start-up sequence run once from the constructor.
        /// </summary>
        void InitializeForm()
        {
            // When no SQL Server installation is detected, the window title is extended with a
            // warning, but start-up continues.
            if (!treatmentsDatabase.IsHasSQLServerInstalled())
                Text = Text + " (SQL SERVER NÃO INSTALADO!!!)";

            // The running executable's path is stored and saved only when it differs from the
            // stored value, so an unchanged path causes no write.
            if (string.IsNullOrEmpty(backupBase.fileConfiguration.CaminhoArqProgramas) || backupBase.fileConfiguration.CaminhoArqProgramas != Application.ExecutablePath)
            {
                backupBase.fileConfiguration.CaminhoArqProgramas = Application.ExecutablePath;
                backupBase.fileConfiguration.Save();
            }

            // The service is stopped first, then both settings groups are loaded. The window ends
            // on the main tab, and the action buttons are enabled last, based on the configured
            // flag.
            InitializeForm_ServiceController();
            LoadInformationBackupConfigurations();
            LoadInformationBackupCloudConfigurations();

            tabControl.ShowTab(tbPrincipal);
            InitializeForm_EnabledControls();
        }
        /// <summary>
        /// The action and maintenance buttons, including the database list, are usable only when
        /// ConfiguredSystem is true. Otherwise all of them stay disabled.
        /// </summary>
        void InitializeForm_EnabledControls()
        {
            btnPathBackup.Enabled = btnUpload.Enabled = btnBackup.Enabled = cbDatabaseList.Enabled = metroButton6.Enabled = metroButton5.Enabled = metroButton4.Enabled = metroButton3.Enabled = metroButton2.Enabled =
                metroButton1.Enabled = backupBase.fileConfiguration.ConfiguredSystem;
        }
        /// <summary>
        /// Points the controller at the FenteDex.BackupManager service on this machine. The service
        /// is not stopped when a debugger is attached.
        /// </summary>
        void InitializeForm_ServiceController()
        {
            serviceController1.MachineName = Environment.MachineName;
            serviceController1.ServiceName = "FenteDex.BackupManager";
            serviceController1.Refresh();
            if (!Debugger.IsAttached)
            {
                try
                {
                    if (serviceController1.Status.Equals(ServiceControllerStatus.Running))
                    {
                        serviceController1.Stop();
                        // WaitForStatus without a timeout blocks start-up until the service
                        // reports Stopped.
                        serviceController1.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                }
                catch
                {
                    // A failure to stop only shows a warning, and the form keeps loading.
                    MessageBox.Show("Não foi possivel parar o serviço.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// Runs only for a configured system. It reloads the configuration from storage before
        /// filling the cloud controls.
        /// </summary>
        void LoadInformationBackupCloudConfigurations()
        {
            if (backupBase.fileConfiguration.ConfiguredSystem)
            {
                backupBase.fileConfiguration.Load();

                // Edit mode is turned off before the toggles are filled in. Every enable
                // expression in that setter includes value, so all cloud inputs end up disabled
                // whatever the toggles hold.
                BckCloudManagementConfigurationsEdit = false;

                ToggleActiveCloud.Checked = backupBase.fileConfiguration.ActiveCloud.Value;
                ToggleOnlyBeltaDex.Checked = backupBase.fileConfiguration.OnlyBeltaDex.Value;
                // SizeFileCloud is used directly as the combo box index, so its value must match
                // the position of an item in cbSizeFile.
                cbSizeFile.SelectedIndex = backupBase.fileConfiguration.SizeFileCloud.Value;
                ToggleProxy.Checked = backupBase.fileConfiguration.UseProxy.Value;
                txtEnderecoProxy.Text = backupBase.fileConfiguration.Proxy;
                txtPortaProxy.Text = backupBase.fileConfiguration.ProxyPort.ToString();
                txtUsuarioProxy.Text = backupBase.fileConfiguration.ProxyUser;
                txtSenhaProxy.Text = backupBase.fileConfiguration.ProxyPass;
                // Selection returns to the main tab after the cloud settings are filled in.
                tabControl.SelectedTab = tbPrincipal;
            }
        }
    }
}
