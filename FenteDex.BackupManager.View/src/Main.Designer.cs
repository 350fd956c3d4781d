namespace FenteDex.BackupManager.View
{
    public partial class Main : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.metroUserControl1 = new MetroFramework.Controls.MetroUserControl();
            this.tabControl = new MetroFramework.Controls.MetroTabControl();
            this.tbPrincipal = new MetroFramework.Controls.MetroTabPage();
            this.metroPanelPrincipal = new MetroFramework.Controls.MetroPanel();
            this.progressBar1 = new MetroFramework.Controls.MetroProgressBar();
            this.tileDisplay = new MetroFramework.Controls.MetroTile();
            this.metroLabel24 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel34 = new MetroFramework.Controls.MetroLabel();
            this.lblUltimoUpload = new MetroFramework.Controls.MetroLabel();
            this.metroLabel46 = new MetroFramework.Controls.MetroLabel();
            this.lblFreeSpace = new MetroFramework.Controls.MetroLabel();
            this.metroLabel40 = new MetroFramework.Controls.MetroLabel();
            this.lblDifferentialLenght = new MetroFramework.Controls.MetroLabel();
            this.lblMasterLenght = new MetroFramework.Controls.MetroLabel();
            this.metroLabel39 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel38 = new MetroFramework.Controls.MetroLabel();
            this.lblNextIndice = new MetroFramework.Controls.MetroLabel();
            this.metroLabel37 = new MetroFramework.Controls.MetroLabel();
            this.lblLastIndice = new MetroFramework.Controls.MetroLabel();
            this.metroLabel36 = new MetroFramework.Controls.MetroLabel();
            this.lblUltimoMestre = new MetroFramework.Controls.MetroLabel();
            this.metroLabel35 = new MetroFramework.Controls.MetroLabel();
            this.lblTimeUpload = new MetroFramework.Controls.MetroLabel();
            this.lblTimeCompaction = new MetroFramework.Controls.MetroLabel();
            this.lblTimeBackup = new MetroFramework.Controls.MetroLabel();
            this.metroLabel33 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel14 = new MetroFramework.Controls.MetroLabel();
            this.metroProgressSpinner1 = new MetroFramework.Controls.MetroProgressSpinner();
            this.lblMessageBackup = new MetroFramework.Controls.MetroLabel();
            this.metroLabel25 = new MetroFramework.Controls.MetroLabel();
            this.lblTimeTotal = new MetroFramework.Controls.MetroLabel();
            this.lblNextBackup = new MetroFramework.Controls.MetroLabel();
            this.metroLabel23 = new MetroFramework.Controls.MetroLabel();
            this.lblLastBackup = new MetroFramework.Controls.MetroLabel();
            this.metroLabel21 = new MetroFramework.Controls.MetroLabel();
            this.lblStatusBackup = new MetroFramework.Controls.MetroLabel();
            this.tileAction = new MetroFramework.Controls.MetroTile();
            this.btnUpload = new MetroFramework.Controls.MetroButton();
            this.btnPathBackup = new MetroFramework.Controls.MetroButton();
            this.btnBackup = new MetroFramework.Controls.MetroButton();
            this.tileBackup = new MetroFramework.Controls.MetroTile();
            this.lblVersionSql = new MetroFramework.Controls.MetroLabel();
            this.lblIndexSpace = new MetroFramework.Controls.MetroLabel();
            this.lblSpaceAvailable = new MetroFramework.Controls.MetroLabel();
            this.lblDataSpaceUsage = new MetroFramework.Controls.MetroLabel();
            this.metroLabel50 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel49 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel48 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel47 = new MetroFramework.Controls.MetroLabel();
            this.lblLastDiffDb = new MetroFramework.Controls.MetroLabel();
            this.metroLabel42 = new MetroFramework.Controls.MetroLabel();
            this.lblLastBackupDB = new MetroFramework.Controls.MetroLabel();
            this.metroLabel43 = new MetroFramework.Controls.MetroLabel();
            this.lblCreateDate = new MetroFramework.Controls.MetroLabel();
            this.metroLabel41 = new MetroFramework.Controls.MetroLabel();
            this.lblPathBackup = new MetroFramework.Controls.MetroLabel();
            this.lblDatabase = new MetroFramework.Controls.MetroLabel();
            this.lblServerDatabase = new MetroFramework.Controls.MetroLabel();
            this.lblPathBackupText = new MetroFramework.Controls.MetroLabel();
            this.metroLabel4 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.tileCompany = new MetroFramework.Controls.MetroTile();
            this.lblCompanyCNPJ = new MetroFramework.Controls.MetroLabel();
            this.lblCompanyName = new MetroFramework.Controls.MetroLabel();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.tbBackup = new MetroFramework.Controls.MetroTabPage();
            this.metroPanel3 = new MetroFramework.Controls.MetroPanel();
            this.metroTile4 = new MetroFramework.Controls.MetroTile();
            this.cbCompress = new MetroFramework.Controls.MetroComboBox();
            this.metroTile10 = new MetroFramework.Controls.MetroTile();
            this.txtEmail3 = new System.Windows.Forms.TextBox();
            this.txtEmail2 = new System.Windows.Forms.TextBox();
            this.txtEmail1 = new System.Windows.Forms.TextBox();
            this.metroLabel17 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel16 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel15 = new MetroFramework.Controls.MetroLabel();
            this.metroTile9 = new MetroFramework.Controls.MetroTile();
            this.btnCancel = new MetroFramework.Controls.MetroButton();
            this.btnEdit = new MetroFramework.Controls.MetroButton();
            this.btnSave = new MetroFramework.Controls.MetroButton();
            this.metroTile7 = new MetroFramework.Controls.MetroTile();
            this.metroPanel5 = new MetroFramework.Controls.MetroPanel();
            this.toggleShrink = new MetroFramework.Controls.MetroToggle();
            this.metroLabel27 = new MetroFramework.Controls.MetroLabel();
            this.metroPanel4 = new MetroFramework.Controls.MetroPanel();
            this.metroLabel20 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel8 = new MetroFramework.Controls.MetroLabel();
            this.txtHourIndex = new System.Windows.Forms.MaskedTextBox();
            this.toggleIndex = new MetroFramework.Controls.MetroToggle();
            this.metroPanel1 = new MetroFramework.Controls.MetroPanel();
            this.nuValorNovoMestre = new System.Windows.Forms.NumericUpDown();
            this.metroLabel32 = new MetroFramework.Controls.MetroLabel();
            this.txtTextoNovoMestre = new MetroFramework.Controls.MetroLabel();
            this.metroLabel29 = new MetroFramework.Controls.MetroLabel();
            this.rbDias = new MetroFramework.Controls.MetroRadioButton();
            this.rbPercentage = new MetroFramework.Controls.MetroRadioButton();
            this.btnReactiveMaster = new MetroFramework.Controls.MetroButton();
            this.metroLabel19 = new MetroFramework.Controls.MetroLabel();
            this.toggleDiff = new MetroFramework.Controls.MetroToggle();
            this.metroPanel2 = new MetroFramework.Controls.MetroPanel();
            this.txtInterval = new System.Windows.Forms.MaskedTextBox();
            this.txtFixedHour = new System.Windows.Forms.MaskedTextBox();
            this.rbInterval = new MetroFramework.Controls.MetroRadioButton();
            this.rbFixedHour = new MetroFramework.Controls.MetroRadioButton();
            this.metroTile6 = new MetroFramework.Controls.MetroTile();
            this.txtPasswordNetwork = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel51 = new MetroFramework.Controls.MetroLabel();
            this.txtUserNetwork = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel45 = new MetroFramework.Controls.MetroLabel();
            this.nuQuantityBackup = new System.Windows.Forms.NumericUpDown();
            this.cbDriverLetter = new System.Windows.Forms.ComboBox();
            this.metroLabel28 = new MetroFramework.Controls.MetroLabel();
            this.txtPathIP = new System.Windows.Forms.TextBox();
            this.btnPathIP = new MetroFramework.Controls.MetroButton();
            this.metroLabel22 = new MetroFramework.Controls.MetroLabel();
            this.txtDatabase = new System.Windows.Forms.TextBox();
            this.txtPassDatabase = new System.Windows.Forms.TextBox();
            this.txtUserDatabase = new System.Windows.Forms.TextBox();
            this.txtServerDatabase = new System.Windows.Forms.TextBox();
            this.txtPathBackup = new System.Windows.Forms.ListBox();
            this.metroLabel18 = new MetroFramework.Controls.MetroLabel();
            this.btnDelPath = new MetroFramework.Controls.MetroButton();
            this.btnAddPath = new MetroFramework.Controls.MetroButton();
            this.metroLabel7 = new MetroFramework.Controls.MetroLabel();
            this.btnDatabase = new MetroFramework.Controls.MetroButton();
            this.metroLabel6 = new MetroFramework.Controls.MetroLabel();
            this.btnServer = new MetroFramework.Controls.MetroButton();
            this.metroLabel11 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel12 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel13 = new MetroFramework.Controls.MetroLabel();
            this.tbCloud = new System.Windows.Forms.TabPage();
            this.metroTile8 = new MetroFramework.Controls.MetroTile();
            this.metroLabel5 = new MetroFramework.Controls.MetroLabel();
            this.ToggleProxy = new MetroFramework.Controls.MetroToggle();
            this.metroLabel56 = new MetroFramework.Controls.MetroLabel();
            this.txtPortaProxy = new MetroFramework.Controls.MetroTextBox();
            this.txtSenhaProxy = new MetroFramework.Controls.MetroTextBox();
            this.txtUsuarioProxy = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel55 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel54 = new MetroFramework.Controls.MetroLabel();
            this.txtEnderecoProxy = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel53 = new MetroFramework.Controls.MetroLabel();
            this.metroTile2 = new MetroFramework.Controls.MetroTile();
            this.btnCloudCancel = new MetroFramework.Controls.MetroButton();
            this.btnCloudEdit = new MetroFramework.Controls.MetroButton();
            this.btnCloudSave = new MetroFramework.Controls.MetroButton();
            this.metroTile1 = new MetroFramework.Controls.MetroTile();
            this.ToggleOnlyBeltaDex = new MetroFramework.Controls.MetroToggle();
            this.metroLabel10 = new MetroFramework.Controls.MetroLabel();
            this.cbSizeFile = new MetroFramework.Controls.MetroComboBox();
            this.metroLabel31 = new MetroFramework.Controls.MetroLabel();
            this.ToggleActiveCloud = new MetroFramework.Controls.MetroToggle();
            this.metroLabel30 = new MetroFramework.Controls.MetroLabel();
            this.tbManutencao = new System.Windows.Forms.TabPage();
            this.metroTile3 = new MetroFramework.Controls.MetroTile();
            this.metroButton6 = new MetroFramework.Controls.MetroButton();
            this.metroLabel44 = new MetroFramework.Controls.MetroLabel();
            this.cbDatabaseList = new MetroFramework.Controls.MetroComboBox();
            this.metroButton5 = new MetroFramework.Controls.MetroButton();
            this.metroButton4 = new MetroFramework.Controls.MetroButton();
            this.metroButton3 = new MetroFramework.Controls.MetroButton();
            this.metroButton2 = new MetroFramework.Controls.MetroButton();
            this.metroButton1 = new MetroFramework.Controls.MetroButton();
            this.tbAbout = new MetroFramework.Controls.MetroTabPage();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tileAbout = new MetroFramework.Controls.MetroTile();
            this.lblSqlServer = new MetroFramework.Controls.MetroLabel();
            this.lblFramework = new MetroFramework.Controls.MetroLabel();
            this.lblSistema = new MetroFramework.Controls.MetroLabel();
            this.metroLabel58 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel57 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel52 = new MetroFramework.Controls.MetroLabel();
            this.lblVersion = new MetroFramework.Controls.MetroLabel();
            this.metroLabel9 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel26 = new MetroFramework.Controls.MetroLabel();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.serviceController1 = new System.ServiceProcess.ServiceController();
            this.btnForceClosing = new MetroFramework.Controls.MetroButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.metroToolTip1 = new MetroFramework.Components.MetroToolTip();
            this.tabControl.SuspendLayout();
            this.tbPrincipal.SuspendLayout();
            this.metroPanelPrincipal.SuspendLayout();
            this.tileDisplay.SuspendLayout();
            this.tileAction.SuspendLayout();
            this.tileBackup.SuspendLayout();
            this.tileCompany.SuspendLayout();
            this.tbBackup.SuspendLayout();
            this.metroPanel3.SuspendLayout();
            this.metroTile4.SuspendLayout();
            this.metroTile10.SuspendLayout();
            this.metroTile9.SuspendLayout();
            this.metroTile7.SuspendLayout();
            this.metroPanel5.SuspendLayout();
            this.metroPanel4.SuspendLayout();
            this.metroPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuValorNovoMestre)).BeginInit();
            this.metroPanel2.SuspendLayout();
            this.metroTile6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuQuantityBackup)).BeginInit();
            this.tbCloud.SuspendLayout();
            this.metroTile8.SuspendLayout();
            this.metroTile2.SuspendLayout();
            this.metroTile1.SuspendLayout();
            this.tbManutencao.SuspendLayout();
            this.metroTile3.SuspendLayout();
            this.tbAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.tileAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // metroUserControl1
            // 
            this.metroUserControl1.Location = new System.Drawing.Point(491, 85);
            this.metroUserControl1.Name = "metroUserControl1";
            this.metroUserControl1.Size = new System.Drawing.Size(150, 150);
            this.metroUserControl1.TabIndex = 0;
            this.metroUserControl1.UseSelectable = true;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tbPrincipal);
            this.tabControl.Controls.Add(this.tbBackup);
            this.tabControl.Controls.Add(this.tbCloud);
            this.tabControl.Controls.Add(this.tbManutencao);
            this.tabControl.Controls.Add(this.tbAbout);
            this.tabControl.Location = new System.Drawing.Point(11, 53);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 1;
            this.tabControl.Size = new System.Drawing.Size(718, 561);
            this.tabControl.TabIndex = 1;
            this.tabControl.UseSelectable = true;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tbPrincipal
            // 
            this.tbPrincipal.Controls.Add(this.metroPanelPrincipal);
            this.tbPrincipal.HorizontalScrollbarBarColor = true;
            this.tbPrincipal.HorizontalScrollbarHighlightOnWheel = false;
            this.tbPrincipal.HorizontalScrollbarSize = 10;
            this.tbPrincipal.Location = new System.Drawing.Point(4, 38);
            this.tbPrincipal.Name = "tbPrincipal";
            this.tbPrincipal.Size = new System.Drawing.Size(710, 519);
            this.tbPrincipal.TabIndex = 0;
            this.tbPrincipal.Text = "Principal";
            this.tbPrincipal.VerticalScrollbarBarColor = true;
            this.tbPrincipal.VerticalScrollbarHighlightOnWheel = false;
            this.tbPrincipal.VerticalScrollbarSize = 10;
            // 
            // metroPanelPrincipal
            // 
            this.metroPanelPrincipal.Controls.Add(this.progressBar1);
            this.metroPanelPrincipal.Controls.Add(this.tileDisplay);
            this.metroPanelPrincipal.Controls.Add(this.tileAction);
            this.metroPanelPrincipal.Controls.Add(this.tileBackup);
            this.metroPanelPrincipal.Controls.Add(this.tileCompany);
            this.metroPanelPrincipal.HorizontalScrollbarBarColor = true;
            this.metroPanelPrincipal.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanelPrincipal.HorizontalScrollbarSize = 10;
            this.metroPanelPrincipal.Location = new System.Drawing.Point(4, 0);
            this.metroPanelPrincipal.Name = "metroPanelPrincipal";
            this.metroPanelPrincipal.Size = new System.Drawing.Size(706, 523);
            this.metroPanelPrincipal.TabIndex = 2;
            this.metroPanelPrincipal.VerticalScrollbarBarColor = true;
            this.metroPanelPrincipal.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanelPrincipal.VerticalScrollbarSize = 10;
            // 
            // progressBar1
            // 
            this.progressBar1.FontSize = MetroFramework.MetroProgressBarSize.Small;
            this.progressBar1.FontWeight = MetroFramework.MetroProgressBarWeight.Bold;
            this.progressBar1.HideProgressText = false;
            this.progressBar1.Location = new System.Drawing.Point(0, 495);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.ProgressBarStyle = System.Windows.Forms.ProgressBarStyle.Blocks;
            this.progressBar1.Size = new System.Drawing.Size(699, 23);
            this.progressBar1.Style = MetroFramework.MetroColorStyle.Silver;
            this.progressBar1.TabIndex = 8;
            this.progressBar1.Theme = MetroFramework.MetroThemeStyle.Light;
            // 
            // tileDisplay
            // 
            this.tileDisplay.ActiveControl = null;
            this.tileDisplay.Controls.Add(this.metroLabel24);
            this.tileDisplay.Controls.Add(this.metroLabel34);
            this.tileDisplay.Controls.Add(this.lblUltimoUpload);
            this.tileDisplay.Controls.Add(this.metroLabel46);
            this.tileDisplay.Controls.Add(this.lblFreeSpace);
            this.tileDisplay.Controls.Add(this.metroLabel40);
            this.tileDisplay.Controls.Add(this.lblDifferentialLenght);
            this.tileDisplay.Controls.Add(this.lblMasterLenght);
            this.tileDisplay.Controls.Add(this.metroLabel39);
            this.tileDisplay.Controls.Add(this.metroLabel38);
            this.tileDisplay.Controls.Add(this.lblNextIndice);
            this.tileDisplay.Controls.Add(this.metroLabel37);
            this.tileDisplay.Controls.Add(this.lblLastIndice);
            this.tileDisplay.Controls.Add(this.metroLabel36);
            this.tileDisplay.Controls.Add(this.lblUltimoMestre);
            this.tileDisplay.Controls.Add(this.metroLabel35);
            this.tileDisplay.Controls.Add(this.lblTimeUpload);
            this.tileDisplay.Controls.Add(this.lblTimeCompaction);
            this.tileDisplay.Controls.Add(this.lblTimeBackup);
            this.tileDisplay.Controls.Add(this.metroLabel33);
            this.tileDisplay.Controls.Add(this.metroLabel14);
            this.tileDisplay.Controls.Add(this.metroProgressSpinner1);
            this.tileDisplay.Controls.Add(this.lblMessageBackup);
            this.tileDisplay.Controls.Add(this.metroLabel25);
            this.tileDisplay.Controls.Add(this.lblTimeTotal);
            this.tileDisplay.Controls.Add(this.lblNextBackup);
            this.tileDisplay.Controls.Add(this.metroLabel23);
            this.tileDisplay.Controls.Add(this.lblLastBackup);
            this.tileDisplay.Controls.Add(this.metroLabel21);
            this.tileDisplay.Controls.Add(this.lblStatusBackup);
            this.tileDisplay.Location = new System.Drawing.Point(0, 235);
            this.tileDisplay.Name = "tileDisplay";
            this.tileDisplay.Size = new System.Drawing.Size(699, 254);
            this.tileDisplay.Style = MetroFramework.MetroColorStyle.Blue;
            this.tileDisplay.TabIndex = 12;
            this.tileDisplay.Text = "Display";
            this.tileDisplay.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tileDisplay.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.tileDisplay.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.tileDisplay.UseSelectable = true;
            // 
            // metroLabel24
            // 
            this.metroLabel24.AutoSize = true;
            this.metroLabel24.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel24.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel24.Location = new System.Drawing.Point(237, 87);
            this.metroLabel24.Name = "metroLabel24";
            this.metroLabel24.Size = new System.Drawing.Size(74, 15);
            this.metroLabel24.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel24.TabIndex = 5;
            this.metroLabel24.Text = "Tempo Total:";
            // 
            // metroLabel34
            // 
            this.metroLabel34.AutoSize = true;
            this.metroLabel34.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel34.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel34.Location = new System.Drawing.Point(237, 69);
            this.metroLabel34.Name = "metroLabel34";
            this.metroLabel34.Size = new System.Drawing.Size(87, 15);
            this.metroLabel34.TabIndex = 34;
            this.metroLabel34.Text = "Tempo Upload:";
            // 
            // lblUltimoUpload
            // 
            this.lblUltimoUpload.AutoSize = true;
            this.lblUltimoUpload.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblUltimoUpload.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblUltimoUpload.Location = new System.Drawing.Point(112, 87);
            this.lblUltimoUpload.Name = "lblUltimoUpload";
            this.lblUltimoUpload.Size = new System.Drawing.Size(16, 15);
            this.lblUltimoUpload.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblUltimoUpload.TabIndex = 49;
            this.lblUltimoUpload.Text = "...";
            // 
            // metroLabel46
            // 
            this.metroLabel46.AutoSize = true;
            this.metroLabel46.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel46.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel46.Location = new System.Drawing.Point(5, 87);
            this.metroLabel46.Name = "metroLabel46";
            this.metroLabel46.Size = new System.Drawing.Size(87, 15);
            this.metroLabel46.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel46.TabIndex = 48;
            this.metroLabel46.Text = "Último Upload:";
            // 
            // lblFreeSpace
            // 
            this.lblFreeSpace.AutoSize = true;
            this.lblFreeSpace.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblFreeSpace.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblFreeSpace.Location = new System.Drawing.Point(570, 69);
            this.lblFreeSpace.Name = "lblFreeSpace";
            this.lblFreeSpace.Size = new System.Drawing.Size(16, 15);
            this.lblFreeSpace.TabIndex = 47;
            this.lblFreeSpace.Text = "...";
            // 
            // metroLabel40
            // 
            this.metroLabel40.AutoSize = true;
            this.metroLabel40.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel40.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel40.Location = new System.Drawing.Point(425, 69);
            this.metroLabel40.Name = "metroLabel40";
            this.metroLabel40.Size = new System.Drawing.Size(135, 15);
            this.metroLabel40.TabIndex = 46;
            this.metroLabel40.Text = "Espaço disponível disco:";
            // 
            // lblDifferentialLenght
            // 
            this.lblDifferentialLenght.AutoSize = true;
            this.lblDifferentialLenght.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblDifferentialLenght.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblDifferentialLenght.Location = new System.Drawing.Point(570, 51);
            this.lblDifferentialLenght.Name = "lblDifferentialLenght";
            this.lblDifferentialLenght.Size = new System.Drawing.Size(16, 15);
            this.lblDifferentialLenght.TabIndex = 45;
            this.lblDifferentialLenght.Text = "...";
            // 
            // lblMasterLenght
            // 
            this.lblMasterLenght.AutoSize = true;
            this.lblMasterLenght.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblMasterLenght.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblMasterLenght.Location = new System.Drawing.Point(570, 33);
            this.lblMasterLenght.Name = "lblMasterLenght";
            this.lblMasterLenght.Size = new System.Drawing.Size(16, 15);
            this.lblMasterLenght.TabIndex = 44;
            this.lblMasterLenght.Text = "...";
            // 
            // metroLabel39
            // 
            this.metroLabel39.AutoSize = true;
            this.metroLabel39.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel39.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel39.Location = new System.Drawing.Point(425, 51);
            this.metroLabel39.Name = "metroLabel39";
            this.metroLabel39.Size = new System.Drawing.Size(146, 15);
            this.metroLabel39.TabIndex = 43;
            this.metroLabel39.Text = "Tamanho Diferencial (Zip):";
            // 
            // metroLabel38
            // 
            this.metroLabel38.AutoSize = true;
            this.metroLabel38.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel38.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel38.Location = new System.Drawing.Point(425, 33);
            this.metroLabel38.Name = "metroLabel38";
            this.metroLabel38.Size = new System.Drawing.Size(126, 15);
            this.metroLabel38.TabIndex = 42;
            this.metroLabel38.Text = "Tamanho Mestre (Zip):";
            // 
            // lblNextIndice
            // 
            this.lblNextIndice.AutoSize = true;
            this.lblNextIndice.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblNextIndice.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblNextIndice.Location = new System.Drawing.Point(112, 123);
            this.lblNextIndice.Name = "lblNextIndice";
            this.lblNextIndice.Size = new System.Drawing.Size(16, 15);
            this.lblNextIndice.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblNextIndice.TabIndex = 41;
            this.lblNextIndice.Text = "...";
            // 
            // metroLabel37
            // 
            this.metroLabel37.AutoSize = true;
            this.metroLabel37.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel37.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel37.Location = new System.Drawing.Point(5, 123);
            this.metroLabel37.Name = "metroLabel37";
            this.metroLabel37.Size = new System.Drawing.Size(102, 15);
            this.metroLabel37.TabIndex = 40;
            this.metroLabel37.Text = "Prox. Reor. Indice:";
            // 
            // lblLastIndice
            // 
            this.lblLastIndice.AutoSize = true;
            this.lblLastIndice.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblLastIndice.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblLastIndice.Location = new System.Drawing.Point(112, 105);
            this.lblLastIndice.Name = "lblLastIndice";
            this.lblLastIndice.Size = new System.Drawing.Size(16, 15);
            this.lblLastIndice.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblLastIndice.TabIndex = 39;
            this.lblLastIndice.Text = "...";
            // 
            // metroLabel36
            // 
            this.metroLabel36.AutoSize = true;
            this.metroLabel36.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel36.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel36.Location = new System.Drawing.Point(5, 105);
            this.metroLabel36.Name = "metroLabel36";
            this.metroLabel36.Size = new System.Drawing.Size(93, 15);
            this.metroLabel36.TabIndex = 38;
            this.metroLabel36.Text = "Últ. Reor. Indice:";
            // 
            // lblUltimoMestre
            // 
            this.lblUltimoMestre.AutoSize = true;
            this.lblUltimoMestre.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblUltimoMestre.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblUltimoMestre.Location = new System.Drawing.Point(112, 69);
            this.lblUltimoMestre.Name = "lblUltimoMestre";
            this.lblUltimoMestre.Size = new System.Drawing.Size(16, 15);
            this.lblUltimoMestre.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblUltimoMestre.TabIndex = 37;
            this.lblUltimoMestre.Text = "...";
            // 
            // metroLabel35
            // 
            this.metroLabel35.AutoSize = true;
            this.metroLabel35.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel35.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel35.Location = new System.Drawing.Point(5, 69);
            this.metroLabel35.Name = "metroLabel35";
            this.metroLabel35.Size = new System.Drawing.Size(85, 15);
            this.metroLabel35.TabIndex = 36;
            this.metroLabel35.Text = "Último Mestre:";
            // 
            // lblTimeUpload
            // 
            this.lblTimeUpload.AutoSize = true;
            this.lblTimeUpload.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblTimeUpload.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblTimeUpload.Location = new System.Drawing.Point(367, 69);
            this.lblTimeUpload.Name = "lblTimeUpload";
            this.lblTimeUpload.Size = new System.Drawing.Size(16, 15);
            this.lblTimeUpload.TabIndex = 35;
            this.lblTimeUpload.Text = "...";
            // 
            // lblTimeCompaction
            // 
            this.lblTimeCompaction.AutoSize = true;
            this.lblTimeCompaction.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblTimeCompaction.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblTimeCompaction.Location = new System.Drawing.Point(367, 51);
            this.lblTimeCompaction.Name = "lblTimeCompaction";
            this.lblTimeCompaction.Size = new System.Drawing.Size(16, 15);
            this.lblTimeCompaction.TabIndex = 33;
            this.lblTimeCompaction.Text = "...";
            // 
            // lblTimeBackup
            // 
            this.lblTimeBackup.AutoSize = true;
            this.lblTimeBackup.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblTimeBackup.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblTimeBackup.Location = new System.Drawing.Point(367, 33);
            this.lblTimeBackup.Name = "lblTimeBackup";
            this.lblTimeBackup.Size = new System.Drawing.Size(16, 15);
            this.lblTimeBackup.TabIndex = 32;
            this.lblTimeBackup.Text = "...";
            // 
            // metroLabel33
            // 
            this.metroLabel33.AutoSize = true;
            this.metroLabel33.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel33.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel33.Location = new System.Drawing.Point(237, 51);
            this.metroLabel33.Name = "metroLabel33";
            this.metroLabel33.Size = new System.Drawing.Size(123, 15);
            this.metroLabel33.TabIndex = 31;
            this.metroLabel33.Text = "Tempo Compactação:";
            // 
            // metroLabel14
            // 
            this.metroLabel14.AutoSize = true;
            this.metroLabel14.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel14.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel14.Location = new System.Drawing.Point(237, 33);
            this.metroLabel14.Name = "metroLabel14";
            this.metroLabel14.Size = new System.Drawing.Size(88, 15);
            this.metroLabel14.TabIndex = 30;
            this.metroLabel14.Text = "Tempo Backup:";
            // 
            // metroProgressSpinner1
            // 
            this.metroProgressSpinner1.BackColor = System.Drawing.Color.White;
            this.metroProgressSpinner1.Location = new System.Drawing.Point(667, 216);
            this.metroProgressSpinner1.Maximum = 100;
            this.metroProgressSpinner1.Name = "metroProgressSpinner1";
            this.metroProgressSpinner1.Size = new System.Drawing.Size(24, 24);
            this.metroProgressSpinner1.Speed = 3F;
            this.metroProgressSpinner1.Spinning = false;
            this.metroProgressSpinner1.TabIndex = 29;
            this.metroProgressSpinner1.UseCustomForeColor = true;
            this.metroProgressSpinner1.UseSelectable = true;
            this.metroProgressSpinner1.Value = 25;
            this.metroProgressSpinner1.Visible = false;
            // 
            // lblMessageBackup
            // 
            this.lblMessageBackup.AutoSize = true;
            this.lblMessageBackup.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblMessageBackup.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblMessageBackup.Location = new System.Drawing.Point(5, 174);
            this.lblMessageBackup.Name = "lblMessageBackup";
            this.lblMessageBackup.Size = new System.Drawing.Size(16, 15);
            this.lblMessageBackup.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblMessageBackup.TabIndex = 8;
            this.lblMessageBackup.Text = "...";
            // 
            // metroLabel25
            // 
            this.metroLabel25.AutoSize = true;
            this.metroLabel25.BackColor = System.Drawing.SystemColors.Control;
            this.metroLabel25.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel25.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel25.Location = new System.Drawing.Point(3, 148);
            this.metroLabel25.Name = "metroLabel25";
            this.metroLabel25.Size = new System.Drawing.Size(57, 15);
            this.metroLabel25.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel25.TabIndex = 7;
            this.metroLabel25.Text = "Relatório:";
            // 
            // lblTimeTotal
            // 
            this.lblTimeTotal.AutoSize = true;
            this.lblTimeTotal.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblTimeTotal.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblTimeTotal.Location = new System.Drawing.Point(367, 87);
            this.lblTimeTotal.Name = "lblTimeTotal";
            this.lblTimeTotal.Size = new System.Drawing.Size(16, 15);
            this.lblTimeTotal.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblTimeTotal.TabIndex = 6;
            this.lblTimeTotal.Text = "...";
            // 
            // lblNextBackup
            // 
            this.lblNextBackup.AutoSize = true;
            this.lblNextBackup.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblNextBackup.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblNextBackup.Location = new System.Drawing.Point(112, 33);
            this.lblNextBackup.Name = "lblNextBackup";
            this.lblNextBackup.Size = new System.Drawing.Size(16, 15);
            this.lblNextBackup.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblNextBackup.TabIndex = 4;
            this.lblNextBackup.Text = "...";
            // 
            // metroLabel23
            // 
            this.metroLabel23.AutoSize = true;
            this.metroLabel23.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel23.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel23.Location = new System.Drawing.Point(5, 33);
            this.metroLabel23.Name = "metroLabel23";
            this.metroLabel23.Size = new System.Drawing.Size(97, 15);
            this.metroLabel23.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel23.TabIndex = 3;
            this.metroLabel23.Text = "Próximo Backup:";
            // 
            // lblLastBackup
            // 
            this.lblLastBackup.AutoSize = true;
            this.lblLastBackup.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblLastBackup.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblLastBackup.Location = new System.Drawing.Point(112, 51);
            this.lblLastBackup.Name = "lblLastBackup";
            this.lblLastBackup.Size = new System.Drawing.Size(16, 15);
            this.lblLastBackup.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblLastBackup.TabIndex = 2;
            this.lblLastBackup.Text = "...";
            // 
            // metroLabel21
            // 
            this.metroLabel21.AutoSize = true;
            this.metroLabel21.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel21.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel21.Location = new System.Drawing.Point(5, 51);
            this.metroLabel21.Name = "metroLabel21";
            this.metroLabel21.Size = new System.Drawing.Size(88, 15);
            this.metroLabel21.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel21.TabIndex = 1;
            this.metroLabel21.Text = "Último Backup:";
            // 
            // lblStatusBackup
            // 
            this.lblStatusBackup.AutoSize = true;
            this.lblStatusBackup.BackColor = System.Drawing.Color.White;
            this.lblStatusBackup.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblStatusBackup.ForeColor = System.Drawing.Color.White;
            this.lblStatusBackup.Location = new System.Drawing.Point(7, 225);
            this.lblStatusBackup.Name = "lblStatusBackup";
            this.lblStatusBackup.Size = new System.Drawing.Size(16, 15);
            this.lblStatusBackup.TabIndex = 0;
            this.lblStatusBackup.Text = "...";
            this.lblStatusBackup.Theme = MetroFramework.MetroThemeStyle.Dark;
            // 
            // tileAction
            // 
            this.tileAction.ActiveControl = null;
            this.tileAction.Controls.Add(this.btnUpload);
            this.tileAction.Controls.Add(this.btnPathBackup);
            this.tileAction.Controls.Add(this.btnBackup);
            this.tileAction.Location = new System.Drawing.Point(374, 7);
            this.tileAction.Name = "tileAction";
            this.tileAction.Size = new System.Drawing.Size(325, 70);
            this.tileAction.Style = MetroFramework.MetroColorStyle.Blue;
            this.tileAction.TabIndex = 11;
            this.tileAction.Text = "Ações";
            this.tileAction.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tileAction.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.tileAction.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.tileAction.UseSelectable = true;
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(219, 39);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(98, 23);
            this.btnUpload.TabIndex = 2;
            this.btnUpload.Text = "&Upload backup";
            this.metroToolTip1.SetToolTip(this.btnUpload, "Força o upload do ultimo backup para as nuvens.");
            this.btnUpload.UseSelectable = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnPathBackup
            // 
            this.btnPathBackup.Location = new System.Drawing.Point(112, 39);
            this.btnPathBackup.Name = "btnPathBackup";
            this.btnPathBackup.Size = new System.Drawing.Size(100, 23);
            this.btnPathBackup.TabIndex = 1;
            this.btnPathBackup.Text = "&Armazenamentos";
            this.metroToolTip1.SetToolTip(this.btnPathBackup, "Abre os locais em que os backups estão sendo armazenados.");
            this.btnPathBackup.UseSelectable = true;
            this.btnPathBackup.Click += new System.EventHandler(this.btnPathBackup_Click);
            // 
            // btnBackup
            // 
            this.btnBackup.Location = new System.Drawing.Point(5, 39);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(99, 23);
            this.btnBackup.TabIndex = 0;
            this.btnBackup.Text = "Realizar &backup";
            this.metroToolTip1.SetToolTip(this.btnBackup, "Força execução do agendamento do backup.");
            this.btnBackup.UseSelectable = true;
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // tileBackup
            // 
            this.tileBackup.ActiveControl = null;
            this.tileBackup.BackColor = System.Drawing.SystemColors.Control;
            this.tileBackup.Controls.Add(this.lblVersionSql);
            this.tileBackup.Controls.Add(this.lblIndexSpace);
            this.tileBackup.Controls.Add(this.lblSpaceAvailable);
            this.tileBackup.Controls.Add(this.lblDataSpaceUsage);
            this.tileBackup.Controls.Add(this.metroLabel50);
            this.tileBackup.Controls.Add(this.metroLabel49);
            this.tileBackup.Controls.Add(this.metroLabel48);
            this.tileBackup.Controls.Add(this.metroLabel47);
            this.tileBackup.Controls.Add(this.lblLastDiffDb);
            this.tileBackup.Controls.Add(this.metroLabel42);
            this.tileBackup.Controls.Add(this.lblLastBackupDB);
            this.tileBackup.Controls.Add(this.metroLabel43);
            this.tileBackup.Controls.Add(this.lblCreateDate);
            this.tileBackup.Controls.Add(this.metroLabel41);
            this.tileBackup.Controls.Add(this.lblPathBackup);
            this.tileBackup.Controls.Add(this.lblDatabase);
            this.tileBackup.Controls.Add(this.lblServerDatabase);
            this.tileBackup.Controls.Add(this.lblPathBackupText);
            this.tileBackup.Controls.Add(this.metroLabel4);
            this.tileBackup.Controls.Add(this.metroLabel3);
            this.tileBackup.Location = new System.Drawing.Point(0, 83);
            this.tileBackup.Name = "tileBackup";
            this.tileBackup.Size = new System.Drawing.Size(699, 146);
            this.tileBackup.Style = MetroFramework.MetroColorStyle.Blue;
            this.tileBackup.TabIndex = 10;
            this.tileBackup.Text = "Banco de Dados / Backup";
            this.tileBackup.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tileBackup.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.tileBackup.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.tileBackup.UseSelectable = true;
            // 
            // lblVersionSql
            // 
            this.lblVersionSql.AutoSize = true;
            this.lblVersionSql.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblVersionSql.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblVersionSql.Location = new System.Drawing.Point(331, 90);
            this.lblVersionSql.Name = "lblVersionSql";
            this.lblVersionSql.Size = new System.Drawing.Size(16, 15);
            this.lblVersionSql.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblVersionSql.TabIndex = 60;
            this.lblVersionSql.Text = "...";
            // 
            // lblIndexSpace
            // 
            this.lblIndexSpace.AutoSize = true;
            this.lblIndexSpace.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblIndexSpace.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblIndexSpace.Location = new System.Drawing.Point(579, 68);
            this.lblIndexSpace.Name = "lblIndexSpace";
            this.lblIndexSpace.Size = new System.Drawing.Size(16, 15);
            this.lblIndexSpace.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblIndexSpace.TabIndex = 59;
            this.lblIndexSpace.Text = "...";
            // 
            // lblSpaceAvailable
            // 
            this.lblSpaceAvailable.AutoSize = true;
            this.lblSpaceAvailable.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblSpaceAvailable.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblSpaceAvailable.Location = new System.Drawing.Point(579, 48);
            this.lblSpaceAvailable.Name = "lblSpaceAvailable";
            this.lblSpaceAvailable.Size = new System.Drawing.Size(16, 15);
            this.lblSpaceAvailable.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblSpaceAvailable.TabIndex = 58;
            this.lblSpaceAvailable.Text = "...";
            // 
            // lblDataSpaceUsage
            // 
            this.lblDataSpaceUsage.AutoSize = true;
            this.lblDataSpaceUsage.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblDataSpaceUsage.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblDataSpaceUsage.Location = new System.Drawing.Point(579, 30);
            this.lblDataSpaceUsage.Name = "lblDataSpaceUsage";
            this.lblDataSpaceUsage.Size = new System.Drawing.Size(16, 15);
            this.lblDataSpaceUsage.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblDataSpaceUsage.TabIndex = 57;
            this.lblDataSpaceUsage.Text = "...";
            // 
            // metroLabel50
            // 
            this.metroLabel50.AutoSize = true;
            this.metroLabel50.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel50.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel50.Location = new System.Drawing.Point(258, 90);
            this.metroLabel50.Name = "metroLabel50";
            this.metroLabel50.Size = new System.Drawing.Size(72, 15);
            this.metroLabel50.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel50.TabIndex = 56;
            this.metroLabel50.Text = "SQL Version:";
            // 
            // metroLabel49
            // 
            this.metroLabel49.AutoSize = true;
            this.metroLabel49.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel49.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel49.Location = new System.Drawing.Point(502, 68);
            this.metroLabel49.Name = "metroLabel49";
            this.metroLabel49.Size = new System.Drawing.Size(39, 15);
            this.metroLabel49.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel49.TabIndex = 55;
            this.metroLabel49.Text = "Index:";
            // 
            // metroLabel48
            // 
            this.metroLabel48.AutoSize = true;
            this.metroLabel48.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel48.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel48.Location = new System.Drawing.Point(502, 48);
            this.metroLabel48.Name = "metroLabel48";
            this.metroLabel48.Size = new System.Drawing.Size(65, 15);
            this.metroLabel48.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel48.TabIndex = 54;
            this.metroLabel48.Text = "Disponível:";
            // 
            // metroLabel47
            // 
            this.metroLabel47.AutoSize = true;
            this.metroLabel47.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel47.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel47.Location = new System.Drawing.Point(502, 30);
            this.metroLabel47.Name = "metroLabel47";
            this.metroLabel47.Size = new System.Drawing.Size(43, 15);
            this.metroLabel47.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel47.TabIndex = 53;
            this.metroLabel47.Text = "Usado:";
            // 
            // lblLastDiffDb
            // 
            this.lblLastDiffDb.AutoSize = true;
            this.lblLastDiffDb.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblLastDiffDb.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblLastDiffDb.Location = new System.Drawing.Point(374, 70);
            this.lblLastDiffDb.Name = "lblLastDiffDb";
            this.lblLastDiffDb.Size = new System.Drawing.Size(16, 15);
            this.lblLastDiffDb.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblLastDiffDb.TabIndex = 52;
            this.lblLastDiffDb.Text = "...";
            // 
            // metroLabel42
            // 
            this.metroLabel42.AutoSize = true;
            this.metroLabel42.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel42.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel42.Location = new System.Drawing.Point(258, 70);
            this.metroLabel42.Name = "metroLabel42";
            this.metroLabel42.Size = new System.Drawing.Size(110, 15);
            this.metroLabel42.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel42.TabIndex = 51;
            this.metroLabel42.Text = "Último Backup Diff:";
            // 
            // lblLastBackupDB
            // 
            this.lblLastBackupDB.AutoSize = true;
            this.lblLastBackupDB.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblLastBackupDB.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblLastBackupDB.Location = new System.Drawing.Point(374, 48);
            this.lblLastBackupDB.Name = "lblLastBackupDB";
            this.lblLastBackupDB.Size = new System.Drawing.Size(16, 15);
            this.lblLastBackupDB.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblLastBackupDB.TabIndex = 50;
            this.lblLastBackupDB.Text = "...";
            // 
            // metroLabel43
            // 
            this.metroLabel43.AutoSize = true;
            this.metroLabel43.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel43.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel43.Location = new System.Drawing.Point(258, 30);
            this.metroLabel43.Name = "metroLabel43";
            this.metroLabel43.Size = new System.Drawing.Size(77, 15);
            this.metroLabel43.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel43.TabIndex = 49;
            this.metroLabel43.Text = "Data Criação:";
            // 
            // lblCreateDate
            // 
            this.lblCreateDate.AutoSize = true;
            this.lblCreateDate.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblCreateDate.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblCreateDate.Location = new System.Drawing.Point(374, 30);
            this.lblCreateDate.Name = "lblCreateDate";
            this.lblCreateDate.Size = new System.Drawing.Size(16, 15);
            this.lblCreateDate.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblCreateDate.TabIndex = 48;
            this.lblCreateDate.Text = "...";
            // 
            // metroLabel41
            // 
            this.metroLabel41.AutoSize = true;
            this.metroLabel41.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel41.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel41.Location = new System.Drawing.Point(258, 50);
            this.metroLabel41.Name = "metroLabel41";
            this.metroLabel41.Size = new System.Drawing.Size(88, 15);
            this.metroLabel41.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel41.TabIndex = 6;
            this.metroLabel41.Text = "Último Backup:";
            // 
            // lblPathBackup
            // 
            this.lblPathBackup.AutoSize = true;
            this.lblPathBackup.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblPathBackup.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblPathBackup.Location = new System.Drawing.Point(106, 68);
            this.lblPathBackup.Name = "lblPathBackup";
            this.lblPathBackup.Size = new System.Drawing.Size(16, 15);
            this.lblPathBackup.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblPathBackup.TabIndex = 5;
            this.lblPathBackup.Text = "...";
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblDatabase.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblDatabase.Location = new System.Drawing.Point(106, 48);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(16, 15);
            this.lblDatabase.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblDatabase.TabIndex = 4;
            this.lblDatabase.Text = "...";
            // 
            // lblServerDatabase
            // 
            this.lblServerDatabase.AutoSize = true;
            this.lblServerDatabase.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblServerDatabase.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblServerDatabase.Location = new System.Drawing.Point(106, 30);
            this.lblServerDatabase.Name = "lblServerDatabase";
            this.lblServerDatabase.Size = new System.Drawing.Size(16, 15);
            this.lblServerDatabase.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblServerDatabase.TabIndex = 3;
            this.lblServerDatabase.Text = "...";
            // 
            // lblPathBackupText
            // 
            this.lblPathBackupText.AutoSize = true;
            this.lblPathBackupText.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblPathBackupText.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblPathBackupText.Location = new System.Drawing.Point(5, 68);
            this.lblPathBackupText.Name = "lblPathBackupText";
            this.lblPathBackupText.Size = new System.Drawing.Size(97, 15);
            this.lblPathBackupText.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblPathBackupText.TabIndex = 2;
            this.lblPathBackupText.Text = "Local do Backup:";
            // 
            // metroLabel4
            // 
            this.metroLabel4.AutoSize = true;
            this.metroLabel4.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel4.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel4.Location = new System.Drawing.Point(5, 48);
            this.metroLabel4.Name = "metroLabel4";
            this.metroLabel4.Size = new System.Drawing.Size(95, 15);
            this.metroLabel4.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel4.TabIndex = 1;
            this.metroLabel4.Text = "Banco de Dados:";
            // 
            // metroLabel3
            // 
            this.metroLabel3.AutoSize = true;
            this.metroLabel3.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel3.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel3.Location = new System.Drawing.Point(5, 30);
            this.metroLabel3.Name = "metroLabel3";
            this.metroLabel3.Size = new System.Drawing.Size(53, 15);
            this.metroLabel3.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel3.TabIndex = 0;
            this.metroLabel3.Text = "Servidor:";
            // 
            // tileCompany
            // 
            this.tileCompany.ActiveControl = null;
            this.tileCompany.Controls.Add(this.lblCompanyCNPJ);
            this.tileCompany.Controls.Add(this.lblCompanyName);
            this.tileCompany.Controls.Add(this.metroLabel2);
            this.tileCompany.Controls.Add(this.metroLabel1);
            this.tileCompany.Location = new System.Drawing.Point(0, 7);
            this.tileCompany.Name = "tileCompany";
            this.tileCompany.Size = new System.Drawing.Size(368, 70);
            this.tileCompany.Style = MetroFramework.MetroColorStyle.Blue;
            this.tileCompany.TabIndex = 9;
            this.tileCompany.Text = "Empresa";
            this.tileCompany.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tileCompany.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.tileCompany.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.tileCompany.UseSelectable = true;
            // 
            // lblCompanyCNPJ
            // 
            this.lblCompanyCNPJ.AutoSize = true;
            this.lblCompanyCNPJ.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblCompanyCNPJ.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.lblCompanyCNPJ.Location = new System.Drawing.Point(53, 47);
            this.lblCompanyCNPJ.Name = "lblCompanyCNPJ";
            this.lblCompanyCNPJ.Size = new System.Drawing.Size(16, 15);
            this.lblCompanyCNPJ.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblCompanyCNPJ.TabIndex = 3;
            this.lblCompanyCNPJ.Text = "...";
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblCompanyName.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.lblCompanyName.Location = new System.Drawing.Point(53, 28);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(16, 15);
            this.lblCompanyName.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblCompanyName.TabIndex = 2;
            this.lblCompanyName.Text = "...";
            // 
            // metroLabel2
            // 
            this.metroLabel2.AutoSize = true;
            this.metroLabel2.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel2.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel2.Location = new System.Drawing.Point(4, 47);
            this.metroLabel2.Name = "metroLabel2";
            this.metroLabel2.Size = new System.Drawing.Size(37, 15);
            this.metroLabel2.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel2.TabIndex = 1;
            this.metroLabel2.Text = "CNPJ:";
            // 
            // metroLabel1
            // 
            this.metroLabel1.AutoSize = true;
            this.metroLabel1.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel1.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel1.Location = new System.Drawing.Point(4, 28);
            this.metroLabel1.Name = "metroLabel1";
            this.metroLabel1.Size = new System.Drawing.Size(43, 15);
            this.metroLabel1.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel1.TabIndex = 0;
            this.metroLabel1.Text = "Nome:";
            // 
            // tbBackup
            // 
            this.tbBackup.Controls.Add(this.metroPanel3);
            this.tbBackup.HorizontalScrollbarBarColor = true;
            this.tbBackup.HorizontalScrollbarHighlightOnWheel = false;
            this.tbBackup.HorizontalScrollbarSize = 10;
            this.tbBackup.Location = new System.Drawing.Point(4, 38);
            this.tbBackup.Name = "tbBackup";
            this.tbBackup.Size = new System.Drawing.Size(710, 519);
            this.tbBackup.TabIndex = 1;
            this.tbBackup.Text = "Gerenciar Backup";
            this.tbBackup.VerticalScrollbarBarColor = true;
            this.tbBackup.VerticalScrollbarHighlightOnWheel = false;
            this.tbBackup.VerticalScrollbarSize = 10;
            // 
            // metroPanel3
            // 
            this.metroPanel3.Controls.Add(this.metroTile4);
            this.metroPanel3.Controls.Add(this.metroTile10);
            this.metroPanel3.Controls.Add(this.metroTile9);
            this.metroPanel3.Controls.Add(this.metroTile7);
            this.metroPanel3.Controls.Add(this.metroTile6);
            this.metroPanel3.HorizontalScrollbarBarColor = true;
            this.metroPanel3.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel3.HorizontalScrollbarSize = 10;
            this.metroPanel3.Location = new System.Drawing.Point(3, 3);
            this.metroPanel3.Name = "metroPanel3";
            this.metroPanel3.Size = new System.Drawing.Size(707, 520);
            this.metroPanel3.TabIndex = 10;
            this.metroPanel3.VerticalScrollbarBarColor = true;
            this.metroPanel3.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel3.VerticalScrollbarSize = 10;
            // 
            // metroTile4
            // 
            this.metroTile4.ActiveControl = null;
            this.metroTile4.Controls.Add(this.cbCompress);
            this.metroTile4.Location = new System.Drawing.Point(358, 290);
            this.metroTile4.Name = "metroTile4";
            this.metroTile4.Size = new System.Drawing.Size(346, 96);
            this.metroTile4.TabIndex = 14;
            this.metroTile4.Text = "Tipo de Compactação";
            this.metroTile4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.metroTile4.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.metroTile4.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.metroTile4.UseSelectable = true;
            // 
            // cbCompress
            // 
            this.cbCompress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbCompress.FontSize = MetroFramework.MetroComboBoxSize.Small;
            this.cbCompress.FormattingEnabled = true;
            this.cbCompress.ItemHeight = 19;
            this.cbCompress.Items.AddRange(new object[] {
            "DotNetZip",
            "SharpZipLib",
            "7-Zip",
            "WinRar"});
            this.cbCompress.Location = new System.Drawing.Point(11, 35);
            this.cbCompress.Name = "cbCompress";
            this.cbCompress.Size = new System.Drawing.Size(313, 25);
            this.cbCompress.TabIndex = 0;
            this.metroToolTip1.SetToolTip(this.cbCompress, "Selecione o sistema de compactação para o backup.");
            this.cbCompress.UseSelectable = true;
            // 
            // metroTile10
            // 
            this.metroTile10.ActiveControl = null;
            this.metroTile10.Controls.Add(this.txtEmail3);
            this.metroTile10.Controls.Add(this.txtEmail2);
            this.metroTile10.Controls.Add(this.txtEmail1);
            this.metroTile10.Controls.Add(this.metroLabel17);
            this.metroTile10.Controls.Add(this.metroLabel16);
            this.metroTile10.Controls.Add(this.metroLabel15);
            this.metroTile10.Location = new System.Drawing.Point(1, 322);
            this.metroTile10.Name = "metroTile10";
            this.metroTile10.Size = new System.Drawing.Size(353, 128);
            this.metroTile10.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroTile10.TabIndex = 13;
            this.metroTile10.Text = "Aviso de Backup";
            this.metroTile10.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.metroTile10.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.metroTile10.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.metroTile10.UseSelectable = true;
            // 
            // txtEmail3
            // 
            this.txtEmail3.Location = new System.Drawing.Point(65, 94);
            this.txtEmail3.Name = "txtEmail3";
            this.txtEmail3.Size = new System.Drawing.Size(271, 20);
            this.txtEmail3.TabIndex = 8;
            this.txtEmail3.Leave += new System.EventHandler(this.txtEmail3_Leave);
            // 
            // txtEmail2
            // 
            this.txtEmail2.Location = new System.Drawing.Point(65, 68);
            this.txtEmail2.Name = "txtEmail2";
            this.txtEmail2.Size = new System.Drawing.Size(271, 20);
            this.txtEmail2.TabIndex = 7;
            this.txtEmail2.Leave += new System.EventHandler(this.txtEmail2_Leave);
            // 
            // txtEmail1
            // 
            this.txtEmail1.Location = new System.Drawing.Point(65, 42);
            this.txtEmail1.Name = "txtEmail1";
            this.txtEmail1.Size = new System.Drawing.Size(271, 20);
            this.txtEmail1.TabIndex = 6;
            this.txtEmail1.Leave += new System.EventHandler(this.txtEmail1_Leave);
            // 
            // metroLabel17
            // 
            this.metroLabel17.AutoSize = true;
            this.metroLabel17.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel17.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel17.Location = new System.Drawing.Point(9, 94);
            this.metroLabel17.Name = "metroLabel17";
            this.metroLabel17.Size = new System.Drawing.Size(50, 15);
            this.metroLabel17.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel17.TabIndex = 2;
            this.metroLabel17.Text = "E-mail 3";
            // 
            // metroLabel16
            // 
            this.metroLabel16.AutoSize = true;
            this.metroLabel16.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel16.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel16.Location = new System.Drawing.Point(9, 68);
            this.metroLabel16.Name = "metroLabel16";
            this.metroLabel16.Size = new System.Drawing.Size(50, 15);
            this.metroLabel16.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel16.TabIndex = 1;
            this.metroLabel16.Text = "E-mail 2";
            // 
            // metroLabel15
            // 
            this.metroLabel15.AutoSize = true;
            this.metroLabel15.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel15.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel15.Location = new System.Drawing.Point(9, 42);
            this.metroLabel15.Name = "metroLabel15";
            this.metroLabel15.Size = new System.Drawing.Size(50, 15);
            this.metroLabel15.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel15.TabIndex = 0;
            this.metroLabel15.Text = "E-mail 1";
            // 
            // metroTile9
            // 
            this.metroTile9.ActiveControl = null;
            this.metroTile9.Controls.Add(this.btnCancel);
            this.metroTile9.Controls.Add(this.btnEdit);
            this.metroTile9.Controls.Add(this.btnSave);
            this.metroTile9.Location = new System.Drawing.Point(358, 390);
            this.metroTile9.Name = "metroTile9";
            this.metroTile9.Size = new System.Drawing.Size(346, 60);
            this.metroTile9.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroTile9.TabIndex = 12;
            this.metroTile9.Text = "Ações";
            this.metroTile9.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.metroTile9.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.metroTile9.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.metroTile9.UseSelectable = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(107, 32);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancelar";
            this.btnCancel.UseSelectable = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(6, 32);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(95, 23);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "&Editar";
            this.btnEdit.UseSelectable = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(208, 32);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(95, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "&Salvar";
            this.btnSave.UseSelectable = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // metroTile7
            // 
            this.metroTile7.ActiveControl = null;
            this.metroTile7.Controls.Add(this.metroPanel5);
            this.metroTile7.Controls.Add(this.metroPanel4);
            this.metroTile7.Controls.Add(this.metroPanel1);
            this.metroTile7.Controls.Add(this.metroPanel2);
            this.metroTile7.Location = new System.Drawing.Point(358, -2);
            this.metroTile7.Name = "metroTile7";
            this.metroTile7.Size = new System.Drawing.Size(346, 286);
            this.metroTile7.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroTile7.TabIndex = 11;
            this.metroTile7.Text = "Agendamento";
            this.metroTile7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.metroTile7.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.metroTile7.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.metroTile7.UseSelectable = true;
            // 
            // metroPanel5
            // 
            this.metroPanel5.Controls.Add(this.toggleShrink);
            this.metroPanel5.Controls.Add(this.metroLabel27);
            this.metroPanel5.HorizontalScrollbarBarColor = true;
            this.metroPanel5.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel5.HorizontalScrollbarSize = 10;
            this.metroPanel5.Location = new System.Drawing.Point(9, 241);
            this.metroPanel5.Name = "metroPanel5";
            this.metroPanel5.Size = new System.Drawing.Size(326, 36);
            this.metroPanel5.TabIndex = 6;
            this.metroToolTip1.SetToolTip(this.metroPanel5, "Habilita a execução do shrink antes da execução do backup no sistema.");
            this.metroPanel5.VerticalScrollbarBarColor = true;
            this.metroPanel5.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel5.VerticalScrollbarSize = 10;
            // 
            // toggleShrink
            // 
            this.toggleShrink.AutoSize = true;
            this.toggleShrink.Checked = true;
            this.toggleShrink.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toggleShrink.Location = new System.Drawing.Point(114, 10);
            this.toggleShrink.Name = "toggleShrink";
            this.toggleShrink.Size = new System.Drawing.Size(80, 17);
            this.toggleShrink.TabIndex = 5;
            this.toggleShrink.Text = "On";
            this.metroToolTip1.SetToolTip(this.toggleShrink, "Habilita a execução do shrink antes da execução do backup no sistema.");
            this.toggleShrink.UseSelectable = true;
            // 
            // metroLabel27
            // 
            this.metroLabel27.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.metroLabel27.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel27.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel27.Location = new System.Drawing.Point(11, 11);
            this.metroLabel27.Name = "metroLabel27";
            this.metroLabel27.Size = new System.Drawing.Size(104, 14);
            this.metroLabel27.Style = MetroFramework.MetroColorStyle.Black;
            this.metroLabel27.TabIndex = 4;
            this.metroLabel27.Text = "Ativar Shrink";
            this.metroToolTip1.SetToolTip(this.metroLabel27, "Habilita a execução do shrink antes da execução do backup no sistema.");
            // 
            // metroPanel4
            // 
            this.metroPanel4.Controls.Add(this.metroLabel20);
            this.metroPanel4.Controls.Add(this.metroLabel8);
            this.metroPanel4.Controls.Add(this.txtHourIndex);
            this.metroPanel4.Controls.Add(this.toggleIndex);
            this.metroPanel4.HorizontalScrollbarBarColor = true;
            this.metroPanel4.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel4.HorizontalScrollbarSize = 10;
            this.metroPanel4.Location = new System.Drawing.Point(9, 193);
            this.metroPanel4.Name = "metroPanel4";
            this.metroPanel4.Size = new System.Drawing.Size(326, 41);
            this.metroPanel4.TabIndex = 5;
            this.metroToolTip1.SetToolTip(this.metroPanel4, "Habilita reoganização de índice no banco de dados no horario agendado.");
            this.metroPanel4.VerticalScrollbarBarColor = true;
            this.metroPanel4.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel4.VerticalScrollbarSize = 10;
            // 
            // metroLabel20
            // 
            this.metroLabel20.AutoSize = true;
            this.metroLabel20.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel20.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel20.Location = new System.Drawing.Point(5, 14);
            this.metroLabel20.Name = "metroLabel20";
            this.metroLabel20.Size = new System.Drawing.Size(104, 15);
            this.metroLabel20.Style = MetroFramework.MetroColorStyle.Black;
            this.metroLabel20.TabIndex = 36;
            this.metroLabel20.Text = "Reorganizar Índice";
            this.metroToolTip1.SetToolTip(this.metroLabel20, "Habilita reoganização de índice no banco de dados no horario agendado.");
            // 
            // metroLabel8
            // 
            this.metroLabel8.AutoSize = true;
            this.metroLabel8.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel8.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel8.Location = new System.Drawing.Point(208, 14);
            this.metroLabel8.Name = "metroLabel8";
            this.metroLabel8.Size = new System.Drawing.Size(47, 15);
            this.metroLabel8.Style = MetroFramework.MetroColorStyle.Black;
            this.metroLabel8.TabIndex = 35;
            this.metroLabel8.Text = "Horário";
            this.metroToolTip1.SetToolTip(this.metroLabel8, "Habilita reoganização de índice no banco de dados no horario agendado.");
            // 
            // txtHourIndex
            // 
            this.txtHourIndex.Location = new System.Drawing.Point(265, 11);
            this.txtHourIndex.Mask = "##:##";
            this.txtHourIndex.Name = "txtHourIndex";
            this.txtHourIndex.Size = new System.Drawing.Size(50, 20);
            this.txtHourIndex.TabIndex = 34;
            this.txtHourIndex.Text = "2200";
            this.metroToolTip1.SetToolTip(this.txtHourIndex, "Habilita reoganização de índice no banco de dados no horario agendado.");
            // 
            // toggleIndex
            // 
            this.toggleIndex.AutoSize = true;
            this.toggleIndex.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.toggleIndex.Checked = true;
            this.toggleIndex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toggleIndex.Location = new System.Drawing.Point(115, 14);
            this.toggleIndex.Name = "toggleIndex";
            this.toggleIndex.Size = new System.Drawing.Size(80, 17);
            this.toggleIndex.TabIndex = 33;
            this.toggleIndex.Text = "On";
            this.metroToolTip1.SetToolTip(this.toggleIndex, "Habilita reoganização de índice no banco de dados no horario agendado.");
            this.toggleIndex.UseSelectable = true;
            this.toggleIndex.CheckedChanged += new System.EventHandler(this.toggleIndex_CheckedChanged);
            // 
            // metroPanel1
            // 
            this.metroPanel1.Controls.Add(this.nuValorNovoMestre);
            this.metroPanel1.Controls.Add(this.metroLabel32);
            this.metroPanel1.Controls.Add(this.txtTextoNovoMestre);
            this.metroPanel1.Controls.Add(this.metroLabel29);
            this.metroPanel1.Controls.Add(this.rbDias);
            this.metroPanel1.Controls.Add(this.rbPercentage);
            this.metroPanel1.Controls.Add(this.btnReactiveMaster);
            this.metroPanel1.Controls.Add(this.metroLabel19);
            this.metroPanel1.Controls.Add(this.toggleDiff);
            this.metroPanel1.HorizontalScrollbarBarColor = true;
            this.metroPanel1.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel1.HorizontalScrollbarSize = 10;
            this.metroPanel1.Location = new System.Drawing.Point(9, 80);
            this.metroPanel1.Name = "metroPanel1";
            this.metroPanel1.Size = new System.Drawing.Size(326, 106);
            this.metroPanel1.TabIndex = 4;
            this.metroPanel1.VerticalScrollbarBarColor = true;
            this.metroPanel1.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel1.VerticalScrollbarSize = 10;
            // 
            // nuValorNovoMestre
            // 
            this.nuValorNovoMestre.Location = new System.Drawing.Point(197, 75);
            this.nuValorNovoMestre.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nuValorNovoMestre.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nuValorNovoMestre.Name = "nuValorNovoMestre";
            this.nuValorNovoMestre.Size = new System.Drawing.Size(42, 20);
            this.nuValorNovoMestre.TabIndex = 48;
            this.nuValorNovoMestre.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // metroLabel32
            // 
            this.metroLabel32.AutoSize = true;
            this.metroLabel32.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel32.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel32.Location = new System.Drawing.Point(5, 77);
            this.metroLabel32.Name = "metroLabel32";
            this.metroLabel32.Size = new System.Drawing.Size(185, 15);
            this.metroLabel32.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel32.TabIndex = 47;
            this.metroLabel32.Text = "Gerar novo mestre quando atingir";
            // 
            // txtTextoNovoMestre
            // 
            this.txtTextoNovoMestre.AutoSize = true;
            this.txtTextoNovoMestre.FontSize = MetroFramework.MetroLabelSize.Small;
            this.txtTextoNovoMestre.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.txtTextoNovoMestre.Location = new System.Drawing.Point(244, 77);
            this.txtTextoNovoMestre.Name = "txtTextoNovoMestre";
            this.txtTextoNovoMestre.Size = new System.Drawing.Size(16, 15);
            this.txtTextoNovoMestre.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtTextoNovoMestre.TabIndex = 46;
            this.txtTextoNovoMestre.Text = "...";
            // 
            // metroLabel29
            // 
            this.metroLabel29.AutoSize = true;
            this.metroLabel29.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel29.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel29.Location = new System.Drawing.Point(5, 45);
            this.metroLabel29.Name = "metroLabel29";
            this.metroLabel29.Size = new System.Drawing.Size(138, 15);
            this.metroLabel29.Style = MetroFramework.MetroColorStyle.Black;
            this.metroLabel29.TabIndex = 44;
            this.metroLabel29.Text = "Novo Backup Mestre por";
            // 
            // rbDias
            // 
            this.rbDias.AutoSize = true;
            this.rbDias.Location = new System.Drawing.Point(253, 45);
            this.rbDias.Name = "rbDias";
            this.rbDias.Size = new System.Drawing.Size(45, 15);
            this.rbDias.TabIndex = 43;
            this.rbDias.Text = "Dias";
            this.metroToolTip1.SetToolTip(this.rbDias, "Habilita um novo backup mestre depois de uma determinada quantidade de dias.");
            this.rbDias.UseSelectable = true;
            this.rbDias.Click += new System.EventHandler(this.rbDias_CheckedChanged);
            // 
            // rbPercentage
            // 
            this.rbPercentage.AutoSize = true;
            this.rbPercentage.Checked = true;
            this.rbPercentage.Location = new System.Drawing.Point(159, 45);
            this.rbPercentage.Name = "rbPercentage";
            this.rbPercentage.Size = new System.Drawing.Size(79, 15);
            this.rbPercentage.TabIndex = 42;
            this.rbPercentage.TabStop = true;
            this.rbPercentage.Text = "Percentual";
            this.metroToolTip1.SetToolTip(this.rbPercentage, "Habilita um novo backup mestre quando o backup diferencial atingir um percetual d" +
        "e tamanho em relação ao mestre.");
            this.rbPercentage.UseSelectable = true;
            this.rbPercentage.Click += new System.EventHandler(this.rbPercentage_CheckedChanged);
            // 
            // btnReactiveMaster
            // 
            this.btnReactiveMaster.Location = new System.Drawing.Point(177, 10);
            this.btnReactiveMaster.Name = "btnReactiveMaster";
            this.btnReactiveMaster.Size = new System.Drawing.Size(140, 23);
            this.btnReactiveMaster.TabIndex = 41;
            this.btnReactiveMaster.Text = "Reativar Backup &Mestre";
            this.metroToolTip1.SetToolTip(this.btnReactiveMaster, "Habilita para o proximo agendamento a geração de um backup mestre. Backup mestre" +
        " contem todo conteudo do banco até o momento do backup.");
            this.btnReactiveMaster.UseSelectable = true;
            this.btnReactiveMaster.Click += new System.EventHandler(this.btnReactiveMaster_Click);
            // 
            // metroLabel19
            // 
            this.metroLabel19.AutoSize = true;
            this.metroLabel19.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel19.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel19.Location = new System.Drawing.Point(5, 12);
            this.metroLabel19.Name = "metroLabel19";
            this.metroLabel19.Size = new System.Drawing.Size(63, 15);
            this.metroLabel19.Style = MetroFramework.MetroColorStyle.Black;
            this.metroLabel19.TabIndex = 40;
            this.metroLabel19.Text = "Diferencial";
            this.metroToolTip1.SetToolTip(this.metroLabel19, "Habilita o backup para realizar backups diferenciais. Backups diferenciais são ba" +
        "ckups que contem somente o valores transacionados depois que o backup mestre foi" +
        " realizado.");
            // 
            // toggleDiff
            // 
            this.toggleDiff.AutoSize = true;
            this.toggleDiff.Location = new System.Drawing.Point(73, 12);
            this.toggleDiff.Name = "toggleDiff";
            this.toggleDiff.Size = new System.Drawing.Size(80, 17);
            this.toggleDiff.TabIndex = 39;
            this.toggleDiff.Text = "Off";
            this.metroToolTip1.SetToolTip(this.toggleDiff, "Habilita o backup para realizar backups diferenciais. Backups diferenciais são ba" +
        "ckups que contem somente o valores transacionados depois que o backup mestre foi" +
        " realizado.");
            this.toggleDiff.UseSelectable = true;
            this.toggleDiff.Click += new System.EventHandler(this.toggleDiff_CheckedChanged);
            // 
            // metroPanel2
            // 
            this.metroPanel2.Controls.Add(this.txtInterval);
            this.metroPanel2.Controls.Add(this.txtFixedHour);
            this.metroPanel2.Controls.Add(this.rbInterval);
            this.metroPanel2.Controls.Add(this.rbFixedHour);
            this.metroPanel2.HorizontalScrollbarBarColor = true;
            this.metroPanel2.HorizontalScrollbarHighlightOnWheel = false;
            this.metroPanel2.HorizontalScrollbarSize = 10;
            this.metroPanel2.Location = new System.Drawing.Point(9, 35);
            this.metroPanel2.Name = "metroPanel2";
            this.metroPanel2.Size = new System.Drawing.Size(326, 38);
            this.metroPanel2.TabIndex = 3;
            this.metroPanel2.VerticalScrollbarBarColor = true;
            this.metroPanel2.VerticalScrollbarHighlightOnWheel = false;
            this.metroPanel2.VerticalScrollbarSize = 10;
            // 
            // txtInterval
            // 
            this.txtInterval.Location = new System.Drawing.Point(258, 9);
            this.txtInterval.Mask = "##:##";
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new System.Drawing.Size(50, 20);
            this.txtInterval.TabIndex = 7;
            this.txtInterval.Text = "1200";
            this.metroToolTip1.SetToolTip(this.txtInterval, "Horario intervalo será executado sempre que o tempo definido chegar ao fim.");
            this.txtInterval.Leave += new System.EventHandler(this.txtInterval_Leave);
            // 
            // txtFixedHour
            // 
            this.txtFixedHour.Location = new System.Drawing.Point(105, 9);
            this.txtFixedHour.Mask = "##:##";
            this.txtFixedHour.Name = "txtFixedHour";
            this.txtFixedHour.Size = new System.Drawing.Size(50, 20);
            this.txtFixedHour.TabIndex = 6;
            this.txtFixedHour.Text = "2300";
            this.metroToolTip1.SetToolTip(this.txtFixedHour, "Horario fixo será execudado todo dia no horario especificado.");
            this.txtFixedHour.Leave += new System.EventHandler(this.txtFixedHour_Leave);
            // 
            // rbInterval
            // 
            this.rbInterval.AutoSize = true;
            this.rbInterval.Checked = true;
            this.rbInterval.Location = new System.Drawing.Point(186, 11);
            this.rbInterval.Name = "rbInterval";
            this.rbInterval.Size = new System.Drawing.Size(69, 15);
            this.rbInterval.TabIndex = 3;
            this.rbInterval.TabStop = true;
            this.rbInterval.Text = "Intervalo";
            this.metroToolTip1.SetToolTip(this.rbInterval, "Horario intervalo será executado sempre que o tempo definido chegar ao fim.");
            this.rbInterval.UseSelectable = true;
            this.rbInterval.CheckedChanged += new System.EventHandler(this.rbInterval_CheckedChanged);
            // 
            // rbFixedHour
            // 
            this.rbFixedHour.AutoSize = true;
            this.rbFixedHour.Location = new System.Drawing.Point(12, 11);
            this.rbFixedHour.Name = "rbFixedHour";
            this.rbFixedHour.Size = new System.Drawing.Size(88, 15);
            this.rbFixedHour.TabIndex = 2;
            this.rbFixedHour.Text = "Horário Fixo";
            this.metroToolTip1.SetToolTip(this.rbFixedHour, "Horario fixo será execudado todo dia no horario especificado.");
            this.rbFixedHour.UseSelectable = true;
            this.rbFixedHour.CheckedChanged += new System.EventHandler(this.rbFixedHour_CheckedChanged);
            // 
            // metroTile6
            // 
            this.metroTile6.ActiveControl = null;
            this.metroTile6.BackColor = System.Drawing.SystemColors.Control;
            this.metroTile6.Controls.Add(this.txtPasswordNetwork);
            this.metroTile6.Controls.Add(this.metroLabel51);
            this.metroTile6.Controls.Add(this.txtUserNetwork);
            this.metroTile6.Controls.Add(this.metroLabel45);
            this.metroTile6.Controls.Add(this.nuQuantityBackup);
            this.metroTile6.Controls.Add(this.cbDriverLetter);
            this.metroTile6.Controls.Add(this.metroLabel28);
            this.metroTile6.Controls.Add(this.txtPathIP);
            this.metroTile6.Controls.Add(this.btnPathIP);
            this.metroTile6.Controls.Add(this.metroLabel22);
            this.metroTile6.Controls.Add(this.txtDatabase);
            this.metroTile6.Controls.Add(this.txtPassDatabase);
            this.metroTile6.Controls.Add(this.txtUserDatabase);
            this.metroTile6.Controls.Add(this.txtServerDatabase);
            this.metroTile6.Controls.Add(this.txtPathBackup);
            this.metroTile6.Controls.Add(this.metroLabel18);
            this.metroTile6.Controls.Add(this.btnDelPath);
            this.metroTile6.Controls.Add(this.btnAddPath);
            this.metroTile6.Controls.Add(this.metroLabel7);
            this.metroTile6.Controls.Add(this.btnDatabase);
            this.metroTile6.Controls.Add(this.metroLabel6);
            this.metroTile6.Controls.Add(this.btnServer);
            this.metroTile6.Controls.Add(this.metroLabel11);
            this.metroTile6.Controls.Add(this.metroLabel12);
            this.metroTile6.Controls.Add(this.metroLabel13);
            this.metroTile6.Location = new System.Drawing.Point(1, -2);
            this.metroTile6.Name = "metroTile6";
            this.metroTile6.Size = new System.Drawing.Size(353, 319);
            this.metroTile6.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroTile6.TabIndex = 10;
            this.metroTile6.Text = "Backup";
            this.metroTile6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.metroTile6.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.metroTile6.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.metroTile6.UseSelectable = true;
            // 
            // txtPasswordNetwork
            // 
            this.txtPasswordNetwork.CustomButton.Image = null;
            this.txtPasswordNetwork.CustomButton.Location = new System.Drawing.Point(82, 1);
            this.txtPasswordNetwork.CustomButton.Name = "";
            this.txtPasswordNetwork.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.txtPasswordNetwork.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtPasswordNetwork.CustomButton.TabIndex = 1;
            this.txtPasswordNetwork.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtPasswordNetwork.CustomButton.UseSelectable = true;
            this.txtPasswordNetwork.CustomButton.Visible = false;
            this.txtPasswordNetwork.Lines = new string[0];
            this.txtPasswordNetwork.Location = new System.Drawing.Point(243, 266);
            this.txtPasswordNetwork.MaxLength = 32767;
            this.txtPasswordNetwork.Name = "txtPasswordNetwork";
            this.txtPasswordNetwork.PasswordChar = '●';
            this.txtPasswordNetwork.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtPasswordNetwork.SelectedText = "";
            this.txtPasswordNetwork.SelectionLength = 0;
            this.txtPasswordNetwork.SelectionStart = 0;
            this.txtPasswordNetwork.ShortcutsEnabled = true;
            this.txtPasswordNetwork.Size = new System.Drawing.Size(104, 23);
            this.txtPasswordNetwork.TabIndex = 37;
            this.txtPasswordNetwork.UseSelectable = true;
            this.txtPasswordNetwork.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtPasswordNetwork.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // metroLabel51
            // 
            this.metroLabel51.AutoSize = true;
            this.metroLabel51.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel51.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel51.Location = new System.Drawing.Point(184, 270);
            this.metroLabel51.Name = "metroLabel51";
            this.metroLabel51.Size = new System.Drawing.Size(57, 15);
            this.metroLabel51.TabIndex = 36;
            this.metroLabel51.Text = "Password";
            // 
            // txtUserNetwork
            // 
            this.txtUserNetwork.CustomButton.Image = null;
            this.txtUserNetwork.CustomButton.Location = new System.Drawing.Point(88, 1);
            this.txtUserNetwork.CustomButton.Name = "";
            this.txtUserNetwork.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.txtUserNetwork.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtUserNetwork.CustomButton.TabIndex = 1;
            this.txtUserNetwork.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtUserNetwork.CustomButton.UseSelectable = true;
            this.txtUserNetwork.CustomButton.Visible = false;
            this.txtUserNetwork.Lines = new string[0];
            this.txtUserNetwork.Location = new System.Drawing.Point(68, 266);
            this.txtUserNetwork.MaxLength = 32767;
            this.txtUserNetwork.Name = "txtUserNetwork";
            this.txtUserNetwork.PasswordChar = '\0';
            this.txtUserNetwork.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtUserNetwork.SelectedText = "";
            this.txtUserNetwork.SelectionLength = 0;
            this.txtUserNetwork.SelectionStart = 0;
            this.txtUserNetwork.ShortcutsEnabled = true;
            this.txtUserNetwork.Size = new System.Drawing.Size(110, 23);
            this.txtUserNetwork.TabIndex = 35;
            this.txtUserNetwork.UseSelectable = true;
            this.txtUserNetwork.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtUserNetwork.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // metroLabel45
            // 
            this.metroLabel45.AutoSize = true;
            this.metroLabel45.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel45.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel45.Location = new System.Drawing.Point(15, 270);
            this.metroLabel45.Name = "metroLabel45";
            this.metroLabel45.Size = new System.Drawing.Size(47, 15);
            this.metroLabel45.TabIndex = 34;
            this.metroLabel45.Text = "Usuário";
            // 
            // nuQuantityBackup
            // 
            this.nuQuantityBackup.Location = new System.Drawing.Point(275, 294);
            this.nuQuantityBackup.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.nuQuantityBackup.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nuQuantityBackup.Name = "nuQuantityBackup";
            this.nuQuantityBackup.Size = new System.Drawing.Size(39, 20);
            this.nuQuantityBackup.TabIndex = 33;
            this.metroToolTip1.SetToolTip(this.nuQuantityBackup, "Quantidade de backups antigos que serão mantidos no local de backup.");
            this.nuQuantityBackup.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // cbDriverLetter
            // 
            this.cbDriverLetter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDriverLetter.FormattingEnabled = true;
            this.cbDriverLetter.Location = new System.Drawing.Point(102, 294);
            this.cbDriverLetter.Name = "cbDriverLetter";
            this.cbDriverLetter.Size = new System.Drawing.Size(40, 21);
            this.cbDriverLetter.TabIndex = 32;
            this.metroToolTip1.SetToolTip(this.cbDriverLetter, "Unidade do computador onde será criada pasta temporaria para o backup. Obs.: Unid" +
        "ade deve ter espaço livre maior que o tamanho do backup.");
            this.cbDriverLetter.Click += new System.EventHandler(this.cbDriverLetter_Click);
            // 
            // metroLabel28
            // 
            this.metroLabel28.AutoSize = true;
            this.metroLabel28.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel28.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel28.Location = new System.Drawing.Point(15, 296);
            this.metroLabel28.Name = "metroLabel28";
            this.metroLabel28.Size = new System.Drawing.Size(80, 15);
            this.metroLabel28.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel28.TabIndex = 30;
            this.metroLabel28.Text = "Letra Unidade";
            // 
            // txtPathIP
            // 
            this.txtPathIP.Location = new System.Drawing.Point(101, 240);
            this.txtPathIP.MaxLength = 15;
            this.txtPathIP.Name = "txtPathIP";
            this.txtPathIP.Size = new System.Drawing.Size(213, 20);
            this.txtPathIP.TabIndex = 25;
            this.metroToolTip1.SetToolTip(this.txtPathIP, "Definir um ip para localizar um local de backup na rede.");
            this.txtPathIP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPathIP_KeyPress);
            // 
            // btnPathIP
            // 
            this.btnPathIP.Location = new System.Drawing.Point(320, 240);
            this.btnPathIP.Name = "btnPathIP";
            this.btnPathIP.Size = new System.Drawing.Size(27, 19);
            this.btnPathIP.TabIndex = 24;
            this.btnPathIP.Text = "...";
            this.metroToolTip1.SetToolTip(this.btnPathIP, "Localizar um local para o backup na rede.");
            this.btnPathIP.UseSelectable = true;
            this.btnPathIP.Click += new System.EventHandler(this.btnPathIP_Click);
            // 
            // metroLabel22
            // 
            this.metroLabel22.AutoSize = true;
            this.metroLabel22.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel22.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel22.Location = new System.Drawing.Point(15, 242);
            this.metroLabel22.Name = "metroLabel22";
            this.metroLabel22.Size = new System.Drawing.Size(69, 15);
            this.metroLabel22.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel22.TabIndex = 22;
            this.metroLabel22.Text = "Local por IP";
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(70, 113);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(244, 20);
            this.txtDatabase.TabIndex = 20;
            // 
            // txtPassDatabase
            // 
            this.txtPassDatabase.Location = new System.Drawing.Point(70, 87);
            this.txtPassDatabase.Name = "txtPassDatabase";
            this.txtPassDatabase.PasswordChar = '*';
            this.txtPassDatabase.Size = new System.Drawing.Size(276, 20);
            this.txtPassDatabase.TabIndex = 19;
            this.txtPassDatabase.Text = "<database-password>";
            this.txtPassDatabase.UseSystemPasswordChar = true;
            // 
            // txtUserDatabase
            // 
            this.txtUserDatabase.Location = new System.Drawing.Point(69, 61);
            this.txtUserDatabase.Name = "txtUserDatabase";
            this.txtUserDatabase.Size = new System.Drawing.Size(277, 20);
            this.txtUserDatabase.TabIndex = 18;
            this.txtUserDatabase.Text = "sa";
            // 
            // txtServerDatabase
            // 
            this.txtServerDatabase.Location = new System.Drawing.Point(69, 35);
            this.txtServerDatabase.Name = "txtServerDatabase";
            this.txtServerDatabase.Size = new System.Drawing.Size(245, 20);
            this.txtServerDatabase.TabIndex = 17;
            this.txtServerDatabase.Text = "localhost";
            // 
            // txtPathBackup
            // 
            this.txtPathBackup.FormattingEnabled = true;
            this.txtPathBackup.Location = new System.Drawing.Point(11, 158);
            this.txtPathBackup.Name = "txtPathBackup";
            this.txtPathBackup.ScrollAlwaysVisible = true;
            this.txtPathBackup.Size = new System.Drawing.Size(303, 69);
            this.txtPathBackup.TabIndex = 16;
            this.metroToolTip1.SetToolTip(this.txtPathBackup, "Locais onde os backups serão salvos.");
            // 
            // metroLabel18
            // 
            this.metroLabel18.AutoSize = true;
            this.metroLabel18.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel18.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel18.Location = new System.Drawing.Point(200, 297);
            this.metroLabel18.Name = "metroLabel18";
            this.metroLabel18.Size = new System.Drawing.Size(69, 15);
            this.metroLabel18.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel18.TabIndex = 14;
            this.metroLabel18.Text = "Quantidade";
            // 
            // btnDelPath
            // 
            this.btnDelPath.Location = new System.Drawing.Point(320, 182);
            this.btnDelPath.Name = "btnDelPath";
            this.btnDelPath.Size = new System.Drawing.Size(27, 19);
            this.btnDelPath.TabIndex = 13;
            this.btnDelPath.Text = "X";
            this.metroToolTip1.SetToolTip(this.btnDelPath, "Excluir um local de backup.");
            this.btnDelPath.UseSelectable = true;
            this.btnDelPath.Click += new System.EventHandler(this.btnDelPath_Click);
            // 
            // btnAddPath
            // 
            this.btnAddPath.Location = new System.Drawing.Point(320, 158);
            this.btnAddPath.Name = "btnAddPath";
            this.btnAddPath.Size = new System.Drawing.Size(27, 19);
            this.btnAddPath.TabIndex = 12;
            this.btnAddPath.Text = "...";
            this.metroToolTip1.SetToolTip(this.btnAddPath, "Definir um local onde os backups serão salvo.");
            this.btnAddPath.UseSelectable = true;
            this.btnAddPath.Click += new System.EventHandler(this.btnAddPath_Click);
            // 
            // metroLabel7
            // 
            this.metroLabel7.AutoSize = true;
            this.metroLabel7.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel7.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel7.Location = new System.Drawing.Point(10, 140);
            this.metroLabel7.Name = "metroLabel7";
            this.metroLabel7.Size = new System.Drawing.Size(94, 15);
            this.metroLabel7.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel7.TabIndex = 10;
            this.metroLabel7.Text = "Local do Backup";
            // 
            // btnDatabase
            // 
            this.btnDatabase.Location = new System.Drawing.Point(320, 114);
            this.btnDatabase.Name = "btnDatabase";
            this.btnDatabase.Size = new System.Drawing.Size(26, 19);
            this.btnDatabase.TabIndex = 9;
            this.btnDatabase.Text = "...";
            this.metroToolTip1.SetToolTip(this.btnDatabase, "Localiza os nomes de bancos de dados disponiveis no servidor. Obs.: Antes devem s" +
        "er preenchidos os campos de Servidor, Usuario e Senha.");
            this.btnDatabase.UseSelectable = true;
            this.btnDatabase.Click += new System.EventHandler(this.btnDatabase_Click);
            // 
            // metroLabel6
            // 
            this.metroLabel6.AutoSize = true;
            this.metroLabel6.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel6.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel6.Location = new System.Drawing.Point(10, 62);
            this.metroLabel6.Name = "metroLabel6";
            this.metroLabel6.Size = new System.Drawing.Size(47, 15);
            this.metroLabel6.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel6.TabIndex = 5;
            this.metroLabel6.Text = "Usuário";
            this.metroToolTip1.SetToolTip(this.metroLabel6, "Nome de usuario de acesso ao sql server.");
            // 
            // btnServer
            // 
            this.btnServer.Location = new System.Drawing.Point(320, 35);
            this.btnServer.Name = "btnServer";
            this.btnServer.Size = new System.Drawing.Size(26, 19);
            this.btnServer.TabIndex = 4;
            this.btnServer.Text = "...";
            this.metroToolTip1.SetToolTip(this.btnServer, "Localiza o nome do servidor do sql server.");
            this.btnServer.UseSelectable = true;
            this.btnServer.Click += new System.EventHandler(this.btnServer_Click);
            // 
            // metroLabel11
            // 
            this.metroLabel11.AutoSize = true;
            this.metroLabel11.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel11.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel11.Location = new System.Drawing.Point(10, 113);
            this.metroLabel11.Name = "metroLabel11";
            this.metroLabel11.Size = new System.Drawing.Size(55, 15);
            this.metroLabel11.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel11.TabIndex = 2;
            this.metroLabel11.Text = "Database";
            this.metroToolTip1.SetToolTip(this.metroLabel11, "Nome do banco de dados do sql server.");
            // 
            // metroLabel12
            // 
            this.metroLabel12.AutoSize = true;
            this.metroLabel12.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel12.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel12.Location = new System.Drawing.Point(10, 88);
            this.metroLabel12.Name = "metroLabel12";
            this.metroLabel12.Size = new System.Drawing.Size(39, 15);
            this.metroLabel12.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel12.TabIndex = 1;
            this.metroLabel12.Text = "Senha";
            this.metroToolTip1.SetToolTip(this.metroLabel12, "Senha de acesso do usuario do sql server.");
            // 
            // metroLabel13
            // 
            this.metroLabel13.AutoSize = true;
            this.metroLabel13.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel13.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel13.Location = new System.Drawing.Point(10, 35);
            this.metroLabel13.Name = "metroLabel13";
            this.metroLabel13.Size = new System.Drawing.Size(50, 15);
            this.metroLabel13.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel13.TabIndex = 0;
            this.metroLabel13.Text = "Servidor";
            this.metroToolTip1.SetToolTip(this.metroLabel13, "Nome do servidor do sql server.");
            // 
            // tbCloud
            // 
            this.tbCloud.BackColor = System.Drawing.SystemColors.Window;
            this.tbCloud.Controls.Add(this.metroTile8);
            this.tbCloud.Controls.Add(this.metroTile2);
            this.tbCloud.Controls.Add(this.metroTile1);
            this.tbCloud.Location = new System.Drawing.Point(4, 38);
            this.tbCloud.Name = "tbCloud";
            this.tbCloud.Size = new System.Drawing.Size(710, 519);
            this.tbCloud.TabIndex = 3;
            this.tbCloud.Text = "Gerenciar Nuvem";
            // 
            // metroTile8
            // 
            this.metroTile8.ActiveControl = null;
            this.metroTile8.Controls.Add(this.metroLabel5);
            this.metroTile8.Controls.Add(this.ToggleProxy);
            this.metroTile8.Controls.Add(this.metroLabel56);
            this.metroTile8.Controls.Add(this.txtPortaProxy);
            this.metroTile8.Controls.Add(this.txtSenhaProxy);
            this.metroTile8.Controls.Add(this.txtUsuarioProxy);
            this.metroTile8.Controls.Add(this.metroLabel55);
            this.metroTile8.Controls.Add(this.metroLabel54);
            this.metroTile8.Controls.Add(this.txtEnderecoProxy);
            this.metroTile8.Controls.Add(this.metroLabel53);
            this.metroTile8.Location = new System.Drawing.Point(312, 3);
            this.metroTile8.Name = "metroTile8";
            this.metroTile8.Size = new System.Drawing.Size(391, 246);
            this.metroTile8.TabIndex = 10;
            this.metroTile8.Text = "Proxy";
            this.metroTile8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.metroTile8.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.metroTile8.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.metroTile8.UseSelectable = true;
            // 
            // metroLabel5
            // 
            this.metroLabel5.AutoSize = true;
            this.metroLabel5.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel5.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel5.Location = new System.Drawing.Point(11, 38);
            this.metroLabel5.Name = "metroLabel5";
            this.metroLabel5.Size = new System.Drawing.Size(244, 15);
            this.metroLabel5.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel5.TabIndex = 11;
            this.metroLabel5.Text = "Utiliza proxy (o padrão é sempre desativado):";
            // 
            // ToggleProxy
            // 
            this.ToggleProxy.AutoSize = true;
            this.ToggleProxy.Location = new System.Drawing.Point(17, 59);
            this.ToggleProxy.Name = "ToggleProxy";
            this.ToggleProxy.Size = new System.Drawing.Size(80, 17);
            this.ToggleProxy.TabIndex = 10;
            this.ToggleProxy.Text = "Off";
            this.ToggleProxy.UseSelectable = true;
            this.ToggleProxy.Click += new System.EventHandler(this.ToggleProxy_Click);
            // 
            // metroLabel56
            // 
            this.metroLabel56.AutoSize = true;
            this.metroLabel56.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel56.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel56.Location = new System.Drawing.Point(320, 93);
            this.metroLabel56.Name = "metroLabel56";
            this.metroLabel56.Size = new System.Drawing.Size(38, 15);
            this.metroLabel56.TabIndex = 9;
            this.metroLabel56.Text = "Porta:";
            // 
            // txtPortaProxy
            // 
            this.txtPortaProxy.CustomButton.Image = null;
            this.txtPortaProxy.CustomButton.Location = new System.Drawing.Point(30, 1);
            this.txtPortaProxy.CustomButton.Name = "";
            this.txtPortaProxy.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.txtPortaProxy.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtPortaProxy.CustomButton.TabIndex = 1;
            this.txtPortaProxy.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtPortaProxy.CustomButton.UseSelectable = true;
            this.txtPortaProxy.CustomButton.Visible = false;
            this.txtPortaProxy.Lines = new string[0];
            this.txtPortaProxy.Location = new System.Drawing.Point(320, 111);
            this.txtPortaProxy.MaxLength = 32767;
            this.txtPortaProxy.Name = "txtPortaProxy";
            this.txtPortaProxy.PasswordChar = '\0';
            this.txtPortaProxy.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtPortaProxy.SelectedText = "";
            this.txtPortaProxy.SelectionLength = 0;
            this.txtPortaProxy.SelectionStart = 0;
            this.txtPortaProxy.ShortcutsEnabled = true;
            this.txtPortaProxy.Size = new System.Drawing.Size(52, 23);
            this.txtPortaProxy.TabIndex = 8;
            this.txtPortaProxy.UseSelectable = true;
            this.txtPortaProxy.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtPortaProxy.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // txtSenhaProxy
            // 
            this.txtSenhaProxy.CustomButton.Image = null;
            this.txtSenhaProxy.CustomButton.Location = new System.Drawing.Point(150, 1);
            this.txtSenhaProxy.CustomButton.Name = "";
            this.txtSenhaProxy.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.txtSenhaProxy.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtSenhaProxy.CustomButton.TabIndex = 1;
            this.txtSenhaProxy.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtSenhaProxy.CustomButton.UseSelectable = true;
            this.txtSenhaProxy.CustomButton.Visible = false;
            this.txtSenhaProxy.Lines = new string[0];
            this.txtSenhaProxy.Location = new System.Drawing.Point(202, 169);
            this.txtSenhaProxy.MaxLength = 32767;
            this.txtSenhaProxy.Name = "txtSenhaProxy";
            this.txtSenhaProxy.PasswordChar = '*';
            this.txtSenhaProxy.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtSenhaProxy.SelectedText = "";
            this.txtSenhaProxy.SelectionLength = 0;
            this.txtSenhaProxy.SelectionStart = 0;
            this.txtSenhaProxy.ShortcutsEnabled = true;
            this.txtSenhaProxy.Size = new System.Drawing.Size(172, 23);
            this.txtSenhaProxy.TabIndex = 7;
            this.txtSenhaProxy.UseSelectable = true;
            this.txtSenhaProxy.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtSenhaProxy.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // txtUsuarioProxy
            // 
            this.txtUsuarioProxy.CustomButton.Image = null;
            this.txtUsuarioProxy.CustomButton.Location = new System.Drawing.Point(159, 1);
            this.txtUsuarioProxy.CustomButton.Name = "";
            this.txtUsuarioProxy.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.txtUsuarioProxy.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtUsuarioProxy.CustomButton.TabIndex = 1;
            this.txtUsuarioProxy.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtUsuarioProxy.CustomButton.UseSelectable = true;
            this.txtUsuarioProxy.CustomButton.Visible = false;
            this.txtUsuarioProxy.Lines = new string[0];
            this.txtUsuarioProxy.Location = new System.Drawing.Point(15, 168);
            this.txtUsuarioProxy.MaxLength = 32767;
            this.txtUsuarioProxy.Name = "txtUsuarioProxy";
            this.txtUsuarioProxy.PasswordChar = '\0';
            this.txtUsuarioProxy.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtUsuarioProxy.SelectedText = "";
            this.txtUsuarioProxy.SelectionLength = 0;
            this.txtUsuarioProxy.SelectionStart = 0;
            this.txtUsuarioProxy.ShortcutsEnabled = true;
            this.txtUsuarioProxy.Size = new System.Drawing.Size(181, 23);
            this.txtUsuarioProxy.TabIndex = 6;
            this.txtUsuarioProxy.UseSelectable = true;
            this.txtUsuarioProxy.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtUsuarioProxy.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // metroLabel55
            // 
            this.metroLabel55.AutoSize = true;
            this.metroLabel55.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel55.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel55.Location = new System.Drawing.Point(202, 150);
            this.metroLabel55.Name = "metroLabel55";
            this.metroLabel55.Size = new System.Drawing.Size(42, 15);
            this.metroLabel55.TabIndex = 5;
            this.metroLabel55.Text = "Senha:";
            // 
            // metroLabel54
            // 
            this.metroLabel54.AutoSize = true;
            this.metroLabel54.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel54.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel54.Location = new System.Drawing.Point(12, 150);
            this.metroLabel54.Name = "metroLabel54";
            this.metroLabel54.Size = new System.Drawing.Size(50, 15);
            this.metroLabel54.TabIndex = 4;
            this.metroLabel54.Text = "Usuario:";
            // 
            // txtEnderecoProxy
            // 
            this.txtEnderecoProxy.CustomButton.Image = null;
            this.txtEnderecoProxy.CustomButton.Location = new System.Drawing.Point(278, 1);
            this.txtEnderecoProxy.CustomButton.Name = "";
            this.txtEnderecoProxy.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.txtEnderecoProxy.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtEnderecoProxy.CustomButton.TabIndex = 1;
            this.txtEnderecoProxy.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtEnderecoProxy.CustomButton.UseSelectable = true;
            this.txtEnderecoProxy.CustomButton.Visible = false;
            this.txtEnderecoProxy.Lines = new string[0];
            this.txtEnderecoProxy.Location = new System.Drawing.Point(14, 111);
            this.txtEnderecoProxy.MaxLength = 32767;
            this.txtEnderecoProxy.Name = "txtEnderecoProxy";
            this.txtEnderecoProxy.PasswordChar = '\0';
            this.txtEnderecoProxy.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtEnderecoProxy.SelectedText = "";
            this.txtEnderecoProxy.SelectionLength = 0;
            this.txtEnderecoProxy.SelectionStart = 0;
            this.txtEnderecoProxy.ShortcutsEnabled = true;
            this.txtEnderecoProxy.Size = new System.Drawing.Size(300, 23);
            this.txtEnderecoProxy.TabIndex = 3;
            this.txtEnderecoProxy.UseSelectable = true;
            this.txtEnderecoProxy.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtEnderecoProxy.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // metroLabel53
            // 
            this.metroLabel53.AutoSize = true;
            this.metroLabel53.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel53.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel53.Location = new System.Drawing.Point(11, 91);
            this.metroLabel53.Name = "metroLabel53";
            this.metroLabel53.Size = new System.Drawing.Size(59, 15);
            this.metroLabel53.TabIndex = 2;
            this.metroLabel53.Text = "Endereço:";
            // 
            // metroTile2
            // 
            this.metroTile2.ActiveControl = null;
            this.metroTile2.Controls.Add(this.btnCloudCancel);
            this.metroTile2.Controls.Add(this.btnCloudEdit);
            this.metroTile2.Controls.Add(this.btnCloudSave);
            this.metroTile2.Location = new System.Drawing.Point(3, 255);
            this.metroTile2.Name = "metroTile2";
            this.metroTile2.Size = new System.Drawing.Size(700, 72);
            this.metroTile2.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroTile2.TabIndex = 9;
            this.metroTile2.Text = "Ações";
            this.metroTile2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.metroTile2.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.metroTile2.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.metroTile2.UseSelectable = true;
            // 
            // btnCloudCancel
            // 
            this.btnCloudCancel.Location = new System.Drawing.Point(107, 40);
            this.btnCloudCancel.Name = "btnCloudCancel";
            this.btnCloudCancel.Size = new System.Drawing.Size(95, 23);
            this.btnCloudCancel.TabIndex = 2;
            this.btnCloudCancel.Text = "&Cancelar";
            this.btnCloudCancel.UseSelectable = true;
            this.btnCloudCancel.Click += new System.EventHandler(this.btnCloudCancel_Click);
            // 
            // btnCloudEdit
            // 
            this.btnCloudEdit.Location = new System.Drawing.Point(6, 40);
            this.btnCloudEdit.Name = "btnCloudEdit";
            this.btnCloudEdit.Size = new System.Drawing.Size(95, 23);
            this.btnCloudEdit.TabIndex = 1;
            this.btnCloudEdit.Text = "&Editar";
            this.btnCloudEdit.UseSelectable = true;
            this.btnCloudEdit.Click += new System.EventHandler(this.btnCloudEdit_Click);
            // 
            // btnCloudSave
            // 
            this.btnCloudSave.Location = new System.Drawing.Point(208, 40);
            this.btnCloudSave.Name = "btnCloudSave";
            this.btnCloudSave.Size = new System.Drawing.Size(95, 23);
            this.btnCloudSave.TabIndex = 0;
            this.btnCloudSave.Text = "&Salvar";
            this.btnCloudSave.UseSelectable = true;
            this.btnCloudSave.Click += new System.EventHandler(this.btnCloudSave_Click);
            // 
            // metroTile1
            // 
            this.metroTile1.ActiveControl = null;
            this.metroTile1.Controls.Add(this.ToggleOnlyBeltaDex);
            this.metroTile1.Controls.Add(this.metroLabel10);
            this.metroTile1.Controls.Add(this.cbSizeFile);
            this.metroTile1.Controls.Add(this.metroLabel31);
            this.metroTile1.Controls.Add(this.ToggleActiveCloud);
            this.metroTile1.Controls.Add(this.metroLabel30);
            this.metroTile1.Location = new System.Drawing.Point(3, 3);
            this.metroTile1.Name = "metroTile1";
            this.metroTile1.Size = new System.Drawing.Size(303, 246);
            this.metroTile1.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroTile1.TabIndex = 8;
            this.metroTile1.Text = "Configurações";
            this.metroTile1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.metroTile1.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.metroTile1.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.metroTile1.UseSelectable = true;
            // 
            // ToggleOnlyBeltaDex
            // 
            this.ToggleOnlyBeltaDex.AutoSize = true;
            this.ToggleOnlyBeltaDex.Checked = true;
            this.ToggleOnlyBeltaDex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToggleOnlyBeltaDex.Location = new System.Drawing.Point(9, 103);
            this.ToggleOnlyBeltaDex.Name = "ToggleOnlyBeltaDex";
            this.ToggleOnlyBeltaDex.Size = new System.Drawing.Size(80, 17);
            this.ToggleOnlyBeltaDex.TabIndex = 11;
            this.ToggleOnlyBeltaDex.Text = "On";
            this.metroToolTip1.SetToolTip(this.ToggleOnlyBeltaDex, "Habilida o backup somente para bancos da FenteDex Informatica.");
            this.ToggleOnlyBeltaDex.UseSelectable = true;
            // 
            // metroLabel10
            // 
            this.metroLabel10.AutoSize = true;
            this.metroLabel10.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel10.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel10.Location = new System.Drawing.Point(9, 84);
            this.metroLabel10.Name = "metroLabel10";
            this.metroLabel10.Size = new System.Drawing.Size(117, 15);
            this.metroLabel10.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel10.TabIndex = 10;
            this.metroLabel10.Text = "Somente BeltaDex:";
            // 
            // cbSizeFile
            // 
            this.cbSizeFile.FontSize = MetroFramework.MetroComboBoxSize.Small;
            this.cbSizeFile.FormattingEnabled = true;
            this.cbSizeFile.ItemHeight = 19;
            this.cbSizeFile.Items.AddRange(new object[] {
            "64 KB",
            "128 KB",
            "256 KB",
            "512 KB",
            "1 MB",
            "2 MB",
            "4 MB",
            "8 MB"});
            this.cbSizeFile.Location = new System.Drawing.Point(139, 56);
            this.cbSizeFile.Name = "cbSizeFile";
            this.cbSizeFile.Size = new System.Drawing.Size(151, 25);
            this.cbSizeFile.TabIndex = 7;
            this.cbSizeFile.Theme = MetroFramework.MetroThemeStyle.Light;
            this.metroToolTip1.SetToolTip(this.cbSizeFile, "Define o tamanho das partes que serão enviadas.");
            this.cbSizeFile.UseSelectable = true;
            // 
            // metroLabel31
            // 
            this.metroLabel31.AutoSize = true;
            this.metroLabel31.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel31.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel31.Location = new System.Drawing.Point(135, 38);
            this.metroLabel31.Name = "metroLabel31";
            this.metroLabel31.Size = new System.Drawing.Size(121, 15);
            this.metroLabel31.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel31.TabIndex = 6;
            this.metroLabel31.Text = "Tamanho do Arquivo:";
            // 
            // ToggleActiveCloud
            // 
            this.ToggleActiveCloud.AutoSize = true;
            this.ToggleActiveCloud.Location = new System.Drawing.Point(9, 56);
            this.ToggleActiveCloud.Name = "ToggleActiveCloud";
            this.ToggleActiveCloud.Size = new System.Drawing.Size(80, 17);
            this.ToggleActiveCloud.TabIndex = 5;
            this.ToggleActiveCloud.Text = "Off";
            this.metroToolTip1.SetToolTip(this.ToggleActiveCloud, "Habilita o upload de backups para as nuvens.");
            this.ToggleActiveCloud.UseSelectable = true;
            this.ToggleActiveCloud.Click += new System.EventHandler(this.ToggleActiveCloud_Click);
            // 
            // metroLabel30
            // 
            this.metroLabel30.AutoSize = true;
            this.metroLabel30.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel30.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel30.Location = new System.Drawing.Point(9, 38);
            this.metroLabel30.Name = "metroLabel30";
            this.metroLabel30.Size = new System.Drawing.Size(116, 15);
            this.metroLabel30.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel30.TabIndex = 4;
            this.metroLabel30.Text = "Ativar comunicação:";
            // 
            // tbManutencao
            // 
            this.tbManutencao.BackColor = System.Drawing.Color.White;
            this.tbManutencao.Controls.Add(this.metroTile3);
            this.tbManutencao.Location = new System.Drawing.Point(4, 38);
            this.tbManutencao.Name = "tbManutencao";
            this.tbManutencao.Size = new System.Drawing.Size(710, 519);
            this.tbManutencao.TabIndex = 4;
            this.tbManutencao.Text = "Manutenção *";
            this.tbManutencao.Enter += new System.EventHandler(this.tbManutencao_Enter);
            // 
            // metroTile3
            // 
            this.metroTile3.ActiveControl = null;
            this.metroTile3.Controls.Add(this.metroButton6);
            this.metroTile3.Controls.Add(this.metroLabel44);
            this.metroTile3.Controls.Add(this.cbDatabaseList);
            this.metroTile3.Controls.Add(this.metroButton5);
            this.metroTile3.Controls.Add(this.metroButton4);
            this.metroTile3.Controls.Add(this.metroButton3);
            this.metroTile3.Controls.Add(this.metroButton2);
            this.metroTile3.Controls.Add(this.metroButton1);
            this.metroTile3.Location = new System.Drawing.Point(9, 15);
            this.metroTile3.Name = "metroTile3";
            this.metroTile3.Size = new System.Drawing.Size(693, 198);
            this.metroTile3.TabIndex = 0;
            this.metroTile3.Text = "Manutenção do Banco";
            this.metroTile3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.metroTile3.UseSelectable = true;
            // 
            // metroButton6
            // 
            this.metroButton6.Location = new System.Drawing.Point(448, 111);
            this.metroButton6.Name = "metroButton6";
            this.metroButton6.Size = new System.Drawing.Size(232, 23);
            this.metroButton6.TabIndex = 8;
            this.metroButton6.Text = "Libera &Memória SQL Server";
            this.metroButton6.UseSelectable = true;
            this.metroButton6.Click += new System.EventHandler(this.metroButton6_Click);
            // 
            // metroLabel44
            // 
            this.metroLabel44.AutoSize = true;
            this.metroLabel44.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel44.Location = new System.Drawing.Point(158, 148);
            this.metroLabel44.Name = "metroLabel44";
            this.metroLabel44.Size = new System.Drawing.Size(517, 38);
            this.metroLabel44.TabIndex = 7;
            this.metroLabel44.Text = "* ATENÇÃO: Funcionalidades ainda estão em versão beta, use com cuidado, \r\nlembre-" +
    "se de sempre fazer BACKUP antes de utilizar estas funcionalidades.";
            // 
            // cbDatabaseList
            // 
            this.cbDatabaseList.FormattingEnabled = true;
            this.cbDatabaseList.ItemHeight = 23;
            this.cbDatabaseList.Location = new System.Drawing.Point(158, 8);
            this.cbDatabaseList.Name = "cbDatabaseList";
            this.cbDatabaseList.Size = new System.Drawing.Size(520, 29);
            this.cbDatabaseList.TabIndex = 6;
            this.cbDatabaseList.UseSelectable = true;
            // 
            // metroButton5
            // 
            this.metroButton5.Location = new System.Drawing.Point(158, 111);
            this.metroButton5.Name = "metroButton5";
            this.metroButton5.Size = new System.Drawing.Size(232, 23);
            this.metroButton5.TabIndex = 4;
            this.metroButton5.Text = "Re&duzir BD";
            this.metroToolTip1.SetToolTip(this.metroButton5, "Reduz o tamanho dos arquivos de dados \r\ne de log do banco de dados especificado.");
            this.metroButton5.UseSelectable = true;
            this.metroButton5.Click += new System.EventHandler(this.metroButton5_Click);
            // 
            // metroButton4
            // 
            this.metroButton4.Location = new System.Drawing.Point(158, 83);
            this.metroButton4.Name = "metroButton4";
            this.metroButton4.Size = new System.Drawing.Size(232, 23);
            this.metroButton4.TabIndex = 3;
            this.metroButton4.Text = "Repare &Indices";
            this.metroToolTip1.SetToolTip(this.metroButton4, "Modifica uma tabela ou índice de exibição existente \r\ndesabilitando, recriando ou" +
        " reorganizando o índice, \r\nou definindo opções no índice.");
            this.metroButton4.UseSelectable = true;
            this.metroButton4.Click += new System.EventHandler(this.metroButton4_Click);
            // 
            // metroButton3
            // 
            this.metroButton3.Location = new System.Drawing.Point(446, 83);
            this.metroButton3.Name = "metroButton3";
            this.metroButton3.Size = new System.Drawing.Size(232, 23);
            this.metroButton3.TabIndex = 2;
            this.metroButton3.Text = "&Repare BD";
            this.metroToolTip1.SetToolTip(this.metroButton3, resources.GetString("metroButton3.ToolTip"));
            this.metroButton3.UseSelectable = true;
            this.metroButton3.Click += new System.EventHandler(this.metroButton3_Click);
            // 
            // metroButton2
            // 
            this.metroButton2.Location = new System.Drawing.Point(446, 55);
            this.metroButton2.Name = "metroButton2";
            this.metroButton2.Size = new System.Drawing.Size(232, 23);
            this.metroButton2.TabIndex = 1;
            this.metroButton2.Text = "Repare BD (&perda de dados)‼";
            this.metroToolTip1.SetToolTip(this.metroButton2, resources.GetString("metroButton2.ToolTip"));
            this.metroButton2.UseSelectable = true;
            this.metroButton2.Click += new System.EventHandler(this.metroButton2_Click);
            // 
            // metroButton1
            // 
            this.metroButton1.Location = new System.Drawing.Point(158, 55);
            this.metroButton1.Name = "metroButton1";
            this.metroButton1.Size = new System.Drawing.Size(232, 23);
            this.metroButton1.TabIndex = 0;
            this.metroButton1.Text = "&Check BD";
            this.metroToolTip1.SetToolTip(this.metroButton1, "Verifica a integridade lógica e física de \r\ntodos os objetos do banco de dados.");
            this.metroButton1.UseSelectable = true;
            this.metroButton1.Click += new System.EventHandler(this.metroButton1_Click);
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.chart1);
            this.tbAbout.Controls.Add(this.tileAbout);
            this.tbAbout.HorizontalScrollbarBarColor = true;
            this.tbAbout.HorizontalScrollbarHighlightOnWheel = false;
            this.tbAbout.HorizontalScrollbarSize = 10;
            this.tbAbout.Location = new System.Drawing.Point(4, 38);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(710, 519);
            this.tbAbout.TabIndex = 2;
            this.tbAbout.Text = "Sobre";
            this.tbAbout.VerticalScrollbarBarColor = true;
            this.tbAbout.VerticalScrollbarHighlightOnWheel = false;
            this.tbAbout.VerticalScrollbarSize = 10;
            // 
            // chart1
            // 
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(3, 87);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(711, 432);
            this.chart1.TabIndex = 15;
            this.chart1.Text = "chart1";
            // 
            // tileAbout
            // 
            this.tileAbout.ActiveControl = null;
            this.tileAbout.Controls.Add(this.lblSqlServer);
            this.tileAbout.Controls.Add(this.lblFramework);
            this.tileAbout.Controls.Add(this.lblSistema);
            this.tileAbout.Controls.Add(this.metroLabel58);
            this.tileAbout.Controls.Add(this.metroLabel57);
            this.tileAbout.Controls.Add(this.metroLabel52);
            this.tileAbout.Controls.Add(this.lblVersion);
            this.tileAbout.Controls.Add(this.metroLabel9);
            this.tileAbout.Controls.Add(this.metroLabel26);
            this.tileAbout.Location = new System.Drawing.Point(3, 3);
            this.tileAbout.Name = "tileAbout";
            this.tileAbout.Size = new System.Drawing.Size(707, 78);
            this.tileAbout.TabIndex = 14;
            this.tileAbout.Text = "Sobre";
            this.tileAbout.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tileAbout.TileTextFontSize = MetroFramework.MetroTileTextSize.Small;
            this.tileAbout.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Bold;
            this.tileAbout.UseSelectable = true;
            // 
            // lblSqlServer
            // 
            this.lblSqlServer.AutoSize = true;
            this.lblSqlServer.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblSqlServer.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblSqlServer.Location = new System.Drawing.Point(359, 51);
            this.lblSqlServer.Name = "lblSqlServer";
            this.lblSqlServer.Size = new System.Drawing.Size(16, 15);
            this.lblSqlServer.TabIndex = 12;
            this.lblSqlServer.Text = "...";
            // 
            // lblFramework
            // 
            this.lblFramework.AutoSize = true;
            this.lblFramework.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblFramework.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblFramework.Location = new System.Drawing.Point(359, 32);
            this.lblFramework.Name = "lblFramework";
            this.lblFramework.Size = new System.Drawing.Size(16, 15);
            this.lblFramework.TabIndex = 11;
            this.lblFramework.Text = "...";
            // 
            // lblSistema
            // 
            this.lblSistema.AutoSize = true;
            this.lblSistema.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblSistema.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblSistema.Location = new System.Drawing.Point(359, 15);
            this.lblSistema.Name = "lblSistema";
            this.lblSistema.Size = new System.Drawing.Size(16, 15);
            this.lblSistema.TabIndex = 10;
            this.lblSistema.Text = "...";
            // 
            // metroLabel58
            // 
            this.metroLabel58.AutoSize = true;
            this.metroLabel58.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel58.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel58.Location = new System.Drawing.Point(284, 51);
            this.metroLabel58.Name = "metroLabel58";
            this.metroLabel58.Size = new System.Drawing.Size(66, 15);
            this.metroLabel58.TabIndex = 9;
            this.metroLabel58.Text = "SQL Server:";
            // 
            // metroLabel57
            // 
            this.metroLabel57.AutoSize = true;
            this.metroLabel57.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel57.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel57.Location = new System.Drawing.Point(284, 32);
            this.metroLabel57.Name = "metroLabel57";
            this.metroLabel57.Size = new System.Drawing.Size(69, 15);
            this.metroLabel57.TabIndex = 8;
            this.metroLabel57.Text = "Framework:";
            // 
            // metroLabel52
            // 
            this.metroLabel52.AutoSize = true;
            this.metroLabel52.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel52.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel52.Location = new System.Drawing.Point(284, 15);
            this.metroLabel52.Name = "metroLabel52";
            this.metroLabel52.Size = new System.Drawing.Size(51, 15);
            this.metroLabel52.TabIndex = 7;
            this.metroLabel52.Text = "Sistema:";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.FontSize = MetroFramework.MetroLabelSize.Small;
            this.lblVersion.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblVersion.Location = new System.Drawing.Point(70, 51);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(16, 15);
            this.lblVersion.Style = MetroFramework.MetroColorStyle.Blue;
            this.lblVersion.TabIndex = 6;
            this.lblVersion.Text = "...";
            // 
            // metroLabel9
            // 
            this.metroLabel9.AutoSize = true;
            this.metroLabel9.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel9.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel9.Location = new System.Drawing.Point(10, 51);
            this.metroLabel9.Name = "metroLabel9";
            this.metroLabel9.Size = new System.Drawing.Size(44, 15);
            this.metroLabel9.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel9.TabIndex = 2;
            this.metroLabel9.Text = "Versão:";
            // 
            // metroLabel26
            // 
            this.metroLabel26.AutoSize = true;
            this.metroLabel26.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel26.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel26.Location = new System.Drawing.Point(10, 32);
            this.metroLabel26.Name = "metroLabel26";
            this.metroLabel26.Size = new System.Drawing.Size(190, 15);
            this.metroLabel26.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroLabel26.TabIndex = 1;
            this.metroLabel26.Text = "Copyright:   FenteDex Informática";
            // 
            // btnForceClosing
            // 
            this.btnForceClosing.Location = new System.Drawing.Point(506, 56);
            this.btnForceClosing.Name = "btnForceClosing";
            this.btnForceClosing.Size = new System.Drawing.Size(212, 23);
            this.btnForceClosing.TabIndex = 2;
            this.btnForceClosing.Text = "&Forçar fechamento do TSBM";
            this.btnForceClosing.UseSelectable = true;
            this.btnForceClosing.Visible = false;
            this.btnForceClosing.Click += new System.EventHandler(this.btnForceClosing_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // metroToolTip1
            // 
            this.metroToolTip1.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroToolTip1.StyleManager = null;
            this.metroToolTip1.Theme = MetroFramework.MetroThemeStyle.Light;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 626);
            this.Controls.Add(this.btnForceClosing);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.metroUserControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Main";
            this.Resizable = false;
            this.Style = MetroFramework.MetroColorStyle.Default;
            this.Text = "TS - Backup Manager Configurador";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.tabControl.ResumeLayout(false);
            this.tbPrincipal.ResumeLayout(false);
            this.metroPanelPrincipal.ResumeLayout(false);
            this.tileDisplay.ResumeLayout(false);
            this.tileDisplay.PerformLayout();
            this.tileAction.ResumeLayout(false);
            this.tileBackup.ResumeLayout(false);
            this.tileBackup.PerformLayout();
            this.tileCompany.ResumeLayout(false);
            this.tileCompany.PerformLayout();
            this.tbBackup.ResumeLayout(false);
            this.metroPanel3.ResumeLayout(false);
            this.metroTile4.ResumeLayout(false);
            this.metroTile10.ResumeLayout(false);
            this.metroTile10.PerformLayout();
            this.metroTile9.ResumeLayout(false);
            this.metroTile7.ResumeLayout(false);
            this.metroPanel5.ResumeLayout(false);
            this.metroPanel5.PerformLayout();
            this.metroPanel4.ResumeLayout(false);
            this.metroPanel4.PerformLayout();
            this.metroPanel1.ResumeLayout(false);
            this.metroPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuValorNovoMestre)).EndInit();
            this.metroPanel2.ResumeLayout(false);
            this.metroPanel2.PerformLayout();
            this.metroTile6.ResumeLayout(false);
            this.metroTile6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuQuantityBackup)).EndInit();
            this.tbCloud.ResumeLayout(false);
            this.metroTile8.ResumeLayout(false);
            this.metroTile8.PerformLayout();
            this.metroTile2.ResumeLayout(false);
            this.metroTile1.ResumeLayout(false);
            this.metroTile1.PerformLayout();
            this.tbManutencao.ResumeLayout(false);
            this.metroTile3.ResumeLayout(false);
            this.metroTile3.PerformLayout();
            this.tbAbout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.tileAbout.ResumeLayout(false);
            this.tileAbout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private MetroFramework.Controls.MetroUserControl metroUserControl1;
        private MetroFramework.Controls.MetroTabControl tabControl;
        private MetroFramework.Controls.MetroTabPage tbBackup;
        private MetroFramework.Controls.MetroTabPage tbAbout;
        private MetroFramework.Controls.MetroTile tileAbout;
        private MetroFramework.Controls.MetroLabel metroLabel9;
        private MetroFramework.Controls.MetroLabel metroLabel26;
        private MetroFramework.Controls.MetroLabel lblSqlServer;
        private MetroFramework.Controls.MetroLabel lblFramework;
        private MetroFramework.Controls.MetroLabel lblSistema;
        private MetroFramework.Controls.MetroLabel metroLabel58;
        private MetroFramework.Controls.MetroLabel metroLabel57;
        private MetroFramework.Controls.MetroLabel metroLabel52;
        private MetroFramework.Controls.MetroLabel lblVersion;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.TabPage tbCloud;
        private MetroFramework.Controls.MetroPanel metroPanel3;
        private MetroFramework.Controls.MetroTile metroTile6;
        private MetroFramework.Controls.MetroTile metroTile7;
        private MetroFramework.Controls.MetroTile metroTile10;
        private MetroFramework.Controls.MetroTile metroTile9;
        private MetroFramework.Controls.MetroButton btnCancel;
        private MetroFramework.Controls.MetroButton btnEdit;
        private MetroFramework.Controls.MetroButton btnSave;
        private MetroFramework.Controls.MetroTile metroTile4;
        private MetroFramework.Controls.MetroLabel metroLabel10;
        private MetroFramework.Controls.MetroComboBox cbSizeFile;
        private MetroFramework.Controls.MetroLabel metroLabel31;
        private MetroFramework.Controls.MetroToggle ToggleActiveCloud;
        private MetroFramework.Controls.MetroLabel metroLabel30;
        private MetroFramework.Controls.MetroButton btnUpload;
        private MetroFramework.Controls.MetroButton btnPathBackup;
        private MetroFramework.Controls.MetroButton btnBackup;
        private MetroFramework.Controls.MetroLabel metroLabel44;
        private MetroFramework.Controls.MetroComboBox cbDatabaseList;
        private MetroFramework.Controls.MetroButton metroButton5;
        private MetroFramework.Controls.MetroButton metroButton4;
        private MetroFramework.Controls.MetroButton metroButton3;
        private MetroFramework.Controls.MetroButton metroButton2;
        private MetroFramework.Controls.MetroButton metroButton1;
        private MetroFramework.Controls.MetroTile metroTile3;
        private MetroFramework.Controls.MetroTabPage tbPrincipal;
        private MetroFramework.Controls.MetroPanel metroPanelPrincipal;
        private MetroFramework.Controls.MetroTile tileCompany;
        private MetroFramework.Controls.MetroLabel lblCompanyCNPJ;
        private MetroFramework.Controls.MetroLabel lblCompanyName;
        private MetroFramework.Controls.MetroLabel metroLabel2;
        private MetroFramework.Controls.MetroLabel metroLabel1;
        public MetroFramework.Controls.MetroProgressBar progressBar1;
        private MetroFramework.Controls.MetroTile tileDisplay;
        private MetroFramework.Controls.MetroLabel metroLabel24;
        private MetroFramework.Controls.MetroLabel lblTimeTotal;
        private MetroFramework.Controls.MetroLabel lblNextBackup;
        private MetroFramework.Controls.MetroLabel metroLabel23;
        private MetroFramework.Controls.MetroLabel lblLastBackup;
        private MetroFramework.Controls.MetroLabel metroLabel21;
        private MetroFramework.Controls.MetroLabel lblStatusBackup;
        private MetroFramework.Controls.MetroTile tileAction;
        private MetroFramework.Controls.MetroTile tileBackup;
        private MetroFramework.Controls.MetroLabel metroLabel3;
        private MetroFramework.Controls.MetroLabel metroLabel4;
        private MetroFramework.Controls.MetroLabel lblPathBackupText;
        private MetroFramework.Controls.MetroLabel lblDatabase;
        private MetroFramework.Controls.MetroLabel lblServerDatabase;
        private MetroFramework.Controls.MetroLabel metroLabel12;
        private MetroFramework.Controls.MetroLabel metroLabel13;
        private MetroFramework.Controls.MetroLabel metroLabel7;
        private MetroFramework.Controls.MetroButton btnDatabase;
        private MetroFramework.Controls.MetroLabel metroLabel6;
        private MetroFramework.Controls.MetroButton btnServer;
        private MetroFramework.Controls.MetroLabel metroLabel11;
        private MetroFramework.Controls.MetroTile metroTile1;
        private MetroFramework.Controls.MetroTile metroTile2;
        private MetroFramework.Controls.MetroButton btnCloudCancel;
        private MetroFramework.Controls.MetroButton btnCloudEdit;
        private MetroFramework.Controls.MetroButton btnCloudSave;
        private MetroFramework.Controls.MetroLabel metroLabel14;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TextBox txtPathIP;
        private MetroFramework.Controls.MetroButton btnPathIP;
        private MetroFramework.Controls.MetroLabel metroLabel22;
        private System.Windows.Forms.TextBox txtDatabase;
        private System.Windows.Forms.TextBox txtPassDatabase;
        private System.Windows.Forms.TextBox txtUserDatabase;
        private System.Windows.Forms.TextBox txtServerDatabase;
        private System.Windows.Forms.ListBox txtPathBackup;
        private MetroFramework.Controls.MetroLabel metroLabel18;
        private MetroFramework.Controls.MetroButton btnDelPath;
        private MetroFramework.Controls.MetroButton btnAddPath;
        private MetroFramework.Controls.MetroLabel metroLabel28;
        private System.Windows.Forms.TextBox txtEmail3;
        private System.Windows.Forms.TextBox txtEmail2;
        private System.Windows.Forms.TextBox txtEmail1;
        private MetroFramework.Controls.MetroLabel metroLabel17;
        private MetroFramework.Controls.MetroLabel metroLabel16;
        private MetroFramework.Controls.MetroLabel metroLabel15;
        private System.Windows.Forms.ComboBox cbDriverLetter;
        private MetroFramework.Controls.MetroProgressSpinner metroProgressSpinner1;
        private MetroFramework.Controls.MetroComboBox cbCompress;
        private MetroFramework.Controls.MetroLabel metroLabel25;
        private MetroFramework.Controls.MetroLabel lblMessageBackup;
        private System.ServiceProcess.ServiceController serviceController1;
        private MetroFramework.Controls.MetroButton btnForceClosing;
        private System.Windows.Forms.TabPage tbManutencao;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.NumericUpDown nuQuantityBackup;
        private MetroFramework.Components.MetroToolTip metroToolTip1;
        private MetroFramework.Controls.MetroToggle toggleDiff;
        private MetroFramework.Controls.MetroToggle toggleShrink;
        private MetroFramework.Controls.MetroToggle toggleIndex;
        private MetroFramework.Controls.MetroTextBox txtSenhaProxy;
        private MetroFramework.Controls.MetroTextBox txtUsuarioProxy;
        private MetroFramework.Controls.MetroLabel metroLabel55;
        private MetroFramework.Controls.MetroLabel metroLabel54;
        private MetroFramework.Controls.MetroTextBox txtEnderecoProxy;
        private MetroFramework.Controls.MetroLabel metroLabel53;
        private MetroFramework.Controls.MetroTextBox txtPasswordNetwork;
        private MetroFramework.Controls.MetroLabel metroLabel51;
        private MetroFramework.Controls.MetroTextBox txtUserNetwork;
        private MetroFramework.Controls.MetroLabel metroLabel45;
        private MetroFramework.Controls.MetroTile metroTile8;
        private MetroFramework.Controls.MetroLabel metroLabel5;
        private MetroFramework.Controls.MetroToggle ToggleProxy;
        private MetroFramework.Controls.MetroLabel metroLabel56;
        private MetroFramework.Controls.MetroTextBox txtPortaProxy;
        private MetroFramework.Controls.MetroLabel metroLabel47;
        private MetroFramework.Controls.MetroLabel lblCreateDate;
        private MetroFramework.Controls.MetroLabel metroLabel41;
        private MetroFramework.Controls.MetroLabel lblLastBackupDB;
        private MetroFramework.Controls.MetroLabel metroLabel43;
        private MetroFramework.Controls.MetroLabel lblTimeUpload;
        private MetroFramework.Controls.MetroLabel lblTimeCompaction;
        private MetroFramework.Controls.MetroLabel lblTimeBackup;
        private MetroFramework.Controls.MetroLabel metroLabel33;
        private MetroFramework.Controls.MetroLabel lblLastDiffDb;
        private MetroFramework.Controls.MetroLabel metroLabel42;
        private MetroFramework.Controls.MetroLabel lblUltimoUpload;
        private MetroFramework.Controls.MetroLabel metroLabel46;
        private MetroFramework.Controls.MetroLabel lblFreeSpace;
        private MetroFramework.Controls.MetroLabel metroLabel40;
        private MetroFramework.Controls.MetroLabel lblDifferentialLenght;
        private MetroFramework.Controls.MetroLabel lblMasterLenght;
        private MetroFramework.Controls.MetroLabel metroLabel39;
        private MetroFramework.Controls.MetroLabel metroLabel38;
        private MetroFramework.Controls.MetroLabel lblNextIndice;
        private MetroFramework.Controls.MetroLabel metroLabel37;
        private MetroFramework.Controls.MetroLabel lblLastIndice;
        private MetroFramework.Controls.MetroLabel metroLabel36;
        private MetroFramework.Controls.MetroLabel lblUltimoMestre;
        private MetroFramework.Controls.MetroLabel metroLabel35;
        private MetroFramework.Controls.MetroLabel lblPathBackup;
        private MetroFramework.Controls.MetroButton btnReactiveMaster;
        private MetroFramework.Controls.MetroLabel metroLabel19;
        private MetroFramework.Controls.MetroLabel lblVersionSql;
        private MetroFramework.Controls.MetroLabel lblDataSpaceUsage;
        private MetroFramework.Controls.MetroLabel metroLabel50;
        private MetroFramework.Controls.MetroLabel metroLabel49;
        private MetroFramework.Controls.MetroLabel metroLabel48;
        private System.Windows.Forms.MaskedTextBox txtHourIndex;
        private MetroFramework.Controls.MetroLabel metroLabel8;
        private MetroFramework.Controls.MetroLabel lblIndexSpace;
        private MetroFramework.Controls.MetroLabel lblSpaceAvailable;
        private MetroFramework.Controls.MetroButton metroButton6;
        private MetroFramework.Controls.MetroPanel metroPanel4;
        private MetroFramework.Controls.MetroPanel metroPanel5;
        private MetroFramework.Controls.MetroPanel metroPanel2;
        private System.Windows.Forms.MaskedTextBox txtInterval;
        private System.Windows.Forms.MaskedTextBox txtFixedHour;
        private MetroFramework.Controls.MetroRadioButton rbInterval;
        private MetroFramework.Controls.MetroRadioButton rbFixedHour;
        private MetroFramework.Controls.MetroPanel metroPanel1;
        private MetroFramework.Controls.MetroLabel metroLabel27;
        private MetroFramework.Controls.MetroLabel metroLabel20;
        private MetroFramework.Controls.MetroLabel metroLabel29;
        private MetroFramework.Controls.MetroRadioButton rbDias;
        private MetroFramework.Controls.MetroRadioButton rbPercentage;
        private MetroFramework.Controls.MetroLabel metroLabel32;
        private MetroFramework.Controls.MetroLabel metroLabel34;
        private MetroFramework.Controls.MetroLabel txtTextoNovoMestre;
        private System.Windows.Forms.NumericUpDown nuValorNovoMestre;
        private MetroFramework.Controls.MetroToggle ToggleOnlyBeltaDex;
    }
}
