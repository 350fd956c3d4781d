/*
 * Builds the five-tab backup configuration window, opening on the last tab, and wires control
 * events to handlers.
 */
namespace FenteDex.Services.View.Backup
{
    public partial class FrmMain : System.Windows.Forms.Form
    {
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));

            UserControl1 = new System.Windows.Forms.UserControl();

            tabControl = new System.Windows.Forms.TabControl();
            tbPrincipal = new System.Windows.Forms.TabPage();
            PanelPrincipal = new System.Windows.Forms.Panel();
            progressBar1 = new System.Windows.Forms.ProgressBar();

            tileDisplay = new System.Windows.Forms.GroupBox();
            Label24 = new System.Windows.Forms.Label();
            Label34 = new System.Windows.Forms.Label();
            lblUltimoUpload = new System.Windows.Forms.Label();
            Label46 = new System.Windows.Forms.Label();
            lblFreeSpace = new System.Windows.Forms.Label();
            Label40 = new System.Windows.Forms.Label();
            lblDifferentialLenght = new System.Windows.Forms.Label();
            lblMasterLenght = new System.Windows.Forms.Label();
            Label39 = new System.Windows.Forms.Label();
            Label38 = new System.Windows.Forms.Label();
            lblNextIndice = new System.Windows.Forms.Label();
            Label37 = new System.Windows.Forms.Label();
            lblLastIndice = new System.Windows.Forms.Label();
            Label36 = new System.Windows.Forms.Label();
            lblUltimoMestre = new System.Windows.Forms.Label();
            Label35 = new System.Windows.Forms.Label();
            lblTimeUpload = new System.Windows.Forms.Label();
            lblTimeCompaction = new System.Windows.Forms.Label();
            lblTimeBackup = new System.Windows.Forms.Label();
            Label33 = new System.Windows.Forms.Label();
            Label14 = new System.Windows.Forms.Label();
            lblMessageBackup = new System.Windows.Forms.Label();
            Label25 = new System.Windows.Forms.Label();
            lblTimeTotal = new System.Windows.Forms.Label();
            lblNextBackup = new System.Windows.Forms.Label();
            Label23 = new System.Windows.Forms.Label();
            lblLastBackup = new System.Windows.Forms.Label();
            Label21 = new System.Windows.Forms.Label();
            lblStatusBackup = new System.Windows.Forms.Label();

            tileAction = new System.Windows.Forms.GroupBox();
            btnUpload = new System.Windows.Forms.Button();
            btnPathBackup = new System.Windows.Forms.Button();
            btnBackup = new System.Windows.Forms.Button();

            tileBackup = new System.Windows.Forms.GroupBox();
            lblVersionSql = new System.Windows.Forms.Label();
            lblIndexSpace = new System.Windows.Forms.Label();
            lblSpaceAvailable = new System.Windows.Forms.Label();
            lblDataSpaceUsage = new System.Windows.Forms.Label();
            Label50 = new System.Windows.Forms.Label();
            Label49 = new System.Windows.Forms.Label();
            Label48 = new System.Windows.Forms.Label();
            Label47 = new System.Windows.Forms.Label();
            lblLastDiffDb = new System.Windows.Forms.Label();
            Label42 = new System.Windows.Forms.Label();
            lblLastBackupDB = new System.Windows.Forms.Label();
            Label43 = new System.Windows.Forms.Label();
            lblCreateDate = new System.Windows.Forms.Label();
            Label41 = new System.Windows.Forms.Label();
            lblPathBackup = new System.Windows.Forms.Label();
            lblDatabase = new System.Windows.Forms.Label();
            lblServerDatabase = new System.Windows.Forms.Label();
            lblPathBackupText = new System.Windows.Forms.Label();
            Label4 = new System.Windows.Forms.Label();
            Label3 = new System.Windows.Forms.Label();

            tileCompany = new System.Windows.Forms.GroupBox();
            lblCompanyCNPJ = new System.Windows.Forms.Label();
            lblCompanyName = new System.Windows.Forms.Label();
            Label2 = new System.Windows.Forms.Label();
            Label1 = new System.Windows.Forms.Label();

            tbBackup = new System.Windows.Forms.TabPage();
            Panel3 = new System.Windows.Forms.Panel();
            metroTile4 = new System.Windows.Forms.GroupBox();
            cbCompress = new System.Windows.Forms.ComboBox();

            metroTile10 = new System.Windows.Forms.GroupBox();
            txtEmail3 = new System.Windows.Forms.TextBox();
            txtEmail2 = new System.Windows.Forms.TextBox();
            txtEmail1 = new System.Windows.Forms.TextBox();
            Label17 = new System.Windows.Forms.Label();
            Label16 = new System.Windows.Forms.Label();
            Label15 = new System.Windows.Forms.Label();

            metroTile9 = new System.Windows.Forms.GroupBox();
            btnCancel = new System.Windows.Forms.Button();
            btnEdit = new System.Windows.Forms.Button();
            btnSave = new System.Windows.Forms.Button();

            metroTile7 = new System.Windows.Forms.GroupBox();
            Panel6 = new System.Windows.Forms.Panel();
            toggleFreeMemory = new System.Windows.Forms.CheckBox();
            Label60 = new System.Windows.Forms.Label();
            txtMemoriaMaxima = new System.Windows.Forms.TextBox();
            Label59 = new System.Windows.Forms.Label();

            Panel5 = new System.Windows.Forms.Panel();
            toggleShrink = new System.Windows.Forms.CheckBox();
            Label27 = new System.Windows.Forms.Label();

            Panel4 = new System.Windows.Forms.Panel();
            Label20 = new System.Windows.Forms.Label();
            Label8 = new System.Windows.Forms.Label();
            txtHourIndex = new System.Windows.Forms.MaskedTextBox();
            toggleIndex = new System.Windows.Forms.CheckBox();

            Panel1 = new System.Windows.Forms.Panel();
            nuValorNovoMestre = new System.Windows.Forms.NumericUpDown();
            Label32 = new System.Windows.Forms.Label();
            txtTextoNovoMestre = new System.Windows.Forms.Label();
            Label29 = new System.Windows.Forms.Label();
            rbDias = new System.Windows.Forms.RadioButton();
            rbPercentage = new System.Windows.Forms.RadioButton();
            btnReactiveMaster = new System.Windows.Forms.Button();
            Label19 = new System.Windows.Forms.Label();
            toggleDiff = new System.Windows.Forms.CheckBox();

            Panel2 = new System.Windows.Forms.Panel();
            txtInterval = new System.Windows.Forms.MaskedTextBox();
            txtFixedHour = new System.Windows.Forms.MaskedTextBox();
            rbInterval = new System.Windows.Forms.RadioButton();
            rbFixedHour = new System.Windows.Forms.RadioButton();

            metroTile6 = new System.Windows.Forms.GroupBox();
            txtPasswordNetwork = new System.Windows.Forms.TextBox();
            Label51 = new System.Windows.Forms.Label();
            txtUserNetwork = new System.Windows.Forms.TextBox();
            Label45 = new System.Windows.Forms.Label();
            nuQuantityBackup = new System.Windows.Forms.NumericUpDown();
            cbDriverLetter = new System.Windows.Forms.ComboBox();
            Label28 = new System.Windows.Forms.Label();
            txtPathIP = new System.Windows.Forms.TextBox();
            btnPathIP = new System.Windows.Forms.Button();
            Label22 = new System.Windows.Forms.Label();
            txtDatabase = new System.Windows.Forms.TextBox();
            txtPathBackup = new System.Windows.Forms.ListBox();
            Label18 = new System.Windows.Forms.Label();
            btnDelPath = new System.Windows.Forms.Button();
            btnAddPath = new System.Windows.Forms.Button();
            Label7 = new System.Windows.Forms.Label();
            btnDatabase = new System.Windows.Forms.Button();
            Label11 = new System.Windows.Forms.Label();

            tbCloud = new System.Windows.Forms.TabPage();
            metroTile8 = new System.Windows.Forms.GroupBox();
            Label5 = new System.Windows.Forms.Label();
            ToggleProxy = new System.Windows.Forms.CheckBox();
            Label56 = new System.Windows.Forms.Label();
            txtPortaProxy = new System.Windows.Forms.TextBox();
            txtSenhaProxy = new System.Windows.Forms.TextBox();
            txtUsuarioProxy = new System.Windows.Forms.TextBox();
            Label55 = new System.Windows.Forms.Label();
            Label54 = new System.Windows.Forms.Label();
            txtEnderecoProxy = new System.Windows.Forms.TextBox();
            Label53 = new System.Windows.Forms.Label();

            metroTile2 = new System.Windows.Forms.GroupBox();
            btnCloudCancel = new System.Windows.Forms.Button();
            btnCloudEdit = new System.Windows.Forms.Button();
            btnCloudSave = new System.Windows.Forms.Button();

            metroTile1 = new System.Windows.Forms.GroupBox();
            ToggleOnlyBeltaDex = new System.Windows.Forms.CheckBox();
            Label10 = new System.Windows.Forms.Label();
            cbSizeFile = new System.Windows.Forms.ComboBox();
            Label31 = new System.Windows.Forms.Label();
            ToggleActiveCloud = new System.Windows.Forms.CheckBox();
            Label30 = new System.Windows.Forms.Label();

            tbManutencao = new System.Windows.Forms.TabPage();
            metroTile3 = new System.Windows.Forms.GroupBox();
            Button6 = new System.Windows.Forms.Button();
            Label44 = new System.Windows.Forms.Label();
            cbDatabaseList = new System.Windows.Forms.ComboBox();
            Button5 = new System.Windows.Forms.Button();
            Button4 = new System.Windows.Forms.Button();
            Button3 = new System.Windows.Forms.Button();
            Button2 = new System.Windows.Forms.Button();
            Button1 = new System.Windows.Forms.Button();

            tbAbout = new System.Windows.Forms.TabPage();
            tileAbout = new System.Windows.Forms.GroupBox();
            lblSqlServer = new System.Windows.Forms.Label();
            lblFramework = new System.Windows.Forms.Label();
            lblSistema = new System.Windows.Forms.Label();
            Label58 = new System.Windows.Forms.Label();
            Label57 = new System.Windows.Forms.Label();
            Label52 = new System.Windows.Forms.Label();
            lblVersion = new System.Windows.Forms.Label();
            Label9 = new System.Windows.Forms.Label();
            Label26 = new System.Windows.Forms.Label();

            folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            btnForceClosing = new System.Windows.Forms.Button();
            timer1 = new System.Windows.Forms.Timer(components);
            metroToolTip1 = new System.Windows.Forms.ToolTip(components);

            tabControl.SuspendLayout();
            tbPrincipal.SuspendLayout();
            PanelPrincipal.SuspendLayout();
            tileDisplay.SuspendLayout();
            tileAction.SuspendLayout();
            tileBackup.SuspendLayout();
            tileCompany.SuspendLayout();
            tbBackup.SuspendLayout();
            Panel3.SuspendLayout();
            metroTile4.SuspendLayout();
            metroTile10.SuspendLayout();
            metroTile9.SuspendLayout();
            metroTile7.SuspendLayout();
            Panel6.SuspendLayout();
            Panel5.SuspendLayout();
            Panel4.SuspendLayout();
            Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nuValorNovoMestre)).BeginInit();
            Panel2.SuspendLayout();
            metroTile6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nuQuantityBackup)).BeginInit();
            tbCloud.SuspendLayout();
            metroTile8.SuspendLayout();
            metroTile2.SuspendLayout();
            metroTile1.SuspendLayout();
            tbManutencao.SuspendLayout();
            metroTile3.SuspendLayout();
            tbAbout.SuspendLayout();
            tileAbout.SuspendLayout();
            SuspendLayout();

            UserControl1.Location = new System.Drawing.Point(573, 98);
            UserControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            UserControl1.Name = "UserControl1";
            UserControl1.Size = new System.Drawing.Size(175, 173);
            UserControl1.TabIndex = 0;

            tabControl.Controls.Add(tbPrincipal);
            tabControl.Controls.Add(tbBackup);
            tabControl.Controls.Add(tbCloud);
            tabControl.Controls.Add(tbManutencao);
            tabControl.Controls.Add(tbAbout);
            tabControl.Location = new System.Drawing.Point(8, 20);
            tabControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 4;
            tabControl.Size = new System.Drawing.Size(838, 647);
            tabControl.TabIndex = 1;

            tbPrincipal.Controls.Add(PanelPrincipal);
            tbPrincipal.Location = new System.Drawing.Point(4, 24);
            tbPrincipal.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tbPrincipal.Name = "tbPrincipal";
            tbPrincipal.Size = new System.Drawing.Size(830, 619);
            tbPrincipal.TabIndex = 0;
            tbPrincipal.Text = "Principal";

            PanelPrincipal.Controls.Add(progressBar1);
            PanelPrincipal.Controls.Add(tileDisplay);
            PanelPrincipal.Controls.Add(tileAction);
            PanelPrincipal.Controls.Add(tileBackup);
            PanelPrincipal.Controls.Add(tileCompany);
            PanelPrincipal.Location = new System.Drawing.Point(5, 0);
            PanelPrincipal.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            PanelPrincipal.Name = "PanelPrincipal";
            PanelPrincipal.Size = new System.Drawing.Size(824, 603);
            PanelPrincipal.TabIndex = 2;

            progressBar1.Location = new System.Drawing.Point(4, 571);
            progressBar1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(816, 27);
            progressBar1.TabIndex = 8;

            tileDisplay.Controls.Add(Label24);
            tileDisplay.Controls.Add(Label34);
            tileDisplay.Controls.Add(lblUltimoUpload);
            tileDisplay.Controls.Add(Label46);
            tileDisplay.Controls.Add(lblFreeSpace);
            tileDisplay.Controls.Add(Label40);
            tileDisplay.Controls.Add(lblDifferentialLenght);
            tileDisplay.Controls.Add(lblMasterLenght);
            tileDisplay.Controls.Add(Label39);
            tileDisplay.Controls.Add(Label38);
            tileDisplay.Controls.Add(lblNextIndice);
            tileDisplay.Controls.Add(Label37);
            tileDisplay.Controls.Add(lblLastIndice);
            tileDisplay.Controls.Add(Label36);
            tileDisplay.Controls.Add(lblUltimoMestre);
            tileDisplay.Controls.Add(Label35);
            tileDisplay.Controls.Add(lblTimeUpload);
            tileDisplay.Controls.Add(lblTimeCompaction);
            tileDisplay.Controls.Add(lblTimeBackup);
            tileDisplay.Controls.Add(Label33);
            tileDisplay.Controls.Add(Label14);
            tileDisplay.Controls.Add(lblMessageBackup);
            tileDisplay.Controls.Add(Label25);
            tileDisplay.Controls.Add(lblTimeTotal);
            tileDisplay.Controls.Add(lblNextBackup);
            tileDisplay.Controls.Add(Label23);
            tileDisplay.Controls.Add(lblLastBackup);
            tileDisplay.Controls.Add(Label21);
            tileDisplay.Controls.Add(lblStatusBackup);
            tileDisplay.Location = new System.Drawing.Point(4, 271);
            tileDisplay.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tileDisplay.Name = "tileDisplay";
            tileDisplay.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tileDisplay.Size = new System.Drawing.Size(816, 293);
            tileDisplay.TabIndex = 12;
            tileDisplay.TabStop = false;
            tileDisplay.Text = "Display";

            Label24.AutoSize = true;
            Label24.Location = new System.Drawing.Point(276, 100);
            Label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label24.Name = "Label24";
            Label24.Size = new System.Drawing.Size(74, 15);
            Label24.TabIndex = 5;
            Label24.Text = "Tempo Total:";

            Label34.AutoSize = true;
            Label34.Location = new System.Drawing.Point(276, 80);
            Label34.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label34.Name = "Label34";
            Label34.Size = new System.Drawing.Size(87, 15);
            Label34.TabIndex = 34;
            Label34.Text = "Tempo Upload:";

            lblUltimoUpload.AutoSize = true;
            lblUltimoUpload.Location = new System.Drawing.Point(131, 100);
            lblUltimoUpload.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblUltimoUpload.Name = "lblUltimoUpload";
            lblUltimoUpload.Size = new System.Drawing.Size(16, 15);
            lblUltimoUpload.TabIndex = 49;
            lblUltimoUpload.Text = "...";

            Label46.AutoSize = true;
            Label46.Location = new System.Drawing.Point(6, 100);
            Label46.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label46.Name = "Label46";
            Label46.Size = new System.Drawing.Size(87, 15);
            Label46.TabIndex = 48;
            Label46.Text = "Último Upload:";

            lblFreeSpace.AutoSize = true;
            lblFreeSpace.Location = new System.Drawing.Point(665, 80);
            lblFreeSpace.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblFreeSpace.Name = "lblFreeSpace";
            lblFreeSpace.Size = new System.Drawing.Size(16, 15);
            lblFreeSpace.TabIndex = 47;
            lblFreeSpace.Text = "...";

            Label40.AutoSize = true;
            Label40.Location = new System.Drawing.Point(496, 80);
            Label40.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label40.Name = "Label40";
            Label40.Size = new System.Drawing.Size(135, 15);
            Label40.TabIndex = 46;
            Label40.Text = "Espaço disponível disco:";

            lblDifferentialLenght.AutoSize = true;
            lblDifferentialLenght.Location = new System.Drawing.Point(665, 59);
            lblDifferentialLenght.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblDifferentialLenght.Name = "lblDifferentialLenght";
            lblDifferentialLenght.Size = new System.Drawing.Size(16, 15);
            lblDifferentialLenght.TabIndex = 45;
            lblDifferentialLenght.Text = "...";

            lblMasterLenght.AutoSize = true;
            lblMasterLenght.Location = new System.Drawing.Point(665, 38);
            lblMasterLenght.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblMasterLenght.Name = "lblMasterLenght";
            lblMasterLenght.Size = new System.Drawing.Size(16, 15);
            lblMasterLenght.TabIndex = 44;
            lblMasterLenght.Text = "...";

            Label39.AutoSize = true;
            Label39.Location = new System.Drawing.Point(496, 59);
            Label39.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label39.Name = "Label39";
            Label39.Size = new System.Drawing.Size(146, 15);
            Label39.TabIndex = 43;
            Label39.Text = "Tamanho Diferencial (Zip):";

            Label38.AutoSize = true;
            Label38.Location = new System.Drawing.Point(496, 38);
            Label38.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label38.Name = "Label38";
            Label38.Size = new System.Drawing.Size(126, 15);
            Label38.TabIndex = 42;
            Label38.Text = "Tamanho Mestre (Zip):";

            lblNextIndice.AutoSize = true;
            lblNextIndice.Location = new System.Drawing.Point(131, 142);
            lblNextIndice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblNextIndice.Name = "lblNextIndice";
            lblNextIndice.Size = new System.Drawing.Size(16, 15);
            lblNextIndice.TabIndex = 41;
            lblNextIndice.Text = "...";

            Label37.AutoSize = true;
            Label37.Location = new System.Drawing.Point(6, 142);
            Label37.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label37.Name = "Label37";
            Label37.Size = new System.Drawing.Size(102, 15);
            Label37.TabIndex = 40;
            Label37.Text = "Prox. Reor. Indice:";

            lblLastIndice.AutoSize = true;
            lblLastIndice.Location = new System.Drawing.Point(131, 121);
            lblLastIndice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblLastIndice.Name = "lblLastIndice";
            lblLastIndice.Size = new System.Drawing.Size(16, 15);
            lblLastIndice.TabIndex = 39;
            lblLastIndice.Text = "...";

            Label36.AutoSize = true;
            Label36.Location = new System.Drawing.Point(6, 121);
            Label36.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label36.Name = "Label36";
            Label36.Size = new System.Drawing.Size(93, 15);
            Label36.TabIndex = 38;
            Label36.Text = "Últ. Reor. Indice:";

            lblUltimoMestre.AutoSize = true;
            lblUltimoMestre.Location = new System.Drawing.Point(131, 80);
            lblUltimoMestre.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblUltimoMestre.Name = "lblUltimoMestre";
            lblUltimoMestre.Size = new System.Drawing.Size(16, 15);
            lblUltimoMestre.TabIndex = 37;
            lblUltimoMestre.Text = "...";

            Label35.AutoSize = true;
            Label35.Location = new System.Drawing.Point(6, 80);
            Label35.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label35.Name = "Label35";
            Label35.Size = new System.Drawing.Size(85, 15);
            Label35.TabIndex = 36;
            Label35.Text = "Último Mestre:";

            lblTimeUpload.AutoSize = true;
            lblTimeUpload.Location = new System.Drawing.Point(428, 80);
            lblTimeUpload.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblTimeUpload.Name = "lblTimeUpload";
            lblTimeUpload.Size = new System.Drawing.Size(16, 15);
            lblTimeUpload.TabIndex = 35;
            lblTimeUpload.Text = "...";

            lblTimeCompaction.AutoSize = true;
            lblTimeCompaction.Location = new System.Drawing.Point(428, 59);
            lblTimeCompaction.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblTimeCompaction.Name = "lblTimeCompaction";
            lblTimeCompaction.Size = new System.Drawing.Size(16, 15);
            lblTimeCompaction.TabIndex = 33;
            lblTimeCompaction.Text = "...";

            lblTimeBackup.AutoSize = true;
            lblTimeBackup.Location = new System.Drawing.Point(428, 38);
            lblTimeBackup.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblTimeBackup.Name = "lblTimeBackup";
            lblTimeBackup.Size = new System.Drawing.Size(16, 15);
            lblTimeBackup.TabIndex = 32;
            lblTimeBackup.Text = "...";

            Label33.AutoSize = true;
            Label33.Location = new System.Drawing.Point(276, 59);
            Label33.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label33.Name = "Label33";
            Label33.Size = new System.Drawing.Size(123, 15);
            Label33.TabIndex = 31;
            Label33.Text = "Tempo Compactação:";

            Label14.AutoSize = true;
            Label14.Location = new System.Drawing.Point(276, 38);
            Label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label14.Name = "Label14";
            Label14.Size = new System.Drawing.Size(88, 15);
            Label14.TabIndex = 30;
            Label14.Text = "Tempo Backup:";

            lblMessageBackup.AutoSize = true;
            lblMessageBackup.Location = new System.Drawing.Point(6, 201);
            lblMessageBackup.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblMessageBackup.Name = "lblMessageBackup";
            lblMessageBackup.Size = new System.Drawing.Size(16, 15);
            lblMessageBackup.TabIndex = 8;
            lblMessageBackup.Text = "...";

            Label25.AutoSize = true;
            Label25.BackColor = System.Drawing.SystemColors.Control;
            Label25.Location = new System.Drawing.Point(4, 171);
            Label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label25.Name = "Label25";
            Label25.Size = new System.Drawing.Size(57, 15);
            Label25.TabIndex = 7;
            Label25.Text = "Relatório:";

            lblTimeTotal.AutoSize = true;
            lblTimeTotal.Location = new System.Drawing.Point(428, 100);
            lblTimeTotal.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblTimeTotal.Name = "lblTimeTotal";
            lblTimeTotal.Size = new System.Drawing.Size(16, 15);
            lblTimeTotal.TabIndex = 6;
            lblTimeTotal.Text = "...";

            lblNextBackup.AutoSize = true;
            lblNextBackup.Location = new System.Drawing.Point(131, 38);
            lblNextBackup.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblNextBackup.Name = "lblNextBackup";
            lblNextBackup.Size = new System.Drawing.Size(16, 15);
            lblNextBackup.TabIndex = 4;
            lblNextBackup.Text = "...";

            Label23.AutoSize = true;
            Label23.Location = new System.Drawing.Point(6, 38);
            Label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label23.Name = "Label23";
            Label23.Size = new System.Drawing.Size(97, 15);
            Label23.TabIndex = 3;
            Label23.Text = "Próximo Backup:";

            lblLastBackup.AutoSize = true;
            lblLastBackup.Location = new System.Drawing.Point(131, 59);
            lblLastBackup.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblLastBackup.Name = "lblLastBackup";
            lblLastBackup.Size = new System.Drawing.Size(16, 15);
            lblLastBackup.TabIndex = 2;
            lblLastBackup.Text = "...";

            Label21.AutoSize = true;
            Label21.Location = new System.Drawing.Point(6, 59);
            Label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label21.Name = "Label21";
            Label21.Size = new System.Drawing.Size(88, 15);
            Label21.TabIndex = 1;
            Label21.Text = "Último Backup:";

            lblStatusBackup.AutoSize = true;
            lblStatusBackup.BackColor = System.Drawing.Color.White;
            lblStatusBackup.ForeColor = System.Drawing.Color.White;
            lblStatusBackup.Location = new System.Drawing.Point(8, 260);
            lblStatusBackup.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblStatusBackup.Name = "lblStatusBackup";
            lblStatusBackup.Size = new System.Drawing.Size(16, 15);
            lblStatusBackup.TabIndex = 0;
            lblStatusBackup.Text = "...";

            tileAction.Controls.Add(btnUpload);
            tileAction.Controls.Add(btnPathBackup);
            tileAction.Controls.Add(btnBackup);
            tileAction.Location = new System.Drawing.Point(440, 8);
            tileAction.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tileAction.Name = "tileAction";
            tileAction.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tileAction.Size = new System.Drawing.Size(379, 81);
            tileAction.TabIndex = 11;
            tileAction.TabStop = false;
            tileAction.Text = "Ações";

            btnUpload.Location = new System.Drawing.Point(255, 45);
            btnUpload.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnUpload.Name = "btnUpload";
            btnUpload.Size = new System.Drawing.Size(114, 27);
            btnUpload.TabIndex = 2;
            btnUpload.Text = "&Upload backup";
            metroToolTip1.SetToolTip(btnUpload, "Força o upload do ultimo backup para as nuvens.");
            btnUpload.Click += new System.EventHandler(btnUpload_Click);

            btnPathBackup.Location = new System.Drawing.Point(131, 45);
            btnPathBackup.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnPathBackup.Name = "btnPathBackup";
            btnPathBackup.Size = new System.Drawing.Size(117, 27);
            btnPathBackup.TabIndex = 1;
            btnPathBackup.Text = "&Armazenamentos";
            metroToolTip1.SetToolTip(btnPathBackup, "Abre os locais em que os backups estão sendo armazenados.");
            btnPathBackup.Click += new System.EventHandler(btnPathBackup_Click);

            btnBackup.Location = new System.Drawing.Point(6, 45);
            btnBackup.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnBackup.Name = "btnBackup";
            btnBackup.Size = new System.Drawing.Size(115, 27);
            btnBackup.TabIndex = 0;
            btnBackup.Text = "Realizar &backup";
            metroToolTip1.SetToolTip(btnBackup, "Força execução do agendamento do backup.");
            btnBackup.Click += new System.EventHandler(btnBackup_Click);

            tileBackup.BackColor = System.Drawing.SystemColors.Control;
            tileBackup.Controls.Add(lblVersionSql);
            tileBackup.Controls.Add(lblIndexSpace);
            tileBackup.Controls.Add(lblSpaceAvailable);
            tileBackup.Controls.Add(lblDataSpaceUsage);
            tileBackup.Controls.Add(Label50);
            tileBackup.Controls.Add(Label49);
            tileBackup.Controls.Add(Label48);
            tileBackup.Controls.Add(Label47);
            tileBackup.Controls.Add(lblLastDiffDb);
            tileBackup.Controls.Add(Label42);
            tileBackup.Controls.Add(lblLastBackupDB);
            tileBackup.Controls.Add(Label43);
            tileBackup.Controls.Add(lblCreateDate);
            tileBackup.Controls.Add(Label41);
            tileBackup.Controls.Add(lblPathBackup);
            tileBackup.Controls.Add(lblDatabase);
            tileBackup.Controls.Add(lblServerDatabase);
            tileBackup.Controls.Add(lblPathBackupText);
            tileBackup.Controls.Add(Label4);
            tileBackup.Controls.Add(Label3);
            tileBackup.Location = new System.Drawing.Point(4, 96);
            tileBackup.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tileBackup.Name = "tileBackup";
            tileBackup.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tileBackup.Size = new System.Drawing.Size(816, 168);
            tileBackup.TabIndex = 10;
            tileBackup.TabStop = false;
            tileBackup.Text = "Banco de Dados / Backup";

            lblVersionSql.AutoSize = true;
            lblVersionSql.Location = new System.Drawing.Point(386, 104);
            lblVersionSql.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblVersionSql.Name = "lblVersionSql";
            lblVersionSql.Size = new System.Drawing.Size(16, 15);
            lblVersionSql.TabIndex = 60;
            lblVersionSql.Text = "...";

            lblIndexSpace.AutoSize = true;
            lblIndexSpace.Location = new System.Drawing.Point(676, 78);
            lblIndexSpace.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblIndexSpace.Name = "lblIndexSpace";
            lblIndexSpace.Size = new System.Drawing.Size(16, 15);
            lblIndexSpace.TabIndex = 59;
            lblIndexSpace.Text = "...";

            lblSpaceAvailable.AutoSize = true;
            lblSpaceAvailable.Location = new System.Drawing.Point(676, 55);
            lblSpaceAvailable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblSpaceAvailable.Name = "lblSpaceAvailable";
            lblSpaceAvailable.Size = new System.Drawing.Size(16, 15);
            lblSpaceAvailable.TabIndex = 58;
            lblSpaceAvailable.Text = "...";

            lblDataSpaceUsage.AutoSize = true;
            lblDataSpaceUsage.Location = new System.Drawing.Point(676, 35);
            lblDataSpaceUsage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblDataSpaceUsage.Name = "lblDataSpaceUsage";
            lblDataSpaceUsage.Size = new System.Drawing.Size(16, 15);
            lblDataSpaceUsage.TabIndex = 57;
            lblDataSpaceUsage.Text = "...";

            Label50.AutoSize = true;
            Label50.Location = new System.Drawing.Point(301, 104);
            Label50.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label50.Name = "Label50";
            Label50.Size = new System.Drawing.Size(72, 15);
            Label50.TabIndex = 56;
            Label50.Text = "SQL Version:";

            Label49.AutoSize = true;
            Label49.Location = new System.Drawing.Point(586, 78);
            Label49.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label49.Name = "Label49";
            Label49.Size = new System.Drawing.Size(39, 15);
            Label49.TabIndex = 55;
            Label49.Text = "Index:";

            Label48.AutoSize = true;
            Label48.Location = new System.Drawing.Point(586, 55);
            Label48.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label48.Name = "Label48";
            Label48.Size = new System.Drawing.Size(65, 15);
            Label48.TabIndex = 54;
            Label48.Text = "Disponível:";

            Label47.AutoSize = true;
            Label47.Location = new System.Drawing.Point(586, 35);
            Label47.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label47.Name = "Label47";
            Label47.Size = new System.Drawing.Size(43, 15);
            Label47.TabIndex = 53;
            Label47.Text = "Usado:";

            lblLastDiffDb.AutoSize = true;
            lblLastDiffDb.Location = new System.Drawing.Point(436, 81);
            lblLastDiffDb.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblLastDiffDb.Name = "lblLastDiffDb";
            lblLastDiffDb.Size = new System.Drawing.Size(16, 15);
            lblLastDiffDb.TabIndex = 52;
            lblLastDiffDb.Text = "...";

            Label42.AutoSize = true;
            Label42.Location = new System.Drawing.Point(301, 81);
            Label42.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label42.Name = "Label42";
            Label42.Size = new System.Drawing.Size(110, 15);
            Label42.TabIndex = 51;
            Label42.Text = "Último Backup Diff:";

            lblLastBackupDB.AutoSize = true;
            lblLastBackupDB.Location = new System.Drawing.Point(436, 55);
            lblLastBackupDB.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblLastBackupDB.Name = "lblLastBackupDB";
            lblLastBackupDB.Size = new System.Drawing.Size(16, 15);
            lblLastBackupDB.TabIndex = 50;
            lblLastBackupDB.Text = "...";

            Label43.AutoSize = true;
            Label43.Location = new System.Drawing.Point(301, 35);
            Label43.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label43.Name = "Label43";
            Label43.Size = new System.Drawing.Size(77, 15);
            Label43.TabIndex = 49;
            Label43.Text = "Data Criação:";

            lblCreateDate.AutoSize = true;
            lblCreateDate.Location = new System.Drawing.Point(436, 35);
            lblCreateDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblCreateDate.Name = "lblCreateDate";
            lblCreateDate.Size = new System.Drawing.Size(16, 15);
            lblCreateDate.TabIndex = 48;
            lblCreateDate.Text = "...";

            Label41.AutoSize = true;
            Label41.Location = new System.Drawing.Point(301, 58);
            Label41.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label41.Name = "Label41";
            Label41.Size = new System.Drawing.Size(88, 15);
            Label41.TabIndex = 6;
            Label41.Text = "Último Backup:";

            lblPathBackup.AutoSize = true;
            lblPathBackup.Location = new System.Drawing.Point(124, 78);
            lblPathBackup.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblPathBackup.Name = "lblPathBackup";
            lblPathBackup.Size = new System.Drawing.Size(16, 15);
            lblPathBackup.TabIndex = 5;
            lblPathBackup.Text = "...";

            lblDatabase.AutoSize = true;
            lblDatabase.Location = new System.Drawing.Point(124, 55);
            lblDatabase.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblDatabase.Name = "lblDatabase";
            lblDatabase.Size = new System.Drawing.Size(16, 15);
            lblDatabase.TabIndex = 4;
            lblDatabase.Text = "...";

            lblServerDatabase.AutoSize = true;
            lblServerDatabase.Location = new System.Drawing.Point(124, 35);
            lblServerDatabase.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblServerDatabase.Name = "lblServerDatabase";
            lblServerDatabase.Size = new System.Drawing.Size(16, 15);
            lblServerDatabase.TabIndex = 3;
            lblServerDatabase.Text = "...";

            lblPathBackupText.AutoSize = true;
            lblPathBackupText.Location = new System.Drawing.Point(6, 78);
            lblPathBackupText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblPathBackupText.Name = "lblPathBackupText";
            lblPathBackupText.Size = new System.Drawing.Size(97, 15);
            lblPathBackupText.TabIndex = 2;
            lblPathBackupText.Text = "Local do Backup:";

            Label4.AutoSize = true;
            Label4.Location = new System.Drawing.Point(6, 55);
            Label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label4.Name = "Label4";
            Label4.Size = new System.Drawing.Size(95, 15);
            Label4.TabIndex = 1;
            Label4.Text = "Banco de Dados:";

            Label3.AutoSize = true;
            Label3.Location = new System.Drawing.Point(6, 35);
            Label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(53, 15);
            Label3.TabIndex = 0;
            Label3.Text = "Servidor:";

            tileCompany.Controls.Add(lblCompanyCNPJ);
            tileCompany.Controls.Add(lblCompanyName);
            tileCompany.Controls.Add(Label2);
            tileCompany.Controls.Add(Label1);
            tileCompany.Location = new System.Drawing.Point(4, 8);
            tileCompany.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tileCompany.Name = "tileCompany";
            tileCompany.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tileCompany.Size = new System.Drawing.Size(429, 81);
            tileCompany.TabIndex = 9;
            tileCompany.TabStop = false;
            tileCompany.Text = "Empresa";

            lblCompanyCNPJ.AutoSize = true;
            lblCompanyCNPJ.Location = new System.Drawing.Point(62, 54);
            lblCompanyCNPJ.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblCompanyCNPJ.Name = "lblCompanyCNPJ";
            lblCompanyCNPJ.Size = new System.Drawing.Size(16, 15);
            lblCompanyCNPJ.TabIndex = 3;
            lblCompanyCNPJ.Text = "...";

            lblCompanyName.AutoSize = true;
            lblCompanyName.Location = new System.Drawing.Point(62, 32);
            lblCompanyName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblCompanyName.Name = "lblCompanyName";
            lblCompanyName.Size = new System.Drawing.Size(16, 15);
            lblCompanyName.TabIndex = 2;
            lblCompanyName.Text = "...";

            Label2.AutoSize = true;
            Label2.Location = new System.Drawing.Point(5, 54);
            Label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(37, 15);
            Label2.TabIndex = 1;
            Label2.Text = "CNPJ:";

            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(5, 32);
            Label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(43, 15);
            Label1.TabIndex = 0;
            Label1.Text = "Nome:";

            tbBackup.Controls.Add(Panel3);
            tbBackup.Location = new System.Drawing.Point(4, 24);
            tbBackup.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tbBackup.Name = "tbBackup";
            tbBackup.Size = new System.Drawing.Size(830, 619);
            tbBackup.TabIndex = 1;
            tbBackup.Text = "Gerenciar Backup";

            Panel3.Controls.Add(metroTile4);
            Panel3.Controls.Add(metroTile10);
            Panel3.Controls.Add(metroTile9);
            Panel3.Controls.Add(metroTile7);
            Panel3.Controls.Add(metroTile6);
            Panel3.Location = new System.Drawing.Point(4, 3);
            Panel3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Panel3.Name = "Panel3";
            Panel3.Size = new System.Drawing.Size(825, 600);
            Panel3.TabIndex = 10;

            metroTile4.Controls.Add(cbCompress);
            metroTile4.Location = new System.Drawing.Point(418, 413);
            metroTile4.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile4.Name = "metroTile4";
            metroTile4.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile4.Size = new System.Drawing.Size(404, 75);
            metroTile4.TabIndex = 14;
            metroTile4.TabStop = false;
            metroTile4.Text = "Tipo de Compactação";

            cbCompress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            cbCompress.FormattingEnabled = true;
            cbCompress.ItemHeight = 15;
            cbCompress.Items.AddRange(new object[] { "DotNetZip", "SharpZipLib", "7-Zip", "WinRar" });
            cbCompress.Location = new System.Drawing.Point(13, 37);
            cbCompress.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            cbCompress.Name = "cbCompress";
            cbCompress.Size = new System.Drawing.Size(364, 23);
            cbCompress.TabIndex = 27;
            metroToolTip1.SetToolTip(cbCompress, "Selecione o sistema de compactação para o backup.");

            metroTile10.Controls.Add(txtEmail3);
            metroTile10.Controls.Add(txtEmail2);
            metroTile10.Controls.Add(txtEmail1);
            metroTile10.Controls.Add(Label17);
            metroTile10.Controls.Add(Label16);
            metroTile10.Controls.Add(Label15);
            metroTile10.Location = new System.Drawing.Point(1, 413);
            metroTile10.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile10.Name = "metroTile10";
            metroTile10.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile10.Size = new System.Drawing.Size(412, 148);
            metroTile10.TabIndex = 13;
            metroTile10.TabStop = false;
            metroTile10.Text = "Aviso de Backup";

            txtEmail3.Location = new System.Drawing.Point(76, 102);
            txtEmail3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtEmail3.Name = "txtEmail3";
            txtEmail3.Size = new System.Drawing.Size(316, 23);
            txtEmail3.TabIndex = 13;
            txtEmail3.Leave += new System.EventHandler(txtEmail3_Leave);

            txtEmail2.Location = new System.Drawing.Point(76, 72);
            txtEmail2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtEmail2.Name = "txtEmail2";
            txtEmail2.Size = new System.Drawing.Size(316, 23);
            txtEmail2.TabIndex = 12;
            txtEmail2.Leave += new System.EventHandler(txtEmail2_Leave);

            txtEmail1.Location = new System.Drawing.Point(76, 42);
            txtEmail1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtEmail1.Name = "txtEmail1";
            txtEmail1.Size = new System.Drawing.Size(316, 23);
            txtEmail1.TabIndex = 11;
            txtEmail1.Leave += new System.EventHandler(txtEmail1_Leave);

            Label17.AutoSize = true;
            Label17.Location = new System.Drawing.Point(10, 102);
            Label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label17.Name = "Label17";
            Label17.Size = new System.Drawing.Size(50, 15);
            Label17.TabIndex = 2;
            Label17.Text = "E-mail 3";

            Label16.AutoSize = true;
            Label16.Location = new System.Drawing.Point(10, 72);
            Label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label16.Name = "Label16";
            Label16.Size = new System.Drawing.Size(50, 15);
            Label16.TabIndex = 1;
            Label16.Text = "E-mail 2";

            Label15.AutoSize = true;
            Label15.Location = new System.Drawing.Point(10, 42);
            Label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label15.Name = "Label15";
            Label15.Size = new System.Drawing.Size(50, 15);
            Label15.TabIndex = 0;
            Label15.Text = "E-mail 1";

            metroTile9.Controls.Add(btnCancel);
            metroTile9.Controls.Add(btnEdit);
            metroTile9.Controls.Add(btnSave);
            metroTile9.Location = new System.Drawing.Point(418, 492);
            metroTile9.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile9.Name = "metroTile9";
            metroTile9.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile9.Size = new System.Drawing.Size(404, 69);
            metroTile9.TabIndex = 12;
            metroTile9.TabStop = false;
            metroTile9.Text = "Ações";

            btnCancel.Location = new System.Drawing.Point(125, 37);
            btnCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(111, 27);
            btnCancel.TabIndex = 29;
            btnCancel.Text = "&Cancelar";
            btnCancel.Click += new System.EventHandler(btnCancel_Click);

            btnEdit.Location = new System.Drawing.Point(7, 37);
            btnEdit.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new System.Drawing.Size(111, 27);
            btnEdit.TabIndex = 28;
            btnEdit.Text = "&Editar";
            btnEdit.Click += new System.EventHandler(btnEdit_Click);

            btnSave.Location = new System.Drawing.Point(243, 37);
            btnSave.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(111, 27);
            btnSave.TabIndex = 30;
            btnSave.Text = "&Salvar";
            btnSave.Click += new System.EventHandler(btnSave_Click);

            metroTile7.Controls.Add(Panel6);
            metroTile7.Controls.Add(Panel5);
            metroTile7.Controls.Add(Panel4);
            metroTile7.Controls.Add(Panel1);
            metroTile7.Controls.Add(Panel2);
            metroTile7.Location = new System.Drawing.Point(418, -2);
            metroTile7.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile7.Name = "metroTile7";
            metroTile7.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile7.Size = new System.Drawing.Size(404, 408);
            metroTile7.TabIndex = 11;
            metroTile7.TabStop = false;
            metroTile7.Text = "Agendamento";

            Panel6.Controls.Add(toggleFreeMemory);
            Panel6.Controls.Add(Label60);
            Panel6.Controls.Add(txtMemoriaMaxima);
            Panel6.Controls.Add(Label59);
            Panel6.Location = new System.Drawing.Point(10, 324);
            Panel6.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Panel6.Name = "Panel6";
            Panel6.Size = new System.Drawing.Size(379, 69);
            Panel6.TabIndex = 7;

            toggleFreeMemory.AutoSize = true;
            toggleFreeMemory.Checked = true;
            toggleFreeMemory.CheckState = System.Windows.Forms.CheckState.Checked;
            toggleFreeMemory.Location = new System.Drawing.Point(102, 37);
            toggleFreeMemory.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            toggleFreeMemory.Name = "toggleFreeMemory";
            toggleFreeMemory.Size = new System.Drawing.Size(31, 19);
            toggleFreeMemory.TabIndex = 28;
            toggleFreeMemory.Text = "?";
            metroToolTip1.SetToolTip(toggleFreeMemory, "Habilita a execução do shrink antes da execução do backup no sistema.");

            Label60.Anchor = System.Windows.Forms.AnchorStyles.None;
            Label60.Location = new System.Drawing.Point(6, 38);
            Label60.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label60.Name = "Label60";
            Label60.Size = new System.Drawing.Size(121, 16);
            Label60.TabIndex = 27;
            Label60.Text = "Liberar Memória";
            metroToolTip1.SetToolTip(Label60, "Habilita a execução do shrink antes da execução do backup no sistema.");

            txtMemoriaMaxima.Location = new System.Drawing.Point(188, 7);
            txtMemoriaMaxima.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtMemoriaMaxima.Name = "txtMemoriaMaxima";
            txtMemoriaMaxima.Size = new System.Drawing.Size(179, 23);
            txtMemoriaMaxima.TabIndex = 26;
            txtMemoriaMaxima.Text = "2147483647";
            txtMemoriaMaxima.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            metroToolTip1.SetToolTip(txtMemoriaMaxima, "Habilita a execução do shrink antes da execução do backup no sistema.");
            txtMemoriaMaxima.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtMemoriaMaxima_KeyPress);

            Label59.AutoSize = true;
            Label59.Location = new System.Drawing.Point(6, 10);
            Label59.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label59.Name = "Label59";
            Label59.Size = new System.Drawing.Size(150, 15);
            Label59.TabIndex = 2;
            Label59.Text = "Memória Máxima (em MB)";
            metroToolTip1.SetToolTip(Label59, "Habilita a execução do shrink antes da execução do backup no sistema.");

            Panel5.Controls.Add(toggleShrink);
            Panel5.Controls.Add(Label27);
            Panel5.Location = new System.Drawing.Point(10, 278);
            Panel5.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Panel5.Name = "Panel5";
            Panel5.Size = new System.Drawing.Size(380, 42);
            Panel5.TabIndex = 6;
            metroToolTip1.SetToolTip(Panel5, "Habilita a execução do shrink antes da execução do backup no sistema.");

            toggleShrink.AutoSize = true;
            toggleShrink.Checked = true;
            toggleShrink.CheckState = System.Windows.Forms.CheckState.Checked;
            toggleShrink.Location = new System.Drawing.Point(86, 12);
            toggleShrink.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            toggleShrink.Name = "toggleShrink";
            toggleShrink.Size = new System.Drawing.Size(31, 19);
            toggleShrink.TabIndex = 25;
            toggleShrink.Text = "?";
            metroToolTip1.SetToolTip(toggleShrink, "Habilita a execução do shrink antes da execução do backup no sistema.");

            Label27.Anchor = System.Windows.Forms.AnchorStyles.None;
            Label27.Location = new System.Drawing.Point(6, 13);
            Label27.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label27.Name = "Label27";
            Label27.Size = new System.Drawing.Size(121, 16);
            Label27.TabIndex = 4;
            Label27.Text = "Ativar Shrink";
            metroToolTip1.SetToolTip(Label27, "Habilita a execução do shrink antes da execução do backup no sistema.");

            Panel4.Controls.Add(Label20);
            Panel4.Controls.Add(Label8);
            Panel4.Controls.Add(txtHourIndex);
            Panel4.Controls.Add(toggleIndex);
            Panel4.Location = new System.Drawing.Point(10, 223);
            Panel4.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Panel4.Name = "Panel4";
            Panel4.Size = new System.Drawing.Size(380, 47);
            Panel4.TabIndex = 5;
            metroToolTip1.SetToolTip(Panel4, "Habilita reoganização de índice no banco de dados no horario agendado.");

            Label20.AutoSize = true;
            Label20.Location = new System.Drawing.Point(6, 16);
            Label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label20.Name = "Label20";
            Label20.Size = new System.Drawing.Size(104, 15);
            Label20.TabIndex = 36;
            Label20.Text = "Reorganizar Índice";
            metroToolTip1.SetToolTip(Label20, "Habilita reoganização de índice no banco de dados no horario agendado.");

            Label8.AutoSize = true;
            Label8.Location = new System.Drawing.Point(243, 16);
            Label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label8.Name = "Label8";
            Label8.Size = new System.Drawing.Size(47, 15);
            Label8.TabIndex = 35;
            Label8.Text = "Horário";
            metroToolTip1.SetToolTip(Label8, "Habilita reoganização de índice no banco de dados no horario agendado.");

            txtHourIndex.Location = new System.Drawing.Point(309, 13);
            txtHourIndex.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtHourIndex.Mask = "##:##";
            txtHourIndex.Name = "txtHourIndex";
            txtHourIndex.Size = new System.Drawing.Size(58, 23);
            txtHourIndex.TabIndex = 24;
            txtHourIndex.Text = "2200";
            metroToolTip1.SetToolTip(txtHourIndex, "Habilita reoganização de índice no banco de dados no horario agendado.");

            toggleIndex.AutoSize = true;
            toggleIndex.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            toggleIndex.Checked = true;
            toggleIndex.CheckState = System.Windows.Forms.CheckState.Checked;
            toggleIndex.Location = new System.Drawing.Point(115, 16);
            toggleIndex.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            toggleIndex.Name = "toggleIndex";
            toggleIndex.Size = new System.Drawing.Size(31, 19);
            toggleIndex.TabIndex = 23;
            toggleIndex.Text = "?";
            metroToolTip1.SetToolTip(toggleIndex, "Habilita reoganização de índice no banco de dados no horario agendado.");
            toggleIndex.CheckedChanged += new System.EventHandler(toggleIndex_CheckedChanged);

            Panel1.Controls.Add(nuValorNovoMestre);
            Panel1.Controls.Add(Label32);
            Panel1.Controls.Add(txtTextoNovoMestre);
            Panel1.Controls.Add(Label29);
            Panel1.Controls.Add(rbDias);
            Panel1.Controls.Add(rbPercentage);
            Panel1.Controls.Add(btnReactiveMaster);
            Panel1.Controls.Add(Label19);
            Panel1.Controls.Add(toggleDiff);
            Panel1.Location = new System.Drawing.Point(10, 92);
            Panel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Panel1.Name = "Panel1";
            Panel1.Size = new System.Drawing.Size(380, 122);
            Panel1.TabIndex = 4;

            nuValorNovoMestre.Location = new System.Drawing.Point(230, 87);
            nuValorNovoMestre.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            nuValorNovoMestre.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
            nuValorNovoMestre.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
            nuValorNovoMestre.Name = "nuValorNovoMestre";
            nuValorNovoMestre.Size = new System.Drawing.Size(49, 23);
            nuValorNovoMestre.TabIndex = 22;
            nuValorNovoMestre.Value = new decimal(new int[] { 50, 0, 0, 0 });

            Label32.AutoSize = true;
            Label32.Location = new System.Drawing.Point(6, 89);
            Label32.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label32.Name = "Label32";
            Label32.Size = new System.Drawing.Size(185, 15);
            Label32.TabIndex = 47;
            Label32.Text = "Gerar novo mestre quando atingir";

            txtTextoNovoMestre.AutoSize = true;
            txtTextoNovoMestre.Location = new System.Drawing.Point(285, 89);
            txtTextoNovoMestre.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            txtTextoNovoMestre.Name = "txtTextoNovoMestre";
            txtTextoNovoMestre.Size = new System.Drawing.Size(16, 15);
            txtTextoNovoMestre.TabIndex = 46;
            txtTextoNovoMestre.Text = "...";

            Label29.AutoSize = true;
            Label29.Location = new System.Drawing.Point(6, 52);
            Label29.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label29.Name = "Label29";
            Label29.Size = new System.Drawing.Size(138, 15);
            Label29.TabIndex = 44;
            Label29.Text = "Novo Backup Mestre por";

            rbDias.AutoSize = true;
            rbDias.Location = new System.Drawing.Point(295, 52);
            rbDias.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            rbDias.Name = "rbDias";
            rbDias.Size = new System.Drawing.Size(47, 19);
            rbDias.TabIndex = 21;
            rbDias.Text = "Dias";
            metroToolTip1.SetToolTip(rbDias, "Habilita um novo backup mestre depois de uma determinada quantidade de dias.");
            rbDias.Click += new System.EventHandler(rbDias_CheckedChanged);

            rbPercentage.AutoSize = true;
            rbPercentage.Checked = true;
            rbPercentage.Location = new System.Drawing.Point(186, 52);
            rbPercentage.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            rbPercentage.Name = "rbPercentage";
            rbPercentage.Size = new System.Drawing.Size(81, 19);
            rbPercentage.TabIndex = 20;
            rbPercentage.TabStop = true;
            rbPercentage.Text = "Percentual";
            metroToolTip1.SetToolTip(rbPercentage, "Habilita um novo backup mestre quando o backup diferencial atingir um percetual de tamanho em relação ao mestre.");
            rbPercentage.Click += new System.EventHandler(rbPercentage_CheckedChanged);

            btnReactiveMaster.Location = new System.Drawing.Point(206, 12);
            btnReactiveMaster.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnReactiveMaster.Name = "btnReactiveMaster";
            btnReactiveMaster.Size = new System.Drawing.Size(163, 27);
            btnReactiveMaster.TabIndex = 19;
            btnReactiveMaster.Text = "Reativar Backup &Mestre";
            metroToolTip1.SetToolTip(btnReactiveMaster, "Habilita para o proximo agendamento a geração de um backup mestre. Backup mestre contem todo conteudo do banco até o momento do backup.");
            btnReactiveMaster.Click += new System.EventHandler(btnReactiveMaster_Click);

            Label19.AutoSize = true;
            Label19.Location = new System.Drawing.Point(6, 14);
            Label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label19.Name = "Label19";
            Label19.Size = new System.Drawing.Size(63, 15);
            Label19.TabIndex = 40;
            Label19.Text = "Diferencial";
            metroToolTip1.SetToolTip(Label19, "Habilita o backup para realizar backups diferenciais. Backups diferenciais são backups que contem somente o valores transacionados depois que o backup mestre foi realizado.");

            toggleDiff.AutoSize = true;
            toggleDiff.Enabled = false;
            toggleDiff.Location = new System.Drawing.Point(77, 14);
            toggleDiff.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            toggleDiff.Name = "toggleDiff";
            toggleDiff.Size = new System.Drawing.Size(31, 19);
            toggleDiff.TabIndex = 18;
            toggleDiff.Text = "?";
            metroToolTip1.SetToolTip(toggleDiff, "Habilita o backup para realizar backups diferenciais. Backups diferenciais são backups que contem somente o valores transacionados depois que o backup mestre foi realizado.");
            toggleDiff.Click += new System.EventHandler(toggleDiff_CheckedChanged);

            Panel2.Controls.Add(txtInterval);
            Panel2.Controls.Add(txtFixedHour);
            Panel2.Controls.Add(rbInterval);
            Panel2.Controls.Add(rbFixedHour);
            Panel2.Location = new System.Drawing.Point(10, 40);
            Panel2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Panel2.Name = "Panel2";
            Panel2.Size = new System.Drawing.Size(380, 44);
            Panel2.TabIndex = 3;

            txtInterval.Location = new System.Drawing.Point(301, 10);
            txtInterval.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtInterval.Mask = "##:##";
            txtInterval.Name = "txtInterval";
            txtInterval.Size = new System.Drawing.Size(58, 23);
            txtInterval.TabIndex = 17;
            txtInterval.Text = "1200";
            metroToolTip1.SetToolTip(txtInterval, "Horario intervalo será executado sempre que o tempo definido chegar ao fim.");
            txtInterval.Leave += new System.EventHandler(txtInterval_Leave);

            txtFixedHour.Location = new System.Drawing.Point(122, 10);
            txtFixedHour.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtFixedHour.Mask = "##:##";
            txtFixedHour.Name = "txtFixedHour";
            txtFixedHour.Size = new System.Drawing.Size(58, 23);
            txtFixedHour.TabIndex = 15;
            txtFixedHour.Text = "2300";
            metroToolTip1.SetToolTip(txtFixedHour, "Horario fixo será execudado todo dia no horario especificado.");
            txtFixedHour.Leave += new System.EventHandler(txtFixedHour_Leave);

            rbInterval.AutoSize = true;
            rbInterval.Checked = true;
            rbInterval.Location = new System.Drawing.Point(217, 13);
            rbInterval.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            rbInterval.Name = "rbInterval";
            rbInterval.Size = new System.Drawing.Size(71, 19);
            rbInterval.TabIndex = 16;
            rbInterval.TabStop = true;
            rbInterval.Text = "Intervalo";
            metroToolTip1.SetToolTip(rbInterval, "Horario intervalo será executado sempre que o tempo definido chegar ao fim.");
            rbInterval.CheckedChanged += new System.EventHandler(rbInterval_CheckedChanged);

            rbFixedHour.AutoSize = true;
            rbFixedHour.Location = new System.Drawing.Point(14, 13);
            rbFixedHour.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            rbFixedHour.Name = "rbFixedHour";
            rbFixedHour.Size = new System.Drawing.Size(90, 19);
            rbFixedHour.TabIndex = 14;
            rbFixedHour.Text = "Horário Fixo";
            metroToolTip1.SetToolTip(rbFixedHour, "Horario fixo será execudado todo dia no horario especificado.");
            rbFixedHour.CheckedChanged += new System.EventHandler(rbFixedHour_CheckedChanged);

            metroTile6.BackColor = System.Drawing.SystemColors.Control;
            metroTile6.Controls.Add(txtPasswordNetwork);
            metroTile6.Controls.Add(Label51);
            metroTile6.Controls.Add(txtUserNetwork);
            metroTile6.Controls.Add(Label45);
            metroTile6.Controls.Add(nuQuantityBackup);
            metroTile6.Controls.Add(cbDriverLetter);
            metroTile6.Controls.Add(Label28);
            metroTile6.Controls.Add(txtPathIP);
            metroTile6.Controls.Add(btnPathIP);
            metroTile6.Controls.Add(Label22);
            metroTile6.Controls.Add(txtDatabase);
            metroTile6.Controls.Add(txtPathBackup);
            metroTile6.Controls.Add(Label18);
            metroTile6.Controls.Add(btnDelPath);
            metroTile6.Controls.Add(btnAddPath);
            metroTile6.Controls.Add(Label7);
            metroTile6.Controls.Add(btnDatabase);
            metroTile6.Controls.Add(Label11);
            metroTile6.Location = new System.Drawing.Point(1, -2);
            metroTile6.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile6.Name = "metroTile6";
            metroTile6.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile6.Size = new System.Drawing.Size(412, 408);
            metroTile6.TabIndex = 10;
            metroTile6.TabStop = false;
            metroTile6.Text = "Backup";

            txtPasswordNetwork.Location = new System.Drawing.Point(284, 307);
            txtPasswordNetwork.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtPasswordNetwork.Name = "txtPasswordNetwork";
            txtPasswordNetwork.PasswordChar = '●';
            txtPasswordNetwork.Size = new System.Drawing.Size(121, 23);
            txtPasswordNetwork.TabIndex = 8;

            Label51.AutoSize = true;
            Label51.Location = new System.Drawing.Point(215, 312);
            Label51.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label51.Name = "Label51";
            Label51.Size = new System.Drawing.Size(57, 15);
            Label51.TabIndex = 36;
            Label51.Text = "Password";

            txtUserNetwork.Location = new System.Drawing.Point(79, 307);
            txtUserNetwork.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtUserNetwork.Name = "txtUserNetwork";
            txtUserNetwork.Size = new System.Drawing.Size(128, 23);
            txtUserNetwork.TabIndex = 7;

            Label45.AutoSize = true;
            Label45.Location = new System.Drawing.Point(18, 312);
            Label45.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label45.Name = "Label45";
            Label45.Size = new System.Drawing.Size(47, 15);
            Label45.TabIndex = 34;
            Label45.Text = "Usuário";

            nuQuantityBackup.Location = new System.Drawing.Point(321, 339);
            nuQuantityBackup.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            nuQuantityBackup.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            nuQuantityBackup.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            nuQuantityBackup.Name = "nuQuantityBackup";
            nuQuantityBackup.Size = new System.Drawing.Size(46, 23);
            nuQuantityBackup.TabIndex = 10;
            metroToolTip1.SetToolTip(nuQuantityBackup, "Quantidade de backups antigos que serão mantidos no local de backup.");
            nuQuantityBackup.Value = new decimal(new int[] { 4, 0, 0, 0 });

            cbDriverLetter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbDriverLetter.FormattingEnabled = true;
            cbDriverLetter.Location = new System.Drawing.Point(119, 339);
            cbDriverLetter.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            cbDriverLetter.Name = "cbDriverLetter";
            cbDriverLetter.Size = new System.Drawing.Size(46, 23);
            cbDriverLetter.TabIndex = 9;
            metroToolTip1.SetToolTip(cbDriverLetter, "Unidade do computador onde será criada pasta temporaria para o backup. Obs.: Unidade deve ter espaço livre maior que o tamanho do backup.");
            cbDriverLetter.Click += new System.EventHandler(cbDriverLetter_Click);

            Label28.AutoSize = true;
            Label28.Location = new System.Drawing.Point(18, 342);
            Label28.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label28.Name = "Label28";
            Label28.Size = new System.Drawing.Size(80, 15);
            Label28.TabIndex = 30;
            Label28.Text = "Letra Unidade";

            txtPathIP.Location = new System.Drawing.Point(118, 277);
            txtPathIP.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtPathIP.MaxLength = 15;
            txtPathIP.Name = "txtPathIP";
            txtPathIP.Size = new System.Drawing.Size(248, 23);
            txtPathIP.TabIndex = 5;
            metroToolTip1.SetToolTip(txtPathIP, "Definir um ip para localizar um local de backup na rede.");
            txtPathIP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtPathIP_KeyPress);

            btnPathIP.Location = new System.Drawing.Point(373, 277);
            btnPathIP.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnPathIP.Name = "btnPathIP";
            btnPathIP.Size = new System.Drawing.Size(31, 22);
            btnPathIP.TabIndex = 6;
            btnPathIP.Text = "...";
            metroToolTip1.SetToolTip(btnPathIP, "Localizar um local para o backup na rede.");
            btnPathIP.Click += new System.EventHandler(btnPathIP_Click);

            Label22.AutoSize = true;
            Label22.Location = new System.Drawing.Point(18, 279);
            Label22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label22.Name = "Label22";
            Label22.Size = new System.Drawing.Size(69, 15);
            Label22.TabIndex = 22;
            Label22.Text = "Local por IP";

            txtDatabase.Location = new System.Drawing.Point(82, 40);
            txtDatabase.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtDatabase.Name = "txtDatabase";
            txtDatabase.Size = new System.Drawing.Size(284, 23);
            txtDatabase.TabIndex = 0;

            txtPathBackup.FormattingEnabled = true;
            txtPathBackup.ItemHeight = 15;
            txtPathBackup.Location = new System.Drawing.Point(13, 92);
            txtPathBackup.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtPathBackup.Name = "txtPathBackup";
            txtPathBackup.ScrollAlwaysVisible = true;
            txtPathBackup.Size = new System.Drawing.Size(353, 169);
            txtPathBackup.TabIndex = 2;
            metroToolTip1.SetToolTip(txtPathBackup, "Locais onde os backups serão salvos.");

            Label18.AutoSize = true;
            Label18.Location = new System.Drawing.Point(233, 343);
            Label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label18.Name = "Label18";
            Label18.Size = new System.Drawing.Size(69, 15);
            Label18.TabIndex = 14;
            Label18.Text = "Quantidade";

            btnDelPath.Location = new System.Drawing.Point(373, 120);
            btnDelPath.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnDelPath.Name = "btnDelPath";
            btnDelPath.Size = new System.Drawing.Size(31, 22);
            btnDelPath.TabIndex = 4;
            btnDelPath.Text = "X";
            metroToolTip1.SetToolTip(btnDelPath, "Excluir um local de backup.");
            btnDelPath.Click += new System.EventHandler(btnDelPath_Click);

            btnAddPath.Location = new System.Drawing.Point(373, 92);
            btnAddPath.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnAddPath.Name = "btnAddPath";
            btnAddPath.Size = new System.Drawing.Size(31, 22);
            btnAddPath.TabIndex = 3;
            btnAddPath.Text = "...";
            metroToolTip1.SetToolTip(btnAddPath, "Definir um local onde os backups serão salvo.");
            btnAddPath.Click += new System.EventHandler(btnAddPath_Click);

            Label7.AutoSize = true;
            Label7.Location = new System.Drawing.Point(12, 72);
            Label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label7.Name = "Label7";
            Label7.Size = new System.Drawing.Size(94, 15);
            Label7.TabIndex = 10;
            Label7.Text = "Local do Backup";

            btnDatabase.Location = new System.Drawing.Point(373, 42);
            btnDatabase.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnDatabase.Name = "btnDatabase";
            btnDatabase.Size = new System.Drawing.Size(30, 22);
            btnDatabase.TabIndex = 1;
            btnDatabase.Text = "...";
            metroToolTip1.SetToolTip(btnDatabase, "Localiza os nomes de bancos de dados disponiveis no servidor. Obs.: Antes devem ser preenchidos os campos de Servidor, Usuario e Senha.");
            btnDatabase.Click += new System.EventHandler(btnDatabase_Click);

            Label11.AutoSize = true;
            Label11.Location = new System.Drawing.Point(12, 40);
            Label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label11.Name = "Label11";
            Label11.Size = new System.Drawing.Size(55, 15);
            Label11.TabIndex = 2;
            Label11.Text = "Database";
            metroToolTip1.SetToolTip(Label11, "Nome do banco de dados do sql server.");

            tbCloud.BackColor = System.Drawing.SystemColors.Window;
            tbCloud.Controls.Add(metroTile8);
            tbCloud.Controls.Add(metroTile2);
            tbCloud.Controls.Add(metroTile1);
            tbCloud.Location = new System.Drawing.Point(4, 24);
            tbCloud.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tbCloud.Name = "tbCloud";
            tbCloud.Size = new System.Drawing.Size(830, 619);
            tbCloud.TabIndex = 3;
            tbCloud.Text = "Gerenciar Nuvem";

            metroTile8.Controls.Add(Label5);
            metroTile8.Controls.Add(ToggleProxy);
            metroTile8.Controls.Add(Label56);
            metroTile8.Controls.Add(txtPortaProxy);
            metroTile8.Controls.Add(txtSenhaProxy);
            metroTile8.Controls.Add(txtUsuarioProxy);
            metroTile8.Controls.Add(Label55);
            metroTile8.Controls.Add(Label54);
            metroTile8.Controls.Add(txtEnderecoProxy);
            metroTile8.Controls.Add(Label53);
            metroTile8.Location = new System.Drawing.Point(364, 3);
            metroTile8.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile8.Name = "metroTile8";
            metroTile8.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile8.Size = new System.Drawing.Size(456, 284);
            metroTile8.TabIndex = 10;
            metroTile8.TabStop = false;
            metroTile8.Text = "Proxy";

            Label5.AutoSize = true;
            Label5.Location = new System.Drawing.Point(13, 44);
            Label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label5.Name = "Label5";
            Label5.Size = new System.Drawing.Size(244, 15);
            Label5.TabIndex = 11;
            Label5.Text = "Utiliza proxy (o padrão é sempre desativado):";

            ToggleProxy.AutoSize = true;
            ToggleProxy.Location = new System.Drawing.Point(20, 68);
            ToggleProxy.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            ToggleProxy.Name = "ToggleProxy";
            ToggleProxy.Size = new System.Drawing.Size(42, 19);
            ToggleProxy.TabIndex = 3;
            ToggleProxy.Text = "On";
            ToggleProxy.Click += new System.EventHandler(ToggleProxy_Click);

            Label56.AutoSize = true;
            Label56.Location = new System.Drawing.Point(373, 107);
            Label56.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label56.Name = "Label56";
            Label56.Size = new System.Drawing.Size(38, 15);
            Label56.TabIndex = 9;
            Label56.Text = "Porta:";

            txtPortaProxy.Location = new System.Drawing.Point(373, 128);
            txtPortaProxy.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtPortaProxy.Name = "txtPortaProxy";
            txtPortaProxy.Size = new System.Drawing.Size(60, 23);
            txtPortaProxy.TabIndex = 5;

            txtSenhaProxy.Location = new System.Drawing.Point(236, 195);
            txtSenhaProxy.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtSenhaProxy.Name = "txtSenhaProxy";
            txtSenhaProxy.PasswordChar = '*';
            txtSenhaProxy.Size = new System.Drawing.Size(200, 23);
            txtSenhaProxy.TabIndex = 7;

            txtUsuarioProxy.Location = new System.Drawing.Point(18, 194);
            txtUsuarioProxy.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtUsuarioProxy.Name = "txtUsuarioProxy";
            txtUsuarioProxy.Size = new System.Drawing.Size(210, 23);
            txtUsuarioProxy.TabIndex = 6;

            Label55.AutoSize = true;
            Label55.Location = new System.Drawing.Point(236, 173);
            Label55.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label55.Name = "Label55";
            Label55.Size = new System.Drawing.Size(42, 15);
            Label55.TabIndex = 5;
            Label55.Text = "Senha:";

            Label54.AutoSize = true;
            Label54.Location = new System.Drawing.Point(14, 173);
            Label54.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label54.Name = "Label54";
            Label54.Size = new System.Drawing.Size(50, 15);
            Label54.TabIndex = 4;
            Label54.Text = "Usuario:";

            txtEnderecoProxy.Location = new System.Drawing.Point(16, 128);
            txtEnderecoProxy.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtEnderecoProxy.Name = "txtEnderecoProxy";
            txtEnderecoProxy.Size = new System.Drawing.Size(349, 23);
            txtEnderecoProxy.TabIndex = 4;

            Label53.AutoSize = true;
            Label53.Location = new System.Drawing.Point(13, 105);
            Label53.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label53.Name = "Label53";
            Label53.Size = new System.Drawing.Size(59, 15);
            Label53.TabIndex = 2;
            Label53.Text = "Endereço:";

            metroTile2.Controls.Add(btnCloudCancel);
            metroTile2.Controls.Add(btnCloudEdit);
            metroTile2.Controls.Add(btnCloudSave);
            metroTile2.Location = new System.Drawing.Point(4, 294);
            metroTile2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile2.Name = "metroTile2";
            metroTile2.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile2.Size = new System.Drawing.Size(817, 83);
            metroTile2.TabIndex = 9;
            metroTile2.TabStop = false;
            metroTile2.Text = "Ações";

            btnCloudCancel.Location = new System.Drawing.Point(125, 46);
            btnCloudCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnCloudCancel.Name = "btnCloudCancel";
            btnCloudCancel.Size = new System.Drawing.Size(111, 27);
            btnCloudCancel.TabIndex = 9;
            btnCloudCancel.Text = "&Cancelar";
            btnCloudCancel.Click += new System.EventHandler(btnCloudCancel_Click);

            btnCloudEdit.Location = new System.Drawing.Point(7, 46);
            btnCloudEdit.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnCloudEdit.Name = "btnCloudEdit";
            btnCloudEdit.Size = new System.Drawing.Size(111, 27);
            btnCloudEdit.TabIndex = 8;
            btnCloudEdit.Text = "&Editar";
            btnCloudEdit.Click += new System.EventHandler(btnCloudEdit_Click);

            btnCloudSave.Location = new System.Drawing.Point(243, 46);
            btnCloudSave.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnCloudSave.Name = "btnCloudSave";
            btnCloudSave.Size = new System.Drawing.Size(111, 27);
            btnCloudSave.TabIndex = 10;
            btnCloudSave.Text = "&Salvar";
            btnCloudSave.Click += new System.EventHandler(btnCloudSave_Click);

            metroTile1.Controls.Add(ToggleOnlyBeltaDex);
            metroTile1.Controls.Add(Label10);
            metroTile1.Controls.Add(cbSizeFile);
            metroTile1.Controls.Add(Label31);
            metroTile1.Controls.Add(ToggleActiveCloud);
            metroTile1.Controls.Add(Label30);
            metroTile1.Location = new System.Drawing.Point(4, 3);
            metroTile1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile1.Name = "metroTile1";
            metroTile1.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile1.Size = new System.Drawing.Size(354, 284);
            metroTile1.TabIndex = 8;
            metroTile1.TabStop = false;
            metroTile1.Text = "Configurações";

            ToggleOnlyBeltaDex.AutoSize = true;
            ToggleOnlyBeltaDex.Checked = true;
            ToggleOnlyBeltaDex.CheckState = System.Windows.Forms.CheckState.Checked;
            ToggleOnlyBeltaDex.Location = new System.Drawing.Point(10, 119);
            ToggleOnlyBeltaDex.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            ToggleOnlyBeltaDex.Name = "ToggleOnlyBeltaDex";
            ToggleOnlyBeltaDex.Size = new System.Drawing.Size(42, 19);
            ToggleOnlyBeltaDex.TabIndex = 2;
            ToggleOnlyBeltaDex.Text = "On";
            metroToolTip1.SetToolTip(ToggleOnlyBeltaDex, "Habilida o backup somente para bancos da FenteDex Informatica.");

            Label10.AutoSize = true;
            Label10.Location = new System.Drawing.Point(10, 97);
            Label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label10.Name = "Label10";
            Label10.Size = new System.Drawing.Size(117, 15);
            Label10.TabIndex = 10;
            Label10.Text = "Somente BeltaDex:";

            cbSizeFile.FormattingEnabled = true;
            cbSizeFile.ItemHeight = 15;
            cbSizeFile.Items.AddRange(new object[] { "64 KB", "128 KB", "256 KB", "512 KB", "1 MB", "2 MB", "4 MB", "8 MB" });
            cbSizeFile.Location = new System.Drawing.Point(162, 65);
            cbSizeFile.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            cbSizeFile.Name = "cbSizeFile";
            cbSizeFile.Size = new System.Drawing.Size(176, 23);
            cbSizeFile.TabIndex = 1;
            metroToolTip1.SetToolTip(cbSizeFile, "Define o tamanho das partes que serão enviadas.");

            Label31.AutoSize = true;
            Label31.Location = new System.Drawing.Point(158, 44);
            Label31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label31.Name = "Label31";
            Label31.Size = new System.Drawing.Size(121, 15);
            Label31.TabIndex = 6;
            Label31.Text = "Tamanho do Arquivo:";

            ToggleActiveCloud.AutoSize = true;
            ToggleActiveCloud.Location = new System.Drawing.Point(10, 65);
            ToggleActiveCloud.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            ToggleActiveCloud.Name = "ToggleActiveCloud";
            ToggleActiveCloud.Size = new System.Drawing.Size(42, 19);
            ToggleActiveCloud.TabIndex = 0;
            ToggleActiveCloud.Text = "On";
            metroToolTip1.SetToolTip(ToggleActiveCloud, "Habilita o upload de backups para as nuvens.");
            ToggleActiveCloud.Click += new System.EventHandler(ToggleActiveCloud_Click);

            Label30.AutoSize = true;
            Label30.Location = new System.Drawing.Point(10, 44);
            Label30.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label30.Name = "Label30";
            Label30.Size = new System.Drawing.Size(116, 15);
            Label30.TabIndex = 4;
            Label30.Text = "Ativar comunicação:";

            tbManutencao.BackColor = System.Drawing.Color.White;
            tbManutencao.Controls.Add(metroTile3);
            tbManutencao.Location = new System.Drawing.Point(4, 24);
            tbManutencao.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tbManutencao.Name = "tbManutencao";
            tbManutencao.Size = new System.Drawing.Size(830, 619);
            tbManutencao.TabIndex = 4;
            tbManutencao.Text = "Manutenção *";
            tbManutencao.Enter += new System.EventHandler(tbManutencao_Enter);

            metroTile3.Controls.Add(Button6);
            metroTile3.Controls.Add(Label44);
            metroTile3.Controls.Add(cbDatabaseList);
            metroTile3.Controls.Add(Button5);
            metroTile3.Controls.Add(Button4);
            metroTile3.Controls.Add(Button3);
            metroTile3.Controls.Add(Button2);
            metroTile3.Controls.Add(Button1);
            metroTile3.Location = new System.Drawing.Point(10, 17);
            metroTile3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile3.Name = "metroTile3";
            metroTile3.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            metroTile3.Size = new System.Drawing.Size(808, 228);
            metroTile3.TabIndex = 0;
            metroTile3.TabStop = false;
            metroTile3.Text = "Manutenção do Banco";

            Button6.Location = new System.Drawing.Point(520, 128);
            Button6.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Button6.Name = "Button6";
            Button6.Size = new System.Drawing.Size(271, 27);
            Button6.TabIndex = 6;
            Button6.Text = "Libera &Memória SQL Server";
            Button6.Click += new System.EventHandler(Button6_Click);

            Label44.AutoSize = true;
            Label44.Location = new System.Drawing.Point(184, 171);
            Label44.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label44.Name = "Label44";
            Label44.Size = new System.Drawing.Size(409, 30);
            Label44.TabIndex = 7;
            Label44.Text = "* ATENÇÃO: Funcionalidades ainda estão em versão beta, use com cuidado, \r\nlembre-se de sempre fazer BACKUP antes de utilizar estas funcionalidades.";

            cbDatabaseList.FormattingEnabled = true;
            cbDatabaseList.ItemHeight = 15;
            cbDatabaseList.Location = new System.Drawing.Point(184, 22);
            cbDatabaseList.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            cbDatabaseList.Name = "cbDatabaseList";
            cbDatabaseList.Size = new System.Drawing.Size(606, 23);
            cbDatabaseList.TabIndex = 0;

            Button5.Location = new System.Drawing.Point(184, 128);
            Button5.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Button5.Name = "Button5";
            Button5.Size = new System.Drawing.Size(271, 27);
            Button5.TabIndex = 3;
            Button5.Text = "Re&duzir BD";
            metroToolTip1.SetToolTip(Button5, "Reduz o tamanho dos arquivos de dados \r\ne de log do banco de dados especificado.");
            Button5.Click += new System.EventHandler(Button5_Click);

            Button4.Location = new System.Drawing.Point(184, 96);
            Button4.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Button4.Name = "Button4";
            Button4.Size = new System.Drawing.Size(271, 27);
            Button4.TabIndex = 2;
            Button4.Text = "Repare &Indices";
            metroToolTip1.SetToolTip(Button4, "Modifica uma tabela ou índice de exibição existente \r\ndesabilitando, recriando ou reorganizando o índice, \r\nou definindo opções no índice.");
            Button4.Click += new System.EventHandler(Button4_Click);

            Button3.Location = new System.Drawing.Point(520, 96);
            Button3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Button3.Name = "Button3";
            Button3.Size = new System.Drawing.Size(271, 27);
            Button3.TabIndex = 5;
            Button3.Text = "&Repare BD";
            Button3.Click += new System.EventHandler(Button3_Click);

            Button2.Location = new System.Drawing.Point(520, 63);
            Button2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Button2.Name = "Button2";
            Button2.Size = new System.Drawing.Size(271, 27);
            Button2.TabIndex = 4;
            Button2.Text = "Repare BD (&perda de dados)‼";
            Button2.Click += new System.EventHandler(Button2_Click);

            Button1.Location = new System.Drawing.Point(184, 63);
            Button1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Button1.Name = "Button1";
            Button1.Size = new System.Drawing.Size(271, 27);
            Button1.TabIndex = 1;
            Button1.Text = "&Check BD";
            metroToolTip1.SetToolTip(Button1, "Verifica a integridade lógica e física de \r\ntodos os objetos do banco de dados.");
            Button1.Click += new System.EventHandler(Button1_Click);

            tbAbout.Controls.Add(tileAbout);
            tbAbout.Location = new System.Drawing.Point(4, 24);
            tbAbout.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tbAbout.Name = "tbAbout";
            tbAbout.Size = new System.Drawing.Size(830, 619);
            tbAbout.TabIndex = 2;
            tbAbout.Text = "Sobre";

            tileAbout.Controls.Add(lblSqlServer);
            tileAbout.Controls.Add(lblFramework);
            tileAbout.Controls.Add(lblSistema);
            tileAbout.Controls.Add(Label58);
            tileAbout.Controls.Add(Label57);
            tileAbout.Controls.Add(Label52);
            tileAbout.Controls.Add(lblVersion);
            tileAbout.Controls.Add(Label9);
            tileAbout.Controls.Add(Label26);
            tileAbout.Location = new System.Drawing.Point(4, 3);
            tileAbout.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tileAbout.Name = "tileAbout";
            tileAbout.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tileAbout.Size = new System.Drawing.Size(825, 90);
            tileAbout.TabIndex = 14;
            tileAbout.TabStop = false;
            tileAbout.Text = "Sobre";

            lblSqlServer.AutoSize = true;
            lblSqlServer.Location = new System.Drawing.Point(419, 59);
            lblSqlServer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblSqlServer.Name = "lblSqlServer";
            lblSqlServer.Size = new System.Drawing.Size(16, 15);
            lblSqlServer.TabIndex = 12;
            lblSqlServer.Text = "...";

            lblFramework.AutoSize = true;
            lblFramework.Location = new System.Drawing.Point(419, 37);
            lblFramework.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblFramework.Name = "lblFramework";
            lblFramework.Size = new System.Drawing.Size(16, 15);
            lblFramework.TabIndex = 11;
            lblFramework.Text = "...";

            lblSistema.AutoSize = true;
            lblSistema.Location = new System.Drawing.Point(419, 17);
            lblSistema.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblSistema.Name = "lblSistema";
            lblSistema.Size = new System.Drawing.Size(16, 15);
            lblSistema.TabIndex = 10;
            lblSistema.Text = "...";

            Label58.AutoSize = true;
            Label58.Location = new System.Drawing.Point(331, 59);
            Label58.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label58.Name = "Label58";
            Label58.Size = new System.Drawing.Size(66, 15);
            Label58.TabIndex = 9;
            Label58.Text = "SQL Server:";

            Label57.AutoSize = true;
            Label57.Location = new System.Drawing.Point(331, 37);
            Label57.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label57.Name = "Label57";
            Label57.Size = new System.Drawing.Size(69, 15);
            Label57.TabIndex = 8;
            Label57.Text = "Framework:";

            Label52.AutoSize = true;
            Label52.Location = new System.Drawing.Point(331, 17);
            Label52.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label52.Name = "Label52";
            Label52.Size = new System.Drawing.Size(51, 15);
            Label52.TabIndex = 7;
            Label52.Text = "Sistema:";

            lblVersion.AutoSize = true;
            lblVersion.Location = new System.Drawing.Point(82, 59);
            lblVersion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new System.Drawing.Size(16, 15);
            lblVersion.TabIndex = 6;
            lblVersion.Text = "...";

            Label9.AutoSize = true;
            Label9.Location = new System.Drawing.Point(12, 59);
            Label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label9.Name = "Label9";
            Label9.Size = new System.Drawing.Size(44, 15);
            Label9.TabIndex = 2;
            Label9.Text = "Versão:";

            Label26.AutoSize = true;
            Label26.Location = new System.Drawing.Point(12, 37);
            Label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label26.Name = "Label26";
            Label26.Size = new System.Drawing.Size(190, 15);
            Label26.TabIndex = 1;
            Label26.Text = "Copyright:   FenteDex Informática";

            btnForceClosing.Location = new System.Drawing.Point(591, 11);
            btnForceClosing.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnForceClosing.Name = "btnForceClosing";
            btnForceClosing.Size = new System.Drawing.Size(247, 27);
            btnForceClosing.TabIndex = 2;
            btnForceClosing.Text = "&Forçar fechamento do TSBM";
            btnForceClosing.Visible = false;
            btnForceClosing.Click += new System.EventHandler(btnForceClosing_Click);

            // timer1
            timer1.Tick += new System.EventHandler(timer1_Tick);

            // FrmMain
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(849, 669);
            Controls.Add(btnForceClosing);
            Controls.Add(tabControl);
            Controls.Add(UserControl1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            MaximizeBox = false;
            Name = "FrmMain";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "TS - Backup Manager Configurador";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(Main_FormClosing);

            tabControl.ResumeLayout(false);
            tbPrincipal.ResumeLayout(false);
            PanelPrincipal.ResumeLayout(false);
            tileDisplay.ResumeLayout(false);
            tileDisplay.PerformLayout();
            tileAction.ResumeLayout(false);
            tileBackup.ResumeLayout(false);
            tileBackup.PerformLayout();
            tileCompany.ResumeLayout(false);
            tileCompany.PerformLayout();
            tbBackup.ResumeLayout(false);
            Panel3.ResumeLayout(false);
            metroTile4.ResumeLayout(false);
            metroTile10.ResumeLayout(false);
            metroTile10.PerformLayout();
            metroTile9.ResumeLayout(false);
            metroTile7.ResumeLayout(false);
            Panel6.ResumeLayout(false);
            Panel6.PerformLayout();
            Panel5.ResumeLayout(false);
            Panel5.PerformLayout();
            Panel4.ResumeLayout(false);
            Panel4.PerformLayout();
            Panel1.ResumeLayout(false);
            Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nuValorNovoMestre)).EndInit();
            Panel2.ResumeLayout(false);
            Panel2.PerformLayout();
            metroTile6.ResumeLayout(false);
            metroTile6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nuQuantityBackup)).EndInit();
            tbCloud.ResumeLayout(false);
            metroTile8.ResumeLayout(false);
            metroTile8.PerformLayout();
            metroTile2.ResumeLayout(false);
            metroTile1.ResumeLayout(false);
            metroTile1.PerformLayout();
            tbManutencao.ResumeLayout(false);
            metroTile3.ResumeLayout(false);
            metroTile3.PerformLayout();
            tbAbout.ResumeLayout(false);
            tileAbout.ResumeLayout(false);
            tileAbout.PerformLayout();
            ResumeLayout(false);
        }
    }
}
