using FenteDex.Services.Backup.Communication;
using static FenteDex.Framework.InfraStandard.Commons.Extensions.enumerators;

namespace FenteDex.Services.View.Backup
{
    // Warning: Make all modifications using Form Design, for adjust the respective labels of the global preferences
    //
    // Atenção: Make todas as alterações usando o Windows Form Designer, adjust os respectivos rótulos das preferências globais
    public partial class FrmSysTray : global::System.Windows.Forms.Form
    {
        private global::System.ComponentModel.IContainer components;

        // Form overrides dispose to clean up the component list.
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
    components = new System.ComponentModel.Container();

            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSysTray));
            this.timerBackup = new System.Windows.Forms.Timer(this.components);
            this.serviceController1 = new System.ServiceProcess.ServiceController();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.menuNotify = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Open = new System.Windows.Forms.ToolStripMenuItem();
            this.Close = new System.Windows.Forms.ToolStripMenuItem();
            this.metroPanel = new System.Windows.Forms.Panel();
            this.metroTile3 = new System.Windows.Forms.GroupBox();
            this.btnLimparMemoria = new System.Windows.Forms.Button();
            this.btnRepararIndices = new System.Windows.Forms.Button();
            this.btnReduzirBanco = new System.Windows.Forms.Button();
            this.metroTile1 = new System.Windows.Forms.GroupBox();
            this.lblNuvem = new System.Windows.Forms.Label();
            this.lblDiferencial = new System.Windows.Forms.Label();
            this.lblBackupConfigurado = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.tileDisplay = new System.Windows.Forms.GroupBox();
            this.lblUltimoUpload = new System.Windows.Forms.Label();
            this.Label11 = new System.Windows.Forms.Label();
            this.lblUltimoMestre = new System.Windows.Forms.Label();
            this.Label10 = new System.Windows.Forms.Label();
            this.lblIndexSpace = new System.Windows.Forms.Label();
            this.lblVerifyDisk = new System.Windows.Forms.Label();
            this.Label49 = new System.Windows.Forms.Label();
            this.lblSpaceAvailable = new System.Windows.Forms.Label();
            this.lblDataSpaceUsage = new System.Windows.Forms.Label();
            this.Label48 = new System.Windows.Forms.Label();
            this.lblFreeSpace = new System.Windows.Forms.Label();
            this.Label40 = new System.Windows.Forms.Label();
            this.lblDifferentialLenght = new System.Windows.Forms.Label();
            this.Label47 = new System.Windows.Forms.Label();
            this.lblMasterLenght = new System.Windows.Forms.Label();
            this.Label39 = new System.Windows.Forms.Label();
            this.Label38 = new System.Windows.Forms.Label();
            this.lblLastDiffDb = new System.Windows.Forms.Label();
            this.Label42 = new System.Windows.Forms.Label();
            this.lblLastBackupDB = new System.Windows.Forms.Label();
            this.Label41 = new System.Windows.Forms.Label();
            this.lblNestIndice = new System.Windows.Forms.Label();
            this.Label37 = new System.Windows.Forms.Label();
            this.lblLastIndice = new System.Windows.Forms.Label();
            this.Label36 = new System.Windows.Forms.Label();
            this.lblTimeTotal = new System.Windows.Forms.Label();
            this.lblTimeUpload = new System.Windows.Forms.Label();
            this.lblTimeCompaction = new System.Windows.Forms.Label();
            this.lblTimeBkp = new System.Windows.Forms.Label();
            this.lblTime4 = new System.Windows.Forms.Label();
            this.lblTime3 = new System.Windows.Forms.Label();
            this.lblTime2 = new System.Windows.Forms.Label();
            this.lblTime1 = new System.Windows.Forms.Label();
            this.lblStatusBackup = new System.Windows.Forms.Label();
            this.lblMessageBackup = new System.Windows.Forms.Label();
            this.Label25 = new System.Windows.Forms.Label();
            this.lblTimeBackup = new System.Windows.Forms.Label();
            this.Label24 = new System.Windows.Forms.Label();
            this.lblNextBackup = new System.Windows.Forms.Label();
            this.Label23 = new System.Windows.Forms.Label();
            this.lblLastBackup = new System.Windows.Forms.Label();
            this.Label21 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.tileAction = new System.Windows.Forms.GroupBox();
            this.btnBackupAvulso = new System.Windows.Forms.Button();
            this.btnUploadBackup = new System.Windows.Forms.Button();
            this.btnOpenBackupFolders = new System.Windows.Forms.Button();
            this.btnBackupAgendado = new System.Windows.Forms.Button();
            this.tileCompany = new System.Windows.Forms.GroupBox();
            this.lblCompanyCNPJ = new System.Windows.Forms.Label();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.tileAbout = new System.Windows.Forms.GroupBox();
            this.lblVersionSql = new System.Windows.Forms.Label();
            this.Label50 = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.Label20 = new System.Windows.Forms.Label();
            this.Label19 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.tileBackup = new System.Windows.Forms.GroupBox();
            this.Label43 = new System.Windows.Forms.Label();
            this.lblCreateDate = new System.Windows.Forms.Label();
            this.lblPathBackup = new System.Windows.Forms.Label();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.lblServerDatabase = new System.Windows.Forms.Label();
            this.lblPathBackupText = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.metroToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.menuNotify.SuspendLayout();
            this.metroPanel.SuspendLayout();
            this.metroTile3.SuspendLayout();
            this.metroTile1.SuspendLayout();
            this.tileDisplay.SuspendLayout();
            this.tileAction.SuspendLayout();
            this.tileCompany.SuspendLayout();
            this.tileAbout.SuspendLayout();
            this.tileBackup.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerBackup
            // 
            this.timerBackup.Tick += new global::System.EventHandler(this.timer1_Tick);
            // 
            // serviceController1
            // 
            this.serviceController1.MachineName = ".";
            // 
            // notifyIcon
            // 
            this.notifyIcon.BalloonTipText = "Sistema de backup do BeltaDex";
            this.notifyIcon.BalloonTipTitle = "FenteDex - Backup Manager";
            this.notifyIcon.ContextMenuStrip = this.menuNotify;
            this.notifyIcon.Icon = ((global::System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "FenteDex - Backup Manager";
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseDoubleClick += new global::System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // menuNotify
            // 
            this.menuNotify.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] { this.Open, this.Close });
            this.menuNotify.Name = "contextMenuStrip";
            this.menuNotify.Size = new global::System.Drawing.Size(110, 48);
            this.menuNotify.Text = "FenteDex - Backup Manager";
            // 
            // Open
            // 
            this.Open.Name = "Open";
            this.Open.Size = new global::System.Drawing.Size(109, 22);
            this.Open.Text = "Abrir";
            this.Open.Click += new global::System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // Close
            // 
            this.Close.Name = "Close";
            this.Close.Size = new global::System.Drawing.Size(109, 22);
            this.Close.Text = "Fechar";
            this.Close.Click += new global::System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // metroPanel
            // 
            this.metroPanel.Controls.Add(this.metroTile3);
            this.metroPanel.Controls.Add(this.metroTile1);
            this.metroPanel.Controls.Add(this.tileDisplay);
            this.metroPanel.Controls.Add(this.tileAction);
            this.metroPanel.Controls.Add(this.tileCompany);
            this.metroPanel.Controls.Add(this.tileAbout);
            this.metroPanel.Controls.Add(this.progressBar1);
            this.metroPanel.Controls.Add(this.tileBackup);
            this.metroPanel.Location = new global::System.Drawing.Point(5, 5);
            this.metroPanel.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.metroPanel.Name = "metroPanel";
            this.metroPanel.Size = new global::System.Drawing.Size(784, 635);
            this.metroPanel.TabIndex = 6;
            // 
            // metroTile3
            // 
            this.metroTile3.Controls.Add(this.btnLimparMemoria);
            this.metroTile3.Controls.Add(this.btnRepararIndices);
            this.metroTile3.Controls.Add(this.btnReduzirBanco);
            this.metroTile3.Location = new global::System.Drawing.Point(240, 500);
            this.metroTile3.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.metroTile3.Name = "metroTile3";
            this.metroTile3.Padding = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.metroTile3.Size = new global::System.Drawing.Size(266, 92);
            this.metroTile3.TabIndex = 14;
            this.metroTile3.TabStop = false;
            this.metroTile3.Text = "Manutenção do banco";
            // 
            // btnLimparMemoria
            // 
            this.btnLimparMemoria.Location = new global::System.Drawing.Point(10, 63);
            this.btnLimparMemoria.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnLimparMemoria.Name = "btnLimparMemoria";
            this.btnLimparMemoria.Size = new global::System.Drawing.Size(238, 27);
            this.btnLimparMemoria.TabIndex = 2;
            this.btnLimparMemoria.Text = "&Limpar Memória SQL Server";
            this.metroToolTip1.SetToolTip(this.btnLimparMemoria, "Limpa memoria utilizada pelo SQL Server");
            this.btnLimparMemoria.Click += new global::System.EventHandler(this.btnLimparMemoria_Click);
            // 
            // btnRepararIndices
            // 
            this.btnRepararIndices.Location = new global::System.Drawing.Point(135, 32);
            this.btnRepararIndices.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnRepararIndices.Name = "btnRepararIndices";
            this.btnRepararIndices.Size = new global::System.Drawing.Size(113, 27);
            this.btnRepararIndices.TabIndex = 1;
            this.btnRepararIndices.Text = "Reparar &Indixes";
            this.btnRepararIndices.Click += new global::System.EventHandler(this.btnRepararIndices_Click);
            // 
            // btnReduzirBanco
            // 
            this.btnReduzirBanco.Location = new global::System.Drawing.Point(10, 32);
            this.btnReduzirBanco.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnReduzirBanco.Name = "btnReduzirBanco";
            this.btnReduzirBanco.Size = new global::System.Drawing.Size(110, 27);
            this.btnReduzirBanco.TabIndex = 0;
            this.btnReduzirBanco.Text = "Reduzir &banco";
            this.btnReduzirBanco.Click += new global::System.EventHandler(this.btnReduzirBanco_Click);
            // 
            // metroTile1
            // 
            this.metroTile1.Controls.Add(this.lblNuvem);
            this.metroTile1.Controls.Add(this.lblDiferencial);
            this.metroTile1.Controls.Add(this.lblBackupConfigurado);
            this.metroTile1.Controls.Add(this.Label7);
            this.metroTile1.Controls.Add(this.Label6);
            this.metroTile1.Controls.Add(this.Label5);
            this.metroTile1.Location = new global::System.Drawing.Point(6, 500);
            this.metroTile1.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.metroTile1.Name = "metroTile1";
            this.metroTile1.Padding = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.metroTile1.Size = new global::System.Drawing.Size(222, 92);
            this.metroTile1.TabIndex = 12;
            this.metroTile1.TabStop = false;
            this.metroTile1.Text = "Status Configuração";
            // 
            // lblNuvem
            // 
            this.lblNuvem.AutoSize = true;
            this.lblNuvem.Location = new global::System.Drawing.Point(149, 69);
            this.lblNuvem.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNuvem.Name = "lblNuvem";
            this.lblNuvem.Size = new global::System.Drawing.Size(16, 15);
            this.lblNuvem.TabIndex = 36;
            this.lblNuvem.Text = "...";
            // 
            // lblDiferencial
            // 
            this.lblDiferencial.AutoSize = true;
            this.lblDiferencial.Location = new global::System.Drawing.Point(149, 50);
            this.lblDiferencial.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDiferencial.Name = "lblDiferencial";
            this.lblDiferencial.Size = new global::System.Drawing.Size(16, 15);
            this.lblDiferencial.TabIndex = 35;
            this.lblDiferencial.Text = "...";
            // 
            // lblBackupConfigurado
            // 
            this.lblBackupConfigurado.AutoSize = true;
            this.lblBackupConfigurado.Location = new global::System.Drawing.Point(149, 30);
            this.lblBackupConfigurado.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBackupConfigurado.Name = "lblBackupConfigurado";
            this.lblBackupConfigurado.Size = new global::System.Drawing.Size(16, 15);
            this.lblBackupConfigurado.TabIndex = 34;
            this.lblBackupConfigurado.Text = "...";
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Location = new global::System.Drawing.Point(4, 69);
            this.Label7.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label7.Name = "Label7";
            this.Label7.Size = new global::System.Drawing.Size(91, 15);
            this.Label7.TabIndex = 33;
            this.Label7.Text = "Backup Nuvem:";
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new global::System.Drawing.Point(4, 50);
            this.Label6.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label6.Name = "Label6";
            this.Label6.Size = new global::System.Drawing.Size(108, 15);
            this.Label6.TabIndex = 32;
            this.Label6.Text = "Backup Diferencial:";
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new global::System.Drawing.Point(4, 30);
            this.Label5.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label5.Name = "Label5";
            this.Label5.Size = new global::System.Drawing.Size(119, 15);
            this.Label5.TabIndex = 31;
            this.Label5.Text = "Backup Configurado:";
            // 
            // tileDisplay
            // 
            this.tileDisplay.Controls.Add(this.lblUltimoUpload);
            this.tileDisplay.Controls.Add(this.Label11);
            this.tileDisplay.Controls.Add(this.lblUltimoMestre);
            this.tileDisplay.Controls.Add(this.Label10);
            this.tileDisplay.Controls.Add(this.lblIndexSpace);
            this.tileDisplay.Controls.Add(this.lblVerifyDisk);
            this.tileDisplay.Controls.Add(this.Label49);
            this.tileDisplay.Controls.Add(this.lblSpaceAvailable);
            this.tileDisplay.Controls.Add(this.lblDataSpaceUsage);
            this.tileDisplay.Controls.Add(this.Label48);
            this.tileDisplay.Controls.Add(this.lblFreeSpace);
            this.tileDisplay.Controls.Add(this.Label40);
            this.tileDisplay.Controls.Add(this.lblDifferentialLenght);
            this.tileDisplay.Controls.Add(this.Label47);
            this.tileDisplay.Controls.Add(this.lblMasterLenght);
            this.tileDisplay.Controls.Add(this.Label39);
            this.tileDisplay.Controls.Add(this.Label38);
            this.tileDisplay.Controls.Add(this.lblLastDiffDb);
            this.tileDisplay.Controls.Add(this.Label42);
            this.tileDisplay.Controls.Add(this.lblLastBackupDB);
            this.tileDisplay.Controls.Add(this.Label41);
            this.tileDisplay.Controls.Add(this.lblNestIndice);
            this.tileDisplay.Controls.Add(this.Label37);
            this.tileDisplay.Controls.Add(this.lblLastIndice);
            this.tileDisplay.Controls.Add(this.Label36);
            this.tileDisplay.Controls.Add(this.lblTimeTotal);
            this.tileDisplay.Controls.Add(this.lblTimeUpload);
            this.tileDisplay.Controls.Add(this.lblTimeCompaction);
            this.tileDisplay.Controls.Add(this.lblTimeBkp);
            this.tileDisplay.Controls.Add(this.lblTime4);
            this.tileDisplay.Controls.Add(this.lblTime3);
            this.tileDisplay.Controls.Add(this.lblTime2);
            this.tileDisplay.Controls.Add(this.lblTime1);
            this.tileDisplay.Controls.Add(this.lblStatusBackup);
            this.tileDisplay.Controls.Add(this.lblMessageBackup);
            this.tileDisplay.Controls.Add(this.Label25);
            this.tileDisplay.Controls.Add(this.lblTimeBackup);
            this.tileDisplay.Controls.Add(this.Label24);
            this.tileDisplay.Controls.Add(this.lblNextBackup);
            this.tileDisplay.Controls.Add(this.Label23);
            this.tileDisplay.Controls.Add(this.lblLastBackup);
            this.tileDisplay.Controls.Add(this.Label21);
            this.tileDisplay.Controls.Add(this.Label9);
            this.tileDisplay.Location = new global::System.Drawing.Point(7, 210);
            this.tileDisplay.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tileDisplay.Name = "tileDisplay";
            this.tileDisplay.Padding = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tileDisplay.Size = new global::System.Drawing.Size(766, 284);
            this.tileDisplay.TabIndex = 11;
            this.tileDisplay.TabStop = false;
            this.tileDisplay.Text = "Display";
            // 
            // lblUltimoUpload
            // 
            this.lblUltimoUpload.AutoSize = true;
            this.lblUltimoUpload.Location = new global::System.Drawing.Point(358, 78);
            this.lblUltimoUpload.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUltimoUpload.Name = "lblUltimoUpload";
            this.lblUltimoUpload.Size = new global::System.Drawing.Size(16, 15);
            this.lblUltimoUpload.TabIndex = 69;
            this.lblUltimoUpload.Text = "...";
            // 
            // Label11
            // 
            this.Label11.AutoSize = true;
            this.Label11.Location = new global::System.Drawing.Point(220, 78);
            this.Label11.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label11.Name = "Label11";
            this.Label11.Size = new global::System.Drawing.Size(87, 15);
            this.Label11.TabIndex = 68;
            this.Label11.Text = "Último Upload:";
            // 
            // lblUltimoMestre
            // 
            this.lblUltimoMestre.AutoSize = true;
            this.lblUltimoMestre.Location = new global::System.Drawing.Point(358, 58);
            this.lblUltimoMestre.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUltimoMestre.Name = "lblUltimoMestre";
            this.lblUltimoMestre.Size = new global::System.Drawing.Size(16, 15);
            this.lblUltimoMestre.TabIndex = 67;
            this.lblUltimoMestre.Text = "...";
            // 
            // Label10
            // 
            this.Label10.AutoSize = true;
            this.Label10.Location = new global::System.Drawing.Point(220, 58);
            this.Label10.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label10.Name = "Label10";
            this.Label10.Size = new global::System.Drawing.Size(85, 15);
            this.Label10.TabIndex = 66;
            this.Label10.Text = "Último Mestre:";
            // 
            // lblIndexSpace
            // 
            this.lblIndexSpace.AutoSize = true;
            this.lblIndexSpace.Location = new global::System.Drawing.Point(667, 117);
            this.lblIndexSpace.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIndexSpace.Name = "lblIndexSpace";
            this.lblIndexSpace.Size = new global::System.Drawing.Size(16, 15);
            this.lblIndexSpace.TabIndex = 65;
            this.lblIndexSpace.Text = "...";
            // 
            // lblVerifyDisk
            // 
            this.lblVerifyDisk.AutoSize = true;
            this.lblVerifyDisk.Location = new global::System.Drawing.Point(626, 137);
            this.lblVerifyDisk.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVerifyDisk.Name = "lblVerifyDisk";
            this.lblVerifyDisk.Size = new global::System.Drawing.Size(16, 15);
            this.lblVerifyDisk.TabIndex = 64;
            this.lblVerifyDisk.Text = "...";
            // 
            // Label49
            // 
            this.Label49.AutoSize = true;
            this.Label49.Location = new global::System.Drawing.Point(498, 117);
            this.Label49.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label49.Name = "Label49";
            this.Label49.Size = new global::System.Drawing.Size(123, 15);
            this.Label49.TabIndex = 62;
            this.Label49.Text = "Tamanho Index (SQL):";
            // 
            // lblSpaceAvailable
            // 
            this.lblSpaceAvailable.AutoSize = true;
            this.lblSpaceAvailable.Location = new global::System.Drawing.Point(667, 97);
            this.lblSpaceAvailable.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSpaceAvailable.Name = "lblSpaceAvailable";
            this.lblSpaceAvailable.Size = new global::System.Drawing.Size(16, 15);
            this.lblSpaceAvailable.TabIndex = 64;
            this.lblSpaceAvailable.Text = "...";
            // 
            // lblDataSpaceUsage
            // 
            this.lblDataSpaceUsage.AutoSize = true;
            this.lblDataSpaceUsage.Location = new global::System.Drawing.Point(667, 78);
            this.lblDataSpaceUsage.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDataSpaceUsage.Name = "lblDataSpaceUsage";
            this.lblDataSpaceUsage.Size = new global::System.Drawing.Size(16, 15);
            this.lblDataSpaceUsage.TabIndex = 63;
            this.lblDataSpaceUsage.Text = "...";
            // 
            // Label48
            // 
            this.Label48.AutoSize = true;
            this.Label48.Location = new global::System.Drawing.Point(498, 97);
            this.Label48.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label48.Name = "Label48";
            this.Label48.Size = new global::System.Drawing.Size(136, 15);
            this.Label48.TabIndex = 61;
            this.Label48.Text = "Espaço disponivel (SQL):";
            // 
            // lblFreeSpace
            // 
            this.lblFreeSpace.AutoSize = true;
            this.lblFreeSpace.Location = new global::System.Drawing.Point(667, 58);
            this.lblFreeSpace.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFreeSpace.Name = "lblFreeSpace";
            this.lblFreeSpace.Size = new global::System.Drawing.Size(16, 15);
            this.lblFreeSpace.TabIndex = 62;
            this.lblFreeSpace.Text = "...";
            // 
            // Label40
            // 
            this.Label40.AutoSize = true;
            this.Label40.Location = new global::System.Drawing.Point(498, 58);
            this.Label40.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label40.Name = "Label40";
            this.Label40.Size = new global::System.Drawing.Size(135, 15);
            this.Label40.TabIndex = 61;
            this.Label40.Text = "Espaço disponível disco:";
            // 
            // lblDifferentialLenght
            // 
            this.lblDifferentialLenght.AutoSize = true;
            this.lblDifferentialLenght.Location = new global::System.Drawing.Point(667, 39);
            this.lblDifferentialLenght.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDifferentialLenght.Name = "lblDifferentialLenght";
            this.lblDifferentialLenght.Size = new global::System.Drawing.Size(16, 15);
            this.lblDifferentialLenght.TabIndex = 60;
            this.lblDifferentialLenght.Text = "...";
            // 
            // Label47
            // 
            this.Label47.AutoSize = true;
            this.Label47.Location = new global::System.Drawing.Point(498, 78);
            this.Label47.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label47.Name = "Label47";
            this.Label47.Size = new global::System.Drawing.Size(139, 15);
            this.Label47.TabIndex = 60;
            this.Label47.Text = "Espaço em uso BD (SQL):";
            // 
            // lblMasterLenght
            // 
            this.lblMasterLenght.AutoSize = true;
            this.lblMasterLenght.Location = new global::System.Drawing.Point(667, 19);
            this.lblMasterLenght.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMasterLenght.Name = "lblMasterLenght";
            this.lblMasterLenght.Size = new global::System.Drawing.Size(16, 15);
            this.lblMasterLenght.TabIndex = 59;
            this.lblMasterLenght.Text = "...";
            // 
            // Label39
            // 
            this.Label39.AutoSize = true;
            this.Label39.Location = new global::System.Drawing.Point(498, 39);
            this.Label39.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label39.Name = "Label39";
            this.Label39.Size = new global::System.Drawing.Size(146, 15);
            this.Label39.TabIndex = 58;
            this.Label39.Text = "Tamanho Diferencial (Zip):";
            // 
            // Label38
            // 
            this.Label38.AutoSize = true;
            this.Label38.Location = new global::System.Drawing.Point(498, 19);
            this.Label38.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label38.Name = "Label38";
            this.Label38.Size = new global::System.Drawing.Size(126, 15);
            this.Label38.TabIndex = 57;
            this.Label38.Text = "Tamanho Mestre (Zip):";
            // 
            // lblLastDiffDb
            // 
            this.lblLastDiffDb.AutoSize = true;
            this.lblLastDiffDb.Location = new global::System.Drawing.Point(358, 117);
            this.lblLastDiffDb.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLastDiffDb.Name = "lblLastDiffDb";
            this.lblLastDiffDb.Size = new global::System.Drawing.Size(16, 15);
            this.lblLastDiffDb.TabIndex = 56;
            this.lblLastDiffDb.Text = "...";
            // 
            // Label42
            // 
            this.Label42.AutoSize = true;
            this.Label42.Location = new global::System.Drawing.Point(220, 117);
            this.Label42.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label42.Name = "Label42";
            this.Label42.Size = new global::System.Drawing.Size(116, 15);
            this.Label42.TabIndex = 55;
            this.Label42.Text = "Últ. Backup Diff SQL:";
            // 
            // lblLastBackupDB
            // 
            this.lblLastBackupDB.AutoSize = true;
            this.lblLastBackupDB.Location = new global::System.Drawing.Point(358, 97);
            this.lblLastBackupDB.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLastBackupDB.Name = "lblLastBackupDB";
            this.lblLastBackupDB.Size = new global::System.Drawing.Size(16, 15);
            this.lblLastBackupDB.TabIndex = 54;
            this.lblLastBackupDB.Text = "...";
            // 
            // Label41
            // 
            this.Label41.AutoSize = true;
            this.Label41.Location = new global::System.Drawing.Point(220, 97);
            this.Label41.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label41.Name = "Label41";
            this.Label41.Size = new global::System.Drawing.Size(112, 15);
            this.Label41.TabIndex = 53;
            this.Label41.Text = "Último Backup SQL:";
            // 
            // lblNestIndice
            // 
            this.lblNestIndice.AutoSize = true;
            this.lblNestIndice.Location = new global::System.Drawing.Point(358, 156);
            this.lblNestIndice.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNestIndice.Name = "lblNestIndice";
            this.lblNestIndice.Size = new global::System.Drawing.Size(16, 15);
            this.lblNestIndice.TabIndex = 45;
            this.lblNestIndice.Text = "...";
            // 
            // Label37
            // 
            this.Label37.AutoSize = true;
            this.Label37.Location = new global::System.Drawing.Point(220, 156);
            this.Label37.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label37.Name = "Label37";
            this.Label37.Size = new global::System.Drawing.Size(102, 15);
            this.Label37.TabIndex = 44;
            this.Label37.Text = "Prox. Reor. Indice:";
            // 
            // lblLastIndice
            // 
            this.lblLastIndice.AutoSize = true;
            this.lblLastIndice.Location = new global::System.Drawing.Point(358, 137);
            this.lblLastIndice.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLastIndice.Name = "lblLastIndice";
            this.lblLastIndice.Size = new global::System.Drawing.Size(16, 15);
            this.lblLastIndice.TabIndex = 43;
            this.lblLastIndice.Text = "...";
            // 
            // Label36
            // 
            this.Label36.AutoSize = true;
            this.Label36.Location = new global::System.Drawing.Point(220, 137);
            this.Label36.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label36.Name = "Label36";
            this.Label36.Size = new global::System.Drawing.Size(93, 15);
            this.Label36.TabIndex = 42;
            this.Label36.Text = "Últ. Reor. Indice:";
            // 
            // lblTimeTotal
            // 
            this.lblTimeTotal.AutoSize = true;
            this.lblTimeTotal.Location = new global::System.Drawing.Point(154, 78);
            this.lblTimeTotal.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTimeTotal.Name = "lblTimeTotal";
            this.lblTimeTotal.Size = new global::System.Drawing.Size(16, 15);
            this.lblTimeTotal.TabIndex = 36;
            this.lblTimeTotal.Text = "...";
            // 
            // lblTimeUpload
            // 
            this.lblTimeUpload.AutoSize = true;
            this.lblTimeUpload.Location = new global::System.Drawing.Point(154, 58);
            this.lblTimeUpload.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTimeUpload.Name = "lblTimeUpload";
            this.lblTimeUpload.Size = new global::System.Drawing.Size(16, 15);
            this.lblTimeUpload.TabIndex = 35;
            this.lblTimeUpload.Text = "...";
            // 
            // lblTimeCompaction
            // 
            this.lblTimeCompaction.AutoSize = true;
            this.lblTimeCompaction.Location = new global::System.Drawing.Point(154, 39);
            this.lblTimeCompaction.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTimeCompaction.Name = "lblTimeCompaction";
            this.lblTimeCompaction.Size = new global::System.Drawing.Size(16, 15);
            this.lblTimeCompaction.TabIndex = 34;
            this.lblTimeCompaction.Text = "...";
            // 
            // lblTimeBkp
            // 
            this.lblTimeBkp.AutoSize = true;
            this.lblTimeBkp.Location = new global::System.Drawing.Point(154, 19);
            this.lblTimeBkp.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTimeBkp.Name = "lblTimeBkp";
            this.lblTimeBkp.Size = new global::System.Drawing.Size(16, 15);
            this.lblTimeBkp.TabIndex = 33;
            this.lblTimeBkp.Text = "...";
            // 
            // lblTime4
            // 
            this.lblTime4.AutoSize = true;
            this.lblTime4.Location = new global::System.Drawing.Point(7, 78);
            this.lblTime4.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTime4.Name = "lblTime4";
            this.lblTime4.Size = new global::System.Drawing.Size(74, 15);
            this.lblTime4.TabIndex = 32;
            this.lblTime4.Text = "Tempo Total:";
            // 
            // lblTime3
            // 
            this.lblTime3.AutoSize = true;
            this.lblTime3.Location = new global::System.Drawing.Point(7, 58);
            this.lblTime3.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTime3.Name = "lblTime3";
            this.lblTime3.Size = new global::System.Drawing.Size(87, 15);
            this.lblTime3.TabIndex = 31;
            this.lblTime3.Text = "Tempo Upload:";
            // 
            // lblTime2
            // 
            this.lblTime2.AutoSize = true;
            this.lblTime2.Location = new global::System.Drawing.Point(7, 39);
            this.lblTime2.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTime2.Name = "lblTime2";
            this.lblTime2.Size = new global::System.Drawing.Size(123, 15);
            this.lblTime2.TabIndex = 30;
            this.lblTime2.Text = "Tempo Compactação:";
            // 
            // lblTime1
            // 
            this.lblTime1.AutoSize = true;
            this.lblTime1.Location = new global::System.Drawing.Point(7, 19);
            this.lblTime1.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTime1.Name = "lblTime1";
            this.lblTime1.Size = new global::System.Drawing.Size(88, 15);
            this.lblTime1.TabIndex = 29;
            this.lblTime1.Text = "Tempo Backup:";
            // 
            // lblStatusBackup
            // 
            this.lblStatusBackup.AutoSize = true;
            this.lblStatusBackup.Location = new global::System.Drawing.Point(62, 179);
            this.lblStatusBackup.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStatusBackup.Name = "lblStatusBackup";
            this.lblStatusBackup.Size = new global::System.Drawing.Size(16, 15);
            this.lblStatusBackup.TabIndex = 27;
            this.lblStatusBackup.Text = "...";
            // 
            // lblMessageBackup
            // 
            this.lblMessageBackup.AutoSize = true;
            this.lblMessageBackup.Location = new global::System.Drawing.Point(7, 194);
            this.lblMessageBackup.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMessageBackup.Name = "lblMessageBackup";
            this.lblMessageBackup.Size = new global::System.Drawing.Size(16, 15);
            this.lblMessageBackup.TabIndex = 26;
            this.lblMessageBackup.Text = "...";
            // 
            // Label25
            // 
            this.Label25.AutoSize = true;
            this.Label25.Location = new global::System.Drawing.Point(3, 179);
            this.Label25.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label25.Name = "Label25";
            this.Label25.Size = new global::System.Drawing.Size(57, 15);
            this.Label25.TabIndex = 25;
            this.Label25.Text = "Relatório:";
            // 
            // lblTimeBackup
            // 
            this.lblTimeBackup.AutoSize = true;
            this.lblTimeBackup.Location = new global::System.Drawing.Point(154, 98);
            this.lblTimeBackup.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTimeBackup.Name = "lblTimeBackup";
            this.lblTimeBackup.Size = new global::System.Drawing.Size(16, 15);
            this.lblTimeBackup.TabIndex = 24;
            this.lblTimeBackup.Text = "...";
            // 
            // Label24
            // 
            this.Label24.AutoSize = true;
            this.Label24.Location = new global::System.Drawing.Point(7, 98);
            this.Label24.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label24.Name = "Label24";
            this.Label24.Size = new global::System.Drawing.Size(98, 15);
            this.Label24.TabIndex = 23;
            this.Label24.Text = "Tempo Estimado:";
            // 
            // lblNextBackup
            // 
            this.lblNextBackup.AutoSize = true;
            this.lblNextBackup.Location = new global::System.Drawing.Point(358, 39);
            this.lblNextBackup.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNextBackup.Name = "lblNextBackup";
            this.lblNextBackup.Size = new global::System.Drawing.Size(16, 15);
            this.lblNextBackup.TabIndex = 22;
            this.lblNextBackup.Text = "...";
            // 
            // Label23
            // 
            this.Label23.AutoSize = true;
            this.Label23.Location = new global::System.Drawing.Point(220, 39);
            this.Label23.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label23.Name = "Label23";
            this.Label23.Size = new global::System.Drawing.Size(97, 15);
            this.Label23.TabIndex = 21;
            this.Label23.Text = "Próximo Backup:";
            // 
            // lblLastBackup
            // 
            this.lblLastBackup.AutoSize = true;
            this.lblLastBackup.Location = new global::System.Drawing.Point(358, 19);
            this.lblLastBackup.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLastBackup.Name = "lblLastBackup";
            this.lblLastBackup.Size = new global::System.Drawing.Size(16, 15);
            this.lblLastBackup.TabIndex = 20;
            this.lblLastBackup.Text = "...";
            // 
            // Label21
            // 
            this.Label21.AutoSize = true;
            this.Label21.Location = new global::System.Drawing.Point(220, 19);
            this.Label21.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label21.Name = "Label21";
            this.Label21.Size = new global::System.Drawing.Size(88, 15);
            this.Label21.TabIndex = 19;
            this.Label21.Text = "Último Backup:";
            // 
            // Label9
            // 
            this.Label9.AutoSize = true;
            this.Label9.Location = new global::System.Drawing.Point(498, 137);
            this.Label9.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label9.Name = "Label9";
            this.Label9.Size = new global::System.Drawing.Size(97, 15);
            this.Label9.TabIndex = 63;
            this.Label9.Text = "Prox. verif. disco:";
            // 
            // tileAction
            // 
            this.tileAction.Controls.Add(this.btnBackupAvulso);
            this.tileAction.Controls.Add(this.btnUploadBackup);
            this.tileAction.Controls.Add(this.btnOpenBackupFolders);
            this.tileAction.Controls.Add(this.btnBackupAgendado);
            this.tileAction.Location = new global::System.Drawing.Point(389, 3);
            this.tileAction.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tileAction.Name = "tileAction";
            this.tileAction.Padding = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tileAction.Size = new global::System.Drawing.Size(385, 87);
            this.tileAction.TabIndex = 10;
            this.tileAction.TabStop = false;
            this.tileAction.Text = "Ações";
            // 
            // btnBackupAvulso
            // 
            this.btnBackupAvulso.Location = new global::System.Drawing.Point(61, 48);
            this.btnBackupAvulso.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnBackupAvulso.Name = "btnBackupAvulso";
            this.btnBackupAvulso.Size = new global::System.Drawing.Size(132, 29);
            this.btnBackupAvulso.TabIndex = 3;
            this.btnBackupAvulso.Text = "Backup A&vulso...";
            this.metroToolTip1.SetToolTip(this.btnBackupAvulso, "Realiza backup avulso, não tem qualquer interferência no agendamento do sistema.");
            this.btnBackupAvulso.Click += new global::System.EventHandler(this.btnBackupAvulso_Click);
            // 
            // btnUploadBackup
            // 
            this.btnUploadBackup.Location = new global::System.Drawing.Point(224, 48);
            this.btnUploadBackup.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnUploadBackup.Name = "btnUploadBackup";
            this.btnUploadBackup.Size = new global::System.Drawing.Size(132, 29);
            this.btnUploadBackup.TabIndex = 2;
            this.btnUploadBackup.Text = "&Upload";
            this.metroToolTip1.SetToolTip(this.btnUploadBackup, "Força upload dos arquivos para o servidor.");
            this.btnUploadBackup.Click += new global::System.EventHandler(this.btnUploadBackup_Click);
            // 
            // btnOpenBackupFolders
            // 
            this.btnOpenBackupFolders.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.btnOpenBackupFolders.Location = new global::System.Drawing.Point(224, 13);
            this.btnOpenBackupFolders.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnOpenBackupFolders.Name = "btnOpenBackupFolders";
            this.btnOpenBackupFolders.Size = new global::System.Drawing.Size(132, 29);
            this.btnOpenBackupFolders.TabIndex = 1;
            this.btnOpenBackupFolders.Text = "&Armazenado...";
            this.metroToolTip1.SetToolTip(this.btnOpenBackupFolders, "Abre a pasta de armazenamento dos backups agendados.");
            this.btnOpenBackupFolders.Click += new global::System.EventHandler(this.btnOpenBackupFolders_Click);
            // 
            // btnBackupAgendado
            // 
            this.btnBackupAgendado.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.btnBackupAgendado.Location = new global::System.Drawing.Point(61, 13);
            this.btnBackupAgendado.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnBackupAgendado.Name = "btnBackupAgendado";
            this.btnBackupAgendado.Size = new global::System.Drawing.Size(132, 29);
            this.btnBackupAgendado.TabIndex = 0;
            this.btnBackupAgendado.Text = "Backup A&gendado";
            this.metroToolTip1.SetToolTip(this.btnBackupAgendado, "Realiza o backup agendado pelo sistema.");
            this.btnBackupAgendado.Click += new global::System.EventHandler(this.btnBackupAgendado_Click);
            // 
            // tileCompany
            // 
            this.tileCompany.Controls.Add(this.lblCompanyCNPJ);
            this.tileCompany.Controls.Add(this.lblCompanyName);
            this.tileCompany.Controls.Add(this.Label2);
            this.tileCompany.Controls.Add(this.Label1);
            this.tileCompany.Location = new global::System.Drawing.Point(7, 3);
            this.tileCompany.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tileCompany.Name = "tileCompany";
            this.tileCompany.Padding = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tileCompany.Size = new global::System.Drawing.Size(374, 87);
            this.tileCompany.TabIndex = 9;
            this.tileCompany.TabStop = false;
            this.tileCompany.Text = "Empresa";
            // 
            // lblCompanyCNPJ
            // 
            this.lblCompanyCNPJ.AutoSize = true;
            this.lblCompanyCNPJ.Location = new global::System.Drawing.Point(62, 43);
            this.lblCompanyCNPJ.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCompanyCNPJ.Name = "lblCompanyCNPJ";
            this.lblCompanyCNPJ.Size = new global::System.Drawing.Size(16, 15);
            this.lblCompanyCNPJ.TabIndex = 7;
            this.lblCompanyCNPJ.Text = "...";
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Location = new global::System.Drawing.Point(62, 20);
            this.lblCompanyName.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new global::System.Drawing.Size(16, 15);
            this.lblCompanyName.TabIndex = 6;
            this.lblCompanyName.Text = "...";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new global::System.Drawing.Point(7, 43);
            this.Label2.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label2.Name = "Label2";
            this.Label2.Size = new global::System.Drawing.Size(37, 15);
            this.Label2.TabIndex = 5;
            this.Label2.Text = "CNPJ:";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new global::System.Drawing.Point(7, 20);
            this.Label1.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label1.Name = "Label1";
            this.Label1.Size = new global::System.Drawing.Size(43, 15);
            this.Label1.TabIndex = 4;
            this.Label1.Text = "Nome:";
            // 
            // tileAbout
            // 
            this.tileAbout.Controls.Add(this.lblVersionSql);
            this.tileAbout.Controls.Add(this.Label50);
            this.tileAbout.Controls.Add(this.lblVersion);
            this.tileAbout.Controls.Add(this.Label20);
            this.tileAbout.Controls.Add(this.Label19);
            this.tileAbout.Location = new global::System.Drawing.Point(519, 500);
            this.tileAbout.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tileAbout.Name = "tileAbout";
            this.tileAbout.Padding = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tileAbout.Size = new global::System.Drawing.Size(254, 92);
            this.tileAbout.TabIndex = 8;
            this.tileAbout.TabStop = false;
            this.tileAbout.Text = "Sobre";
            // 
            // lblVersionSql
            // 
            this.lblVersionSql.AutoSize = true;
            this.lblVersionSql.Location = new global::System.Drawing.Point(88, 68);
            this.lblVersionSql.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVersionSql.Name = "lblVersionSql";
            this.lblVersionSql.Size = new global::System.Drawing.Size(16, 15);
            this.lblVersionSql.TabIndex = 62;
            this.lblVersionSql.Text = "...";
            // 
            // Label50
            // 
            this.Label50.AutoSize = true;
            this.Label50.Location = new global::System.Drawing.Point(5, 68);
            this.Label50.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label50.Name = "Label50";
            this.Label50.Size = new global::System.Drawing.Size(72, 15);
            this.Label50.TabIndex = 61;
            this.Label50.Text = "SQL Version:";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new global::System.Drawing.Point(88, 48);
            this.lblVersion.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new global::System.Drawing.Size(16, 15);
            this.lblVersion.TabIndex = 9;
            this.lblVersion.Text = "...";
            // 
            // Label20
            // 
            this.Label20.AutoSize = true;
            this.Label20.Location = new global::System.Drawing.Point(5, 48);
            this.Label20.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label20.Name = "Label20";
            this.Label20.Size = new global::System.Drawing.Size(44, 15);
            this.Label20.TabIndex = 8;
            this.Label20.Text = "Versão:";
            // 
            // Label19
            // 
            this.Label19.AutoSize = true;
            this.Label19.Location = new global::System.Drawing.Point(5, 29);
            this.Label19.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label19.Name = "Label19";
            this.Label19.Size = new global::System.Drawing.Size(190, 15);
            this.Label19.TabIndex = 7;
            this.Label19.Text = "Copyright:   FenteDex Informática";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new global::System.Drawing.Point(5, 598);
            this.progressBar1.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new global::System.Drawing.Size(769, 27);
            this.progressBar1.TabIndex = 7;
            // 
            // tileBackup
            // 
            this.tileBackup.Controls.Add(this.Label43);
            this.tileBackup.Controls.Add(this.lblCreateDate);
            this.tileBackup.Controls.Add(this.lblPathBackup);
            this.tileBackup.Controls.Add(this.lblDatabase);
            this.tileBackup.Controls.Add(this.lblServerDatabase);
            this.tileBackup.Controls.Add(this.lblPathBackupText);
            this.tileBackup.Controls.Add(this.Label4);
            this.tileBackup.Controls.Add(this.Label3);
            this.tileBackup.Location = new global::System.Drawing.Point(7, 97);
            this.tileBackup.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tileBackup.Name = "tileBackup";
            this.tileBackup.Padding = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tileBackup.Size = new global::System.Drawing.Size(767, 107);
            this.tileBackup.TabIndex = 6;
            this.tileBackup.TabStop = false;
            this.tileBackup.Text = "Banco de Dados / Backup";
            // 
            // Label43
            // 
            this.Label43.AutoSize = true;
            this.Label43.Location = new global::System.Drawing.Point(12, 61);
            this.Label43.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label43.Name = "Label43";
            this.Label43.Size = new global::System.Drawing.Size(77, 15);
            this.Label43.TabIndex = 51;
            this.Label43.Text = "Data Criação:";
            // 
            // lblCreateDate
            // 
            this.lblCreateDate.AutoSize = true;
            this.lblCreateDate.Location = new global::System.Drawing.Point(122, 61);
            this.lblCreateDate.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCreateDate.Name = "lblCreateDate";
            this.lblCreateDate.Size = new global::System.Drawing.Size(16, 15);
            this.lblCreateDate.TabIndex = 50;
            this.lblCreateDate.Text = "...";
            // 
            // lblPathBackup
            // 
            this.lblPathBackup.AutoSize = true;
            this.lblPathBackup.Location = new global::System.Drawing.Point(125, 83);
            this.lblPathBackup.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPathBackup.Name = "lblPathBackup";
            this.lblPathBackup.Size = new global::System.Drawing.Size(16, 15);
            this.lblPathBackup.TabIndex = 26;
            this.lblPathBackup.Text = "...";
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new global::System.Drawing.Point(122, 40);
            this.lblDatabase.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new global::System.Drawing.Size(16, 15);
            this.lblDatabase.TabIndex = 25;
            this.lblDatabase.Text = "...";
            // 
            // lblServerDatabase
            // 
            this.lblServerDatabase.AutoSize = true;
            this.lblServerDatabase.Location = new global::System.Drawing.Point(122, 19);
            this.lblServerDatabase.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblServerDatabase.Name = "lblServerDatabase";
            this.lblServerDatabase.Size = new global::System.Drawing.Size(16, 15);
            this.lblServerDatabase.TabIndex = 24;
            this.lblServerDatabase.Text = "...";
            // 
            // lblPathBackupText
            // 
            this.lblPathBackupText.AutoSize = true;
            this.lblPathBackupText.Location = new global::System.Drawing.Point(12, 80);
            this.lblPathBackupText.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPathBackupText.Name = "lblPathBackupText";
            this.lblPathBackupText.Size = new global::System.Drawing.Size(97, 15);
            this.lblPathBackupText.TabIndex = 23;
            this.lblPathBackupText.Text = "Local do Backup:";
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new global::System.Drawing.Point(12, 40);
            this.Label4.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label4.Name = "Label4";
            this.Label4.Size = new global::System.Drawing.Size(95, 15);
            this.Label4.TabIndex = 22;
            this.Label4.Text = "Banco de Dados:";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new global::System.Drawing.Point(12, 19);
            this.Label3.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label3.Name = "Label3";
            this.Label3.Size = new global::System.Drawing.Size(53, 15);
            this.Label3.TabIndex = 21;
            this.Label3.Text = "Servidor:";
            // 
            // timerRefresh
            // 
            this.timerRefresh.Enabled = true;
            this.timerRefresh.Interval = 60000;
            this.timerRefresh.Tick += new global::System.EventHandler(this.timerRefresh_Tick);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "cancel.png");
            this.imageList1.Images.SetKeyName(1, "check-1-icon.png");
            this.imageList1.Images.SetKeyName(2, "Backup-restore_37151.ico");
            this.imageList1.Images.SetKeyName(3, "Backup-restore_37151.png");
            this.imageList1.Images.SetKeyName(4, "dashboard-alt-icon_34459.ico");
            this.imageList1.Images.SetKeyName(5, "dashboard-alt-icon_34459.png");
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "zip";
            this.saveFileDialog1.Filter = "Compactado|*.zip";
            this.saveFileDialog1.RestoreDirectory = true;

            this.AutoScaleDimensions = new global::System.Drawing.SizeF(7f, 15f);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(793, 643);
            this.Controls.Add(this.metroPanel);
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.Name = "FrmSysTray";
            this.Text = "TS - Backup Manager";
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.Load += new global::System.EventHandler(this.Main_Load);
            this.Resize += new global::System.EventHandler(this.Main_Resize);
            this.menuNotify.ResumeLayout(false);
            this.metroPanel.ResumeLayout(false);
            this.metroTile3.ResumeLayout(false);
            this.metroTile1.ResumeLayout(false);
            this.metroTile1.PerformLayout();
            this.tileDisplay.ResumeLayout(false);
            this.tileDisplay.PerformLayout();
            this.tileAction.ResumeLayout(false);
            this.tileCompany.ResumeLayout(false);
            this.tileCompany.PerformLayout();
            this.tileAbout.ResumeLayout(false);
            this.tileAbout.PerformLayout();
            this.tileBackup.ResumeLayout(false);
            this.tileBackup.PerformLayout();
            this.ResumeLayout(false);
        }

        private global::System.Windows.Forms.Timer timerBackup;
        private global::System.ServiceProcess.ServiceController serviceController1;
        private global::System.Windows.Forms.NotifyIcon notifyIcon;
        private global::System.Windows.Forms.ContextMenuStrip menuNotify;
        private global::System.Windows.Forms.ToolStripMenuItem Open;
        private global::System.Windows.Forms.ToolStripMenuItem Close;
        private global::System.Windows.Forms.Panel metroPanel;
        private global::System.Windows.Forms.GroupBox tileDisplay;
        private global::System.Windows.Forms.Label lblStatusBackup;
        private global::System.Windows.Forms.Label lblMessageBackup;
        private global::System.Windows.Forms.Label Label25;
        private global::System.Windows.Forms.Label lblTimeBackup;
        private global::System.Windows.Forms.Label Label24;
        private global::System.Windows.Forms.Label lblNextBackup;
        private global::System.Windows.Forms.Label Label23;
        private global::System.Windows.Forms.Label lblLastBackup;
        private global::System.Windows.Forms.Label Label21;
        private global::System.Windows.Forms.GroupBox tileAction;
        private global::System.Windows.Forms.Button btnOpenBackupFolders;
        private global::System.Windows.Forms.Button btnBackupAgendado;
        private global::System.Windows.Forms.GroupBox tileCompany;
        private global::System.Windows.Forms.Label lblCompanyCNPJ;
        private global::System.Windows.Forms.Label lblCompanyName;
        private global::System.Windows.Forms.Label Label2;
        private global::System.Windows.Forms.Label Label1;
        private global::System.Windows.Forms.ProgressBar progressBar1;
        private global::System.Windows.Forms.GroupBox tileBackup;
        private global::System.Windows.Forms.Label lblPathBackup;
        private global::System.Windows.Forms.Label lblDatabase;
        private global::System.Windows.Forms.Label lblServerDatabase;
        private global::System.Windows.Forms.Label lblPathBackupText;
        private global::System.Windows.Forms.Label Label4;
        private global::System.Windows.Forms.Label Label3;
        private global::System.Windows.Forms.Timer timerRefresh;
        private global::System.Windows.Forms.GroupBox tileAbout;
        private global::System.Windows.Forms.Label lblVersion;
        private global::System.Windows.Forms.Label Label20;
        private global::System.Windows.Forms.Label Label19;
        private global::System.Windows.Forms.GroupBox metroTile1;
        private global::System.Windows.Forms.Label Label7;
        private global::System.Windows.Forms.Label Label6;
        private global::System.Windows.Forms.Label Label5;
        private global::System.Windows.Forms.ImageList imageList1;
        private global::System.Windows.Forms.Label lblNuvem;
        private global::System.Windows.Forms.Label lblDiferencial;
        private global::System.Windows.Forms.Label lblBackupConfigurado;
        private global::System.Windows.Forms.Button btnUploadBackup;
        private global::System.Windows.Forms.Label lblTime4;
        private global::System.Windows.Forms.Label lblTime3;
        private global::System.Windows.Forms.Label lblTime2;
        private global::System.Windows.Forms.Label lblTime1;
        private global::System.Windows.Forms.Label lblTimeTotal;
        private global::System.Windows.Forms.Label lblTimeUpload;
        private global::System.Windows.Forms.Label lblTimeCompaction;
        private global::System.Windows.Forms.Label lblTimeBkp;
        private global::System.Windows.Forms.Label lblNestIndice;
        private global::System.Windows.Forms.Label Label37;
        private global::System.Windows.Forms.Label lblLastIndice;
        private global::System.Windows.Forms.Label Label36;
        private global::System.Windows.Forms.Label Label43;
        private global::System.Windows.Forms.Label lblCreateDate;
        private global::System.Windows.Forms.Label lblLastDiffDb;
        private global::System.Windows.Forms.Label Label42;
        private global::System.Windows.Forms.Label lblLastBackupDB;
        private global::System.Windows.Forms.Label Label41;
        private global::System.Windows.Forms.Label lblFreeSpace;
        private global::System.Windows.Forms.Label Label40;
        private global::System.Windows.Forms.Label lblDifferentialLenght;
        private global::System.Windows.Forms.Label lblMasterLenght;
        private global::System.Windows.Forms.Label Label39;
        private global::System.Windows.Forms.Label Label38;
        private global::System.Windows.Forms.Label lblVersionSql;
        private global::System.Windows.Forms.Label Label50;
        private global::System.Windows.Forms.Label lblVerifyDisk;
        private global::System.Windows.Forms.Label Label9;
        private global::System.Windows.Forms.GroupBox metroTile3;
        private global::System.Windows.Forms.Button btnRepararIndices;
        private global::System.Windows.Forms.Button btnReduzirBanco;
        private global::System.Windows.Forms.Label lblIndexSpace;
        private global::System.Windows.Forms.Label lblSpaceAvailable;
        private global::System.Windows.Forms.Label lblDataSpaceUsage;
        private global::System.Windows.Forms.Label Label49;
        private global::System.Windows.Forms.Label Label48;
        private global::System.Windows.Forms.Label Label47;
        private global::System.Windows.Forms.Button btnBackupAvulso;
        private global::System.Windows.Forms.ToolTip metroToolTip1;
        private global::System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private global::System.Windows.Forms.Label lblUltimoUpload;
        private global::System.Windows.Forms.Label Label11;
        private global::System.Windows.Forms.Label lblUltimoMestre;
        private global::System.Windows.Forms.Label Label10;
        private global::System.Windows.Forms.Button btnLimparMemoria;
    }
}
