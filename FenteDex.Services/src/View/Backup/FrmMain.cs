/*
 * Main Windows Forms window of the backup service. It copies values from the shared static
 * settings object BaseController.SettingFileStatic into the controls, and it locks or unlocks
 * groups of controls through setter-only boolean properties that act as UI modes. The constructor
 * builds the controls and then runs InitializeForm. InitializeForm checks for SQL Server, loads
 * the local and then the cloud backup settings, selects the main tab, and enables the action
 * buttons only when the system is marked as configured. Four helper objects (backupBase and the
 * three Treatments* handlers) are created lazily on first read. GetCustomerInfoFromTPDB reads the
 * company record through backupBase and writes its name and CNPJ back into the settings file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.Model;
using FenteDex.Services.Backup.Communication;

namespace FenteDex.Services.View.Backup;

public partial class FrmMain : System.Windows.Forms.Form
{
    #region [Properties.Private]

    /// <summary>
    /// Backing field for backupBase. It stays null until the property getter first runs.
    /// </summary>
    private FenteDex.Services.Backup.Communication.BackupBase _backupBase;
    private FenteDex.Services.Backup.Communication.TreatmentsDatabase _treatmentsDatabase;
    private FenteDex.Services.Backup.Communication.TreatmentsFiles _treatmentsFiles;
    private FenteDex.Services.Backup.Communication.TreatmentsOthers _treatmentsOthers;

    /// <summary>
    ///     Dados empresa....
    /// </summary>
    private FenteDex.Services.Backup.Communication.BackupBase backupBase
    {
        // Assigning null here makes the next read of backupBase build a fresh instance.
        set => this._backupBase = value;
        // Lazy creation: the ?? assignment builds the object on the first read and returns that
        // same instance on every later read.
        get => this._backupBase ?? (this._backupBase = new FenteDex.Services.Backup.Communication.BackupBase());
    }

    /// <summary>
    ///     Propriedade utilizada para a gravação dos métodos do Management para a habilitação ou não dos seus componentes
    /// </summary>
    private bool BckCloudManagementConfigurationsEdit
    {
        // Setter-only mode switch for the cloud tab. true unlocks the cloud editing controls and
        // locks btnCloudEdit; false does the reverse, so Edit and Save/Cancel are never enabled
        // together.
        set
        {
            ToggleActiveCloud.Enabled = value;
            ToggleOnlyBeltaDex.Enabled = value;
            // Chained assignment evaluates right to left, so ToggleProxy, btnCloudCancel and
            // btnCloudSave all receive the same value.
            this.btnCloudSave.Enabled = this.btnCloudCancel.Enabled = ToggleProxy.Enabled = value;
            // The proxy fields depend on ToggleProxy.Checked at the moment this setter runs. For
            // example, value true with the proxy unchecked leaves all four fields disabled. Later
            // changes to ToggleProxy are not reflected here unless the setter runs again.
            this.txtEnderecoProxy.Enabled = this.txtPortaProxy.Enabled = this.txtUsuarioProxy.Enabled = value && ToggleProxy.Checked;
            this.txtSenhaProxy.Enabled = value && ToggleProxy.Checked;
            cbSizeFile.Enabled = value;
            // Inverse of value, so the user must press Edit to leave read-only mode.
            this.btnCloudEdit.Enabled = !value;
        }
    }

    /// <summary>
    ///     Propriedade utilizada para a gravação dos métodos do Management para a habilitação ou não dos seus componentes
    /// </summary>
    private bool BckManagementConfigurationsEdit
    {
        // Setter-only mode switch for the local backup settings, following the same pattern as the
        // cloud switch. true unlocks the editing controls and locks btnEdit.
        set
        {
            // A single chained assignment gives every listed control the same Enabled value.
            this.txtDatabase.Enabled = this.txtPathBackup.Enabled = this.nuQuantityBackup.Enabled = this.btnDatabase.Enabled = this.btnAddPath.Enabled = this.btnDelPath.Enabled = this.txtEmail1.Enabled = this.txtEmail2.Enabled = this.txtEmail3.Enabled = this.txtPathIP.Enabled = this.btnPathIP.Enabled = this.btnSave.Enabled = this.btnCancel.Enabled = this.toggleIndex.Enabled = this.toggleShrink.Enabled = btnReactiveMaster.Enabled = cbDriverLetter.Enabled = cbCompress.Enabled = txtUserNetwork.Enabled = txtPasswordNetwork.Enabled = this.metroTile4.Enabled = this.metroTile6.Enabled = metroTile10.Enabled = this.metroTile7.Enabled = this.txtMemoriaMaxima.Enabled = this.toggleFreeMemory.Enabled = value;

            // toggleDiff is copied from ToggleActiveCloud every time this setter runs, whatever
            // value is. It must run before the next lines, which read toggleDiff. During
            // InitializeForm this runs before the cloud settings are loaded, so ToggleActiveCloud
            // still holds its state from InitializeComponent at that point.
            toggleDiff.Checked = ToggleActiveCloud.Checked;

            // The new-master value and its percentage/days choice are editable only in edit mode
            // and only when toggleDiff is checked.
            nuValorNovoMestre.Enabled = this.rbPercentage.Enabled = this.rbDias.Enabled = value && toggleDiff.Checked;
            txtHourIndex.Enabled = value && toggleIndex.Checked;
            // The two radio buttons pick the schedule mode: a fixed hour or an interval. Only the
            // text box of the checked mode is enabled on the next two lines.
            rbInterval.Enabled = this.rbFixedHour.Enabled = value;
            txtFixedHour.Enabled = value && rbFixedHour.Checked;
            txtInterval.Enabled = value && rbInterval.Checked;

            // Inverse of value, matching btnCloudEdit in the cloud switch.
            btnEdit.Enabled = !value;
        }
    }

    /// <summary>
    ///     Propriedade que indica que está ocorrendo backup na base de dados
    /// </summary>
    private bool DBBackupOrUploadActivity
    {
        // Setter-only busy flag for a running backup or upload. true locks the tabs, the tiles and
        // the action buttons, shows btnForceClosing and starts timer1. false undoes this and
        // refreshes the screen.
        set
        {
            // Disabling tabControl blocks every tab page while the job runs, not only the current
            // one.
            tabControl.Enabled = tileCompany.Enabled = tileBackup.Enabled = tileDisplay.Enabled = tileAbout.Enabled = tileAction.Enabled = !value;

            // Habilita a tab Gerenciar Backup
            btnBackup.Enabled = btnPathBackup.Enabled = btnUpload.Enabled = btnEdit.Enabled = btnCloudEdit.Enabled = !value;

            // The force-close button is visible only while the job is flagged as running.
            btnForceClosing.Visible = value;

            if (value)
            {
                // timer1 runs only while the busy flag is true and is stopped when it is cleared.
                timer1.Start();
            }
            else
            {
                // Cleanup order: leave indeterminate mode, stop timer1, and only then reset the
                // bar to zero.
                SetIndeterminateProgressBar(false);
                timer1.Stop();
                progressBar1.Value = 0;
                LoadInformationBackupConfigurations();
                // Status returns to the waiting message once the job is cleared.
                ShowStatusMessage(tipoMensagemEnum.Aguardando);
            }
        }
    }

    /// <summary>
    ///     Propriedade que indica que está ocorrendo manutenção na base de dados
    /// </summary>
    private bool DBMaintenanceActivity
    {
        set
        {
            // Shows the wait cursor while maintenance is flagged and restores the default cursor
            // when it is cleared.
            System.Windows.Forms.Cursor.Current = value ? System.Windows.Forms.Cursors.WaitCursor : System.Windows.Forms.Cursors.Default;

            // Locks the database list and the maintenance buttons Button1–Button5. Button6 is not
            // part of this group.
            cbDatabaseList.Enabled = Button1.Enabled = Button2.Enabled = Button3.Enabled = Button4.Enabled = Button5.Enabled = !value;
        }
    }

    /// <summary>
    /// Plain auto-property that defaults to false.
    /// </summary>
    private bool IsProcessing
    {
        get;
        set;
    }

    /// <summary>
    ///     0(Zero) Descrição: Trata comandos relativos a base de dados
    /// </summary>
    private FenteDex.Services.Backup.Communication.TreatmentsDatabase treatmentsDatabase
    {
        // Assigning null makes the next read create a new TreatmentsDatabase.
        set => this._treatmentsDatabase = value;
        // Created on first read, like backupBase. InitializeForm is the first caller, through
        // IsHasSQLServerInstalled.
        get => this._treatmentsDatabase ?? (this._treatmentsDatabase = new FenteDex.Services.Backup.Communication.TreatmentsDatabase());
    }

    /// <summary>
    ///     1(umm) Descrição: Trata comandos relativos a arquivos (Upload e Backup)
    /// </summary>
    private FenteDex.Services.Backup.Communication.TreatmentsFiles treatmentsFiles
    {
        set => this._treatmentsFiles = value;
        // Created lazily on first read, using the same ?? pattern as the other helpers.
        get => this._treatmentsFiles ?? (this._treatmentsFiles = new FenteDex.Services.Backup.Communication.TreatmentsFiles());
    }

    /// <summary>
    ///     2(dois) Descrição: Trata comandos diversos
    /// </summary>
    private FenteDex.Services.Backup.Communication.TreatmentsOthers treatmentsOthers
    {
        set => this._treatmentsOthers = value;
        // Created lazily on first read, using the same ?? pattern as the other helpers.
        get => this._treatmentsOthers ?? (this._treatmentsOthers = new FenteDex.Services.Backup.Communication.TreatmentsOthers());
    }
    #endregion

    #region [Controls]

    /// <summary>
    /// Container for designer-created components such as timer1 and metroToolTip1.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.UserControl UserControl1;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tbPrincipal;
    private System.Windows.Forms.TabPage tbBackup;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    private System.Windows.Forms.Panel PanelPrincipal;
    private System.Windows.Forms.GroupBox tileDisplay;
    private System.Windows.Forms.Label lblMessageBackup;
    private System.Windows.Forms.Label Label25;
    private System.Windows.Forms.Label lblTimeTotal;
    private System.Windows.Forms.Label Label24;
    private System.Windows.Forms.Label lblNextBackup;
    private System.Windows.Forms.Label Label23;
    private System.Windows.Forms.Label lblLastBackup;
    private System.Windows.Forms.Label Label21;
    private System.Windows.Forms.Label lblStatusBackup;
    private System.Windows.Forms.GroupBox tileBackup;
    private System.Windows.Forms.Label lblPathBackup;
    private System.Windows.Forms.Label lblDatabase;
    private System.Windows.Forms.Label lblServerDatabase;
    private System.Windows.Forms.Label lblPathBackupText;
    private System.Windows.Forms.Label Label4;
    private System.Windows.Forms.Label Label3;
    private System.Windows.Forms.GroupBox tileCompany;
    private System.Windows.Forms.Label lblCompanyCNPJ;
    private System.Windows.Forms.Label lblCompanyName;
    private System.Windows.Forms.Label Label2;
    private System.Windows.Forms.Label Label1;
    private System.Windows.Forms.TabPage tbAbout;
    private System.Windows.Forms.GroupBox tileAbout;
    private System.Windows.Forms.Label lblVersion;
    private System.Windows.Forms.Label Label9;
    private System.Windows.Forms.Label Label26;
    private System.Windows.Forms.TabPage tbCloud;
    private System.Windows.Forms.GroupBox metroTile2;
    private System.Windows.Forms.Button btnCloudCancel;
    private System.Windows.Forms.Button btnCloudEdit;
    private System.Windows.Forms.Button btnCloudSave;
    private System.Windows.Forms.GroupBox metroTile1;
    private System.Windows.Forms.ComboBox cbSizeFile;
    private System.Windows.Forms.Label Label31;
    private System.Windows.Forms.CheckBox ToggleActiveCloud;
    private System.Windows.Forms.Label Label30;
    private System.Windows.Forms.Button btnForceClosing;
    private System.Windows.Forms.GroupBox tileAction;
    private System.Windows.Forms.Button btnUpload;
    private System.Windows.Forms.Button btnPathBackup;
    private System.Windows.Forms.Button btnBackup;
    private System.Windows.Forms.CheckBox ToggleOnlyBeltaDex;
    private System.Windows.Forms.Panel Panel3;
    private System.Windows.Forms.GroupBox metroTile9;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnEdit;
    private System.Windows.Forms.Button btnSave;
    private System.Windows.Forms.GroupBox metroTile7;
    private System.Windows.Forms.Panel Panel4;
    private System.Windows.Forms.Label Label8;
    private System.Windows.Forms.MaskedTextBox txtHourIndex;
    private System.Windows.Forms.CheckBox toggleIndex;
    private System.Windows.Forms.Panel Panel1;
    private System.Windows.Forms.Label Label32;
    /// <summary>
    /// This is a Label despite the txt prefix.
    /// </summary>
    private System.Windows.Forms.Label txtTextoNovoMestre;
    private System.Windows.Forms.Label Label29;
    private System.Windows.Forms.RadioButton rbDias;
    private System.Windows.Forms.RadioButton rbPercentage;
    private System.Windows.Forms.Button btnReactiveMaster;
    private System.Windows.Forms.Label Label19;
    private System.Windows.Forms.CheckBox toggleDiff;
    private System.Windows.Forms.Panel Panel2;
    private System.Windows.Forms.MaskedTextBox txtInterval;
    private System.Windows.Forms.MaskedTextBox txtFixedHour;
    private System.Windows.Forms.RadioButton rbInterval;
    private System.Windows.Forms.RadioButton rbFixedHour;
    private System.Windows.Forms.GroupBox metroTile6;
    private System.Windows.Forms.ComboBox cbDriverLetter;
    private System.Windows.Forms.Label Label28;
    private System.Windows.Forms.TextBox txtPathIP;
    private System.Windows.Forms.Button btnPathIP;
    private System.Windows.Forms.Label Label22;
    private System.Windows.Forms.TextBox txtDatabase;
    /// <summary>
    /// This is a ListBox despite the txt prefix. It holds the list of backup paths.
    /// </summary>
    private System.Windows.Forms.ListBox txtPathBackup;
    private System.Windows.Forms.Label Label18;
    private System.Windows.Forms.Button btnDelPath;
    private System.Windows.Forms.Button btnAddPath;
    private System.Windows.Forms.Label Label7;
    private System.Windows.Forms.Button btnDatabase;
    private System.Windows.Forms.Label Label11;
    /// <summary>
    /// Started and stopped only by the DBBackupOrUploadActivity setter.
    /// </summary>
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.Label Label33;
    private System.Windows.Forms.Label Label14;
    private System.Windows.Forms.Label lblTimeCompaction;
    private System.Windows.Forms.Label lblTimeBackup;
    private System.Windows.Forms.Label lblTimeUpload;
    private System.Windows.Forms.Label Label34;
    private System.Windows.Forms.Label lblUltimoMestre;
    private System.Windows.Forms.Label Label35;
    private System.Windows.Forms.Label lblNextIndice;
    private System.Windows.Forms.Label Label37;
    private System.Windows.Forms.Label lblLastIndice;
    private System.Windows.Forms.Label Label36;
    private System.Windows.Forms.Label Label38;
    private System.Windows.Forms.Label Label40;
    private System.Windows.Forms.Label lblDifferentialLenght;
    private System.Windows.Forms.Label lblMasterLenght;
    private System.Windows.Forms.Label Label39;
    private System.Windows.Forms.Label lblFreeSpace;
    private System.Windows.Forms.Label lblLastDiffDb;
    private System.Windows.Forms.Label Label42;
    private System.Windows.Forms.Label lblLastBackupDB;
    private System.Windows.Forms.Label Label43;
    private System.Windows.Forms.Label lblCreateDate;
    private System.Windows.Forms.Label Label41;
    private System.Windows.Forms.Label Label48;
    private System.Windows.Forms.Label Label47;
    private System.Windows.Forms.Label Label50;
    private System.Windows.Forms.Label Label49;
    private System.Windows.Forms.Label lblIndexSpace;
    private System.Windows.Forms.Label lblSpaceAvailable;
    private System.Windows.Forms.Label lblDataSpaceUsage;
    private System.Windows.Forms.Label lblVersionSql;
    private System.Windows.Forms.ProgressBar progressBar1;
    private System.Windows.Forms.TabPage tbManutencao;
    private System.Windows.Forms.GroupBox metroTile3;
    private System.Windows.Forms.Button Button3;
    private System.Windows.Forms.Button Button2;
    private System.Windows.Forms.Button Button1;
    private System.Windows.Forms.Button Button5;
    private System.Windows.Forms.Button Button4;
    private System.Windows.Forms.ComboBox cbDatabaseList;
    private System.Windows.Forms.ToolTip metroToolTip1;
    private System.Windows.Forms.Label Label44;
    private System.Windows.Forms.NumericUpDown nuQuantityBackup;
    private System.Windows.Forms.NumericUpDown nuValorNovoMestre;
    private System.Windows.Forms.Label lblUltimoUpload;
    private System.Windows.Forms.Label Label46;
    private System.Windows.Forms.Button Button6;
    private System.Windows.Forms.TextBox txtPasswordNetwork;
    private System.Windows.Forms.Label Label51;
    private System.Windows.Forms.TextBox txtUserNetwork;
    private System.Windows.Forms.Label Label45;
    private System.Windows.Forms.GroupBox metroTile8;
    private System.Windows.Forms.Label Label56;
    private System.Windows.Forms.TextBox txtPortaProxy;
    private System.Windows.Forms.TextBox txtSenhaProxy;
    private System.Windows.Forms.TextBox txtUsuarioProxy;
    private System.Windows.Forms.Label Label55;
    private System.Windows.Forms.Label Label54;
    private System.Windows.Forms.TextBox txtEnderecoProxy;
    private System.Windows.Forms.Label Label53;
    private System.Windows.Forms.Label lblSqlServer;
    private System.Windows.Forms.Label lblFramework;
    private System.Windows.Forms.Label lblSistema;
    private System.Windows.Forms.Label Label58;
    private System.Windows.Forms.Label Label57;
    private System.Windows.Forms.Label Label52;
    private System.Windows.Forms.Label Label5;
    private System.Windows.Forms.CheckBox ToggleProxy;
    private System.Windows.Forms.Label Label10;
    private System.Windows.Forms.GroupBox metroTile4;
    private System.Windows.Forms.ComboBox cbCompress;
    private System.Windows.Forms.GroupBox metroTile10;
    private System.Windows.Forms.TextBox txtEmail3;
    private System.Windows.Forms.TextBox txtEmail2;
    private System.Windows.Forms.TextBox txtEmail1;
    private System.Windows.Forms.Label Label17;
    private System.Windows.Forms.Label Label16;
    private System.Windows.Forms.Label Label15;
    private System.Windows.Forms.Panel Panel6;
    private System.Windows.Forms.CheckBox toggleFreeMemory;
    private System.Windows.Forms.Label Label60;
    private System.Windows.Forms.TextBox txtMemoriaMaxima;
    private System.Windows.Forms.Label Label59;
    private System.Windows.Forms.Panel Panel5;
    private System.Windows.Forms.CheckBox toggleShrink;
    private System.Windows.Forms.Label Label27;
    private System.Windows.Forms.Label Label20;
    #endregion

    #region [Contructor]
    /// <summary>
    ///     Contructor
    /// </summary>
    public FrmMain()
    {
        // InitializeComponent must run first because InitializeForm reads and writes controls it
        // creates. Swapping the two calls would fail on null controls.
        InitializeComponent();
        InitializeForm();
    }
    #endregion

    #region [GetCustomerInfoFromTPDB]
    /// <summary>
    ///     Recupera as informações do cliente da base da BeltaDex
    /// </summary>
    private System.Boolean GetCustomerInfoFromTPDB()
    {
        // Stays false unless a company row is found and written. Any exception on the way also
        // leaves it false.
        var isCustomerInfoLoaded = false;

        try
        {
            //--> Pega o Database (BeltaDex) para procurar o CNPJ da Empresa
            var str_beltaDex = this.txtDatabase.Text.Split(';').FirstOrDefault(item => item.Contains("BeltaDex")) ?? this.txtDatabase.Text.Split(';').FirstOrDefault(item => item.Contains("TechConv"));

            // txtDatabase holds semicolon-separated database names. The first one containing
            // "BeltaDex" is chosen, or else the first one containing "TechConv". For
            // "Master;BeltaDex_01;TechConv" this gives "BeltaDex_01". The chosen name only gates
            // the query; the context itself comes from backupBase.
            if (str_beltaDex != null)
            {
                // The using block disposes the context even when the query throws.
                using (var context = this.backupBase.GetContextModel(enum_NotMappedEFCore.False))
                {
                    // FirstOrDefault without ordering takes whichever company row the query
                    // returns first. An empty table yields null and the method returns false.
                    var empresa = context.Empresa.FirstOrDefault();

                    if (empresa != null)
                    {
                        // Updates the shared static settings before saving, so other readers of
                        // SettingFileStatic see the new values.
                        BaseController.SettingFileStatic.Config_Bkp_CompanyName = empresa.Fantasia;
                        BaseController.SettingFileStatic.Config_Bkp_CompanyCnpj = empresa.CNPJ;

                        // Persists the settings file for the backup-service side, identified by
                        // enum_ServiceOrApp.Service_Backup.
                        BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);

                        //--> Trata acesso controles
                        this.lblCompanyName.Text = BaseController.SettingFileStatic.Config_Bkp_CompanyName ?? String.Empty;
                        // The ?? fallback shows an empty label instead of null when the record has
                        // no CNPJ.
                        this.lblCompanyCNPJ.Text = BaseController.SettingFileStatic.Config_Bkp_CompanyCnpj ?? String.Empty;
                        // Overwrites whatever was typed in the first e-mail box with the company
                        // e-mail on every successful load.
                        this.txtEmail1.Text = empresa.EMail;

                        isCustomerInfoLoaded = true;
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // Logs the full exception message under this method's name and swallows the exception.
            // The caller receives false.
            Utility_Events.SavePathLogs(exception.FullMessage(), "", enum_ServiceOrApp.Service_Backup, enum_Notification.Error, "GetCustomerInfoFromTPDB");
        }

        return isCustomerInfoLoaded;
    }
    #endregion

    #region [InitializeForm]

    /// <summary>
    /// Startup sequence called once from the constructor after InitializeComponent.
    /// </summary>
    private void InitializeForm()
    {
        //--> Trata se o SQL est[a instalado na máquina....
        if (!this.treatmentsDatabase.IsHasSQLServerInstalled())
        {
            // A missing SQL Server only marks the window title; loading continues.
            this.Text = this.Text + " (SQL SERVER NÃO INSTALADO!!!)";
        }

        // Local settings load before the cloud settings, so the toggleDiff copy inside it sees the
        // cloud toggle's initial state.
        LoadInformationBackupConfigurations();

        //--> Carrega as informações do backup na Cloud
        LoadInformationBackupCloudConfigurations();

        //--> Coloca o foco na 1ª tabpage....
        this.tabControl.SelectedTab = this.tbPrincipal;

        // Runs last, so the ConfiguredSystem flag decides the action and maintenance buttons after
        // both loaders have run.
        InitializeForm_EnabledControls();
    }

    private void InitializeForm_EnabledControls()
    {
        // Upload and path-backup buttons are usable only when the settings file marks the system
        // as configured.
        btnPathBackup.Enabled = btnUpload.Enabled = BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem;
        // Includes Button6, which the DBMaintenanceActivity setter does not touch.
        btnBackup.Enabled = cbDatabaseList.Enabled = this.Button6.Enabled = this.Button4.Enabled = this.Button1.Enabled = this.Button5.Enabled = this.Button3.Enabled = this.Button2.Enabled = BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem;
    }
    #endregion

    #region [LoadInformationBackupCloudConfigurations]
    /// <summary>
    ///     Carrega as informações do arquivo para controles da aplicação
    /// </summary>
    private void LoadInformationBackupCloudConfigurations()
    {
        //--> Desabilita a edição dos controles do backup na cloud
        this.BckCloudManagementConfigurationsEdit = false;

        // When the system is not configured, the cloud controls keep their current contents and
        // only the read-only lock is applied.
        if (BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem)
        {
            //--> Carrega informações do arquivo....
            this.ToggleActiveCloud.Checked = BaseController.SettingFileStatic.Config_Bkp_ActiveCloud;
            this.ToggleOnlyBeltaDex.Checked = BaseController.SettingFileStatic.Config_Bkp_OnlyBeltaDex;
            // The stored integer is used directly as the combo index. It must be -1 or a valid
            // item index, or the ComboBox throws ArgumentOutOfRangeException.
            this.cbSizeFile.SelectedIndex = BaseController.SettingFileStatic.Config_Bkp_SizeFileCloud;
            // Set after the read-only lock, so the proxy text fields stay disabled here whatever
            // this value is.
            this.ToggleProxy.Checked = BaseController.SettingFileStatic.Config_Bkp_UseProxy;
            this.txtEnderecoProxy.Text = BaseController.SettingFileStatic.Config_Bkp_Proxy;
            // The numeric port is shown as text. Reading it back requires parsing.
            this.txtPortaProxy.Text = BaseController.SettingFileStatic.Config_Bkp_ProxyPort.ToString();
            this.txtUsuarioProxy.Text = BaseController.SettingFileStatic.Config_Bkp_ProxyUser;
            this.txtSenhaProxy.Text = BaseController.SettingFileStatic.Config_Bkp_ProxyPass;

            // Returns focus to the main tab after loading.
            this.tabControl.SelectedTab = this.tbPrincipal;
        }
    }
    #endregion

    #region [LoadInformationBackupConfigurations]
    /// <summary>
    /// Carrega as informações do arquivo para controles da aplicação
    /// </summary>
    private void LoadInformationBackupConfigurations()
    {
        //--> Desabilita a edição dos controles do backup....
        this.BckManagementConfigurationsEdit = false;

        // Without the ConfiguredSystem flag nothing is loaded; the controls are only locked.
        if (BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem)
        {
            //--> Localiza a unidade mapeada....
            var str_letterUnit = BaseController.SettingFileStatic.Config_Bkp_LetterUnit;
            // Picks the first drive whose Name contains the stored letter text. For example, "Z"
            // matches "Z:\". Contains is case-sensitive, so "z" does not match. The result is null
            // when the setting is empty or no drive matches.
            var driveInfo = String.IsNullOrEmpty(str_letterUnit) ? null : System.IO.DriveInfo.GetDrives().FirstOrDefault(a => a.Name.Contains(str_letterUnit));

            // driveInfo may be null here, and the same value is passed to the Sobre loader.
            LoadInformationBackupConfigurations_Principal(driveInfo);
            LoadInformationBackupConfigurations_GerenciarBackup();
            LoadInformationBackupConfigurations_Sobre(driveInfo);

            // Selects the main tab again. The busy-flag cleanup reaches here too, so finishing a
            // backup also switches to the main tab.
            this.tabControl.SelectedTab = this.tbPrincipal;
        }
    }
    #endregion
}
