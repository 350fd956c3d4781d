/*
 * Runs the backup manager window that lives in the notification area. It fills its labels from
 * BaseController.SettingFileStatic and from a lazily created BackupBase, and it starts scheduled,
 * ad-hoc and cloud-upload runs as well as database maintenance. Backup and upload runs go to
 * Task.Run, with IsProcessing set to true before the task and reset to false in a finally block.
 * timerBackup is started on the UI thread beside each run and polls backupBase.PositionBackup and
 * its progress values on every tick until IsProcessing reads false; it then restores buttons,
 * tiles and labels and stops itself. While IsProcessing is true, the form cannot be closed and the
 * tray menu cannot exit; timerRefresh reloads the labels every minute.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Services.Backup.Communication;
using static FenteDex.Framework.InfraStandard.Commons.Extensions.enumerators;
using static FenteDex.Framework.InfraStandard.Commons.Extensions.exceptions;

namespace FenteDex.Services.View.Backup
{
    public partial class FrmSysTray
    {
        #region Atributos

        /// <summary>
        /// Created on first use through the backupBase property. The same instance is driven by the
        /// worker task and read by timer1_Tick for step and progress values, so both sides see one
        /// shared state.
        /// </summary>
        private BackupBase          _backupBase;
        private TreatmentsDatabase  _treatmentsDatabase;
        private TreatmentsFiles     _treatmentsFiles;
        private TreatmentsZip       _treatmentsZip;
        /// <summary>
        /// Written by the worker task's finally block and read by timer1_Tick and the closing
        /// handlers on the UI thread. The volatile modifier makes each read see the latest write
        /// rather than a cached value.
        /// </summary>
        private volatile bool       _isProcessing;

        #endregion

        #region Construtor

        /// <summary>
        /// InitializeComponent must come first, because InitializeForm writes to labels and buttons
        /// and to serviceController1, and those objects only exist after the designer code has
        /// created them.
        /// </summary>
        public FrmSysTray()
        {
            InitializeComponent();
            InitializeForm();
        }

        #endregion
        
        #region Propriedades
        
        /// <summary>
        /// Lazy getter: the first read creates the BackupBase and later reads return the same
        /// object. Assigning null through the setter makes the next read build a fresh instance.
        /// </summary>
        private BackupBase backupBase
        {
            get { return _backupBase ?? (_backupBase = new BackupBase()); }
            set { _backupBase = value; }
        }
        
        private bool IsProcessing
        {
            get { return _isProcessing; }
            set { _isProcessing = value; }
        }

        private TreatmentsDatabase treatmentsDatabase
        {
            get { return _treatmentsDatabase ?? (_treatmentsDatabase = new TreatmentsDatabase()); }
            set { _treatmentsDatabase = value; }
        }

        private TreatmentsFiles treatmentsFiles
        {
            get { return _treatmentsFiles ?? (_treatmentsFiles = new TreatmentsFiles()); }
            set { _treatmentsFiles = value; }
        }

        private TreatmentsZip treatmentsZip
        {
            get { return _treatmentsZip ?? (_treatmentsZip = new TreatmentsZip()); }
            set { _treatmentsZip = value; }
        }

        #endregion
        
        #region Eventos

        /// <summary>
        /// Starts the scheduled backup only when treatmentsDatabase reports that SQL Server is
        /// installed; otherwise it shows a warning and starts nothing. The timer is started before
        /// IsProcessing is set, which is still ordered correctly: WinForms timer ticks are handled
        /// on this same UI thread, so no tick can run before this handler returns.
        /// </summary>
        private void btnBackupAgendado_Click(object sender, EventArgs e)
        {
            if (treatmentsDatabase.IsHasSQLServerInstalled())
            {
                ActiveButton(false);
                timerBackup.Start();

                // ShowStatusMessage repaints the label at once. This keeps the "Iniciando" text
                // visible during the 500 ms sleep before the "Realizando" text replaces it.
                ShowStatusMessage(tipoMensagemEnum.IniciandoBackup);
                Thread.Sleep(500);
                ShowStatusMessage(tipoMensagemEnum.RealizandoBackup);


                // Set before the task starts, so the first tick already sees a run in progress.
                // The finally block resets the flag even if ScheduledBackupStart throws. Without
                // it the timer would keep polling, the buttons would stay disabled and the form
                // could not be closed.
                IsProcessing = true;
                Task.Run(() =>
                {
                    try
                    {
                        backupBase.ScheduledBackupStart();
                    }
                    finally
                    {
                        IsProcessing = false;
                    }
                });
            }
            else
            {
                MessageBox.Show("Sistema de Backup não localizou o SQL Server instalado nesta máquina.\nNão é possível realizar o backup!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The save dialog filter is rebuilt on every click from the configured zip type, through
        /// treatmentsZip.GetFileExtesion. If the dialog is cancelled, nothing is disabled and no
        /// timer starts.
        /// </summary>
        private void btnBackupAvulso_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = "Compactado|." + treatmentsZip.GetFileExtesion(BaseController.SettingFileStatic.Config_Bkp_TypeZip);

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ActiveButton(false);
                timerBackup.Start();

                ShowStatusMessage(tipoMensagemEnum.IniciandoBackup);
                Thread.Sleep(500);
                ShowStatusMessage(tipoMensagemEnum.RealizandoBackup);

                IsProcessing = true;
                Task.Run(() =>
                {
                    try
                    {
                        // The backup is written to the path the user picked. Any exception from
                        // this call or from starting Explorer is caught below and shown with
                        // exception.FullMessage(false), so the ad-hoc run reports failure itself
                        // instead of through the status labels.
                        backupBase.BackupByCmd(saveFileDialog1.FileName);

                        // Reached only if BackupByCmd returned without throwing. The /select
                        // argument makes Explorer open the containing folder with the new file
                        // highlighted; the quotes keep a path that contains spaces as one
                        // argument.
                        System.Diagnostics.Process.Start("explorer.exe", "/select, \""+ saveFileDialog1.FileName + "\"");
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.FullMessage(false), "Backup Avulso não concluído.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        // Same reset as the scheduled run. It is what lets timer1_Tick detect the
                        // end of the run and re-enable the form.
                        IsProcessing = false;
                    }
                });
            }
        }

        /// <summary>
        /// FreeSqlMemory runs synchronously on the UI thread, so the button stays disabled for the
        /// whole call. Unlike the backup runs, this handler touches neither IsProcessing nor
        /// timerBackup.
        /// </summary>
        private void btnLimparMemoria_Click(object sender, EventArgs e)
        {
            btnLimparMemoria.Enabled = false;
            treatmentsDatabase.FreeSqlMemory();
            btnLimparMemoria.Enabled = true;
        }

        private void btnOpenBackupFolders_Click(object sender, EventArgs e)
        {
            // Config_Bkp_PathBackup holds several folders separated by semicolons.
            if (!string.IsNullOrEmpty(BaseController.SettingFileStatic.Config_Bkp_PathBackup))
            {
                // Empty entries and folders that do not exist are skipped. For example,
                // "D:\Bkp;;E:\Off" with no E:\Off opens only D:\Bkp. A non-empty setting in which
                // no folder exists opens nothing and shows no message.
                foreach (var folder in BaseController.SettingFileStatic.Config_Bkp_PathBackup.Split(';').Where(item => !string.IsNullOrEmpty(item) && Directory.Exists(item)).ToList())
                {
                    // UseShellExecute set to true lets the shell open a folder path in Explorer.
                    // Each remaining folder gets its own window.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(folder) { UseShellExecute = true });
                }

            }
            else
            {
                MessageBox.Show("Não existe local de backup configurado!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnReduzirBanco_Click(object sender, EventArgs e)
        {
            // Button2 is the default, so pressing Enter answers No to this long-running shrink.
            if (MessageBox.Show("Tem certeza que deseja executar REDUÇÃO DE BANCO (SHRINK) em todos os bancos configurados?" + "\n\n" + "ATENÇÃO, ESTE PROCEDIMENTO PODE DEMORAR MUITO!!", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The shrink runs synchronously on the UI thread between the two ActiveButton
                // calls. No timer or IsProcessing is involved, so the status label and progress
                // bar do not move while it runs.
                ActiveButton(false);
                treatmentsDatabase.ShrinkDB();
                ActiveButton(true);
                MessageBox.Show("Procedimento concluído.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Reloads the labels so the SQL space figures shown in the display tile reflect
                // the result of the shrink.
                LoadInformationBackupConfigurations();
            }
        }

        private void btnRepararIndices_Click(object sender, EventArgs e)
        {
            // Same confirmation pattern as the shrink, with No as the default answer.
            if (MessageBox.Show("Tem certeza que deseja executar REPARAÇÃO DE ÍNDICES em todos os bancos configurados?" + "\n\n" + "ATENÇÃO, ESTE PROCEDIMENTO PODE DEMORAR MUITO!!", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                ActiveButton(false);
                // Runs synchronously on the UI thread, like ShrinkDB above. The labels are
                // reloaded afterwards so the index dates and sizes are refreshed.
                treatmentsDatabase.RearrangingIndex();
                ActiveButton(true);
                MessageBox.Show("Procedimento concluído.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
                LoadInformationBackupConfigurations();
            }
        }

        private void btnUploadBackup_Click(object sender, EventArgs e)
        {
            // Uploads are offered only when cloud backup is active in the settings. Otherwise only
            // an information message is shown.
            if (BaseController.SettingFileStatic.Config_Bkp_ActiveCloud)
            {
                ActiveButton(false);
                timerBackup.Start();

                // The upload message is painted first and then replaced by the generic start
                // message after the 500 ms pause. From then on timer1_Tick overwrites the label
                // with the step text.
                ShowStatusMessage(tipoMensagemEnum.UploadEmAndamento);
                Thread.Sleep(500);
                ShowStatusMessage(tipoMensagemEnum.IniciandoBackup);

                IsProcessing = true;
                Task.Run(() =>
                {
                    try
                    {
                        // Runs on the worker task. The finally block below resets IsProcessing so
                        // the timer can finish the run on the UI thread.
                        backupBase.SendFilesToCloud(false);
                    }
                    finally
                    {
                        IsProcessing = false;
                    }
                });
            }
            else
            {
                MessageBox.Show("O TSBM não está configurado para enviar backup para as nuvens!\nConsulte o gerente de suporte da FenteDex para ativação deste tipo de serviço.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While a run is in progress the close is cancelled with a message. Otherwise the user
            // must confirm; answering No also cancels the close.
            if(!IsProcessing)
            {
                if (MessageBox.Show("Tem certeza que deseja sair do Backup Manager?", backupBase.NameApp_BM, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // On a confirmed exit, the Windows service is started again if it is stopped
                    // or paused, before the window goes away. Application.Exit raises FormClosing
                    // too, so the tray Fechar item also passes through this confirmation.
                    InitializeForm_ServiceController();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                MessageBox.Show("Não é possível fechar o Backup Manager enquanto houver processos de backup ou upload em andamento!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // The responsibility warning appears when the form first loads, and only if cloud
            // backup is not active.
            if (!BaseController.SettingFileStatic.Config_Bkp_ActiveCloud)
            {
                MessageBox.Show("" + "O BACKUP É DE RESPONSABILIDADE EXCLUSIVA DO CLIENTE." + "\n\n" + "A FenteDex NÃO TEM QUALQUER RESPONSABILIDADE SOBRE O BACKUP." + "\n\n" + "É MUITO IMPORTANTE REALIZAR DIARIAMENTE UMA COPIA DO BACKUP PARA UMA UNIDADE EXTERNA.", "AVISO IMPORTANTE!!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Main_Resize(object sender, EventArgs e)
        {
            // Minimizing hides the window from the taskbar and leaves only the tray icon, with a
            // balloon shown for 500 ms. Maximize has no branch here; the designer also turns
            // MaximizeBox off.
            if (FormWindowState.Minimized == WindowState)
            {
                notifyIcon.Visible = true;
                notifyIcon.ShowBalloonTip(500);
                Hide();
            }
            else if (WindowState == FormWindowState.Normal)
            {
                // Returning to Normal hides the tray icon and reloads every label, so a restored
                // window never shows stale values.
                notifyIcon.Visible = false;
                LoadInformationBackupConfigurations();
            }
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Show is needed because minimizing called Hide. Setting WindowState to Normal then
            // raises Resize, which hides the tray icon and reloads the labels a second time.
            Show();
            LoadInformationBackupConfigurations();
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Same restore path as the tray double-click, reached from the Abrir menu item.
            Show();
            LoadInformationBackupConfigurations();
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Exit is refused while a run is in progress. Otherwise Application.Exit still goes
            // through Main_FormClosing and its confirmation.
            if (IsProcessing)
            {
                MessageBox.Show("Não é possível fechar o Backup Manager enquanto é realizado um backup ou upload de arquivo.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                Application.Exit();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // When IsProcessing reads false the run has ended. The tick then clears the marquee,
            // briefly paints the finished message before the waiting message, resets the bar to 0,
            // stops this timer and reloads the labels.
            if (!IsProcessing)
            {
                //Finalizou
                SetIndeterminateProgressBar(false);

                Focus();

                ShowStatusMessage(tipoMensagemEnum.BackupFinalizado);

                ActiveButton(true);

                ShowStatusMessage(tipoMensagemEnum.Aguardando);

                progressBar1.Value = 0;
                timerBackup.Stop();

                LoadInformationBackupConfigurations();

                // Tiles are re-enabled last, after the reload, so the user cannot act on a
                // half-updated display.
                ActiveTile(true);
            }
            else
            {
                //Mostra informações do processo
                ActiveTile(false);

                // Steps that report a percentage (Backup, CompresssBackup and UploadFile) use a
                // block bar with a value; every other known step switches the bar to marquee. The
                // default case leaves the bar style as it was.
                switch (backupBase.PositionBackup)
                {
                    case BackupBase.backupStepEnum.Inicializing:
                        lblStatusBackup.Text = "Inicializando";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.Backup:
                        // ProgressBar.Value must lie within Minimum and Maximum, which are 0 to
                        // 100 because the designer does not change them; outside that range the
                        // setter throws. PercentBackup and PercentZip are expected in that range.
                        progressBar1.Value = backupBase.PercentBackup;
                        lblStatusBackup.Text = "Realizando backup " + progressBar1.Value + "%";
                        SetIndeterminateProgressBar(false);
                        break;

                    case BackupBase.backupStepEnum.VerifyBackup:
                        lblStatusBackup.Text = "Verificando backup";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.CompresssBackup:
                        progressBar1.Value = backupBase.PercentZip;
                        lblStatusBackup.Text = "Compactando backup " + progressBar1.Value + "%";
                        SetIndeterminateProgressBar(false);
                        break;

                    case BackupBase.backupStepEnum.CopyToBackupFolder:
                        lblStatusBackup.Text = "Copiando backup para a pasta de destino";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.ClearTempFolder:
                        lblStatusBackup.Text = "Limpando arquivos temporários";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.SendEmail:
                        lblStatusBackup.Text = "Enviado e-mail";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.DBShrink:
                        lblStatusBackup.Text = "Executando Shrink";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.BreakingFile:
                        lblStatusBackup.Text = "Gerando partes 'chuncks' do arquivo de backup";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.AssemblyList:
                        lblStatusBackup.Text = "Montando lista com as partes (chuncks) do arquivo de backup";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.SendFile:
                        lblStatusBackup.Text = "Transferindo arquivos para nuvem";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.UploadFile:
                        // The upload percentage is derived from chunks: with PositionChunck 3 of
                        // PercentTotalUpload 8, 0.375 × 100 = 37.5, and Math.Round's default
                        // to-even rounding gives 38. With 1 of 8, 12.5 rounds to 12.
                        // PercentTotalUpload must be positive for the result to be a valid bar
                        // value.
                        var position = (int) Math.Round(((double) backupBase.PositionChunck/(double) backupBase.PercentTotalUpload)*100);
                        progressBar1.Value = position;
                        lblStatusBackup.Text = $"Realizando upload {backupBase.PositionChunck} ({position} %) de {backupBase.PercentTotalUpload} arquivos";
                        SetIndeterminateProgressBar(false);
                        break;

                    case BackupBase.backupStepEnum.FinalizeFolder:
                        lblStatusBackup.Text = "Realizando limpeza da pasta";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.UploadCompleted:
                        lblStatusBackup.Text = "Finalizado o upload";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.CloudConnecting:
                        lblStatusBackup.Text = "Subindo arquivos para as nuvens";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.CloudConnectingInfoTsp:
                        lblStatusBackup.Text = "Enviando informações para FenteDex";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.CloudConnectingInfoTspError:
                        lblStatusBackup.Text = "Falha ao enviar o backups para as nuvens. Aguardando nova tentativa";
                        SetIndeterminateProgressBar(true);
                        break;

                    case BackupBase.backupStepEnum.CheckDBIntegrity:
                        lblStatusBackup.Text = "Verificando a integridade lógica e física de todos os objetos do banco de dados";
                        SetIndeterminateProgressBar(true);
                        break;

                    default:
                        lblStatusBackup.Text = "Aguardando";
                        break;
                }

                // The check runs on the raw text, before the wrapping below, so the default case
                // shows no balloon. For example, "Verificando backup" becomes the balloon text and
                // the label shows "(Verificando backup...)". The balloon is shown again on every
                // tick, with a 3000 ms timeout.
                if(lblStatusBackup.Text != "Aguardando")
                {
                    notifyIcon.BalloonTipText = lblStatusBackup.Text;

                    lblStatusBackup.Text = "(" + lblStatusBackup.Text + "...)";

                    notifyIcon.ShowBalloonTip(3000);

                }
               
            }
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            // Fires every 60000 ms, the interval set in the designer. It runs whether or not a
            // backup is in progress.
            LoadInformationBackupConfigurations();
        }
        
        #endregion
        
        #region Métodos

        //Ativa/Desativa botões durante processo
        private void ActiveButton(bool isEnabled)
        {
            // btnLimparMemoria is not part of this set.
            btnBackupAgendado.Enabled = btnBackupAvulso.Enabled = btnOpenBackupFolders.Enabled = btnUploadBackup.Enabled = btnReduzirBanco.Enabled = btnRepararIndices.Enabled = isEnabled;
        }

        //Ativa/Desativa tiles durante processo
        private void ActiveTile(bool isEnabled)
        {
            // metroPanel contains every other group, so setting it disables or enables the whole
            // window. Setting the individual tiles on top keeps their own Enabled flags matching.
            tileAction.Enabled = tileAbout.Enabled = tileDisplay.Enabled = tileBackup.Enabled = tileCompany.Enabled = metroPanel.Enabled = isEnabled;
        }

        //Preenche os tiles com infromações de backup
        private void LoadInformationBackupConfigurations()
        {
            //Informações gerais
            if (BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem)
            {
                // FirstOrDefault takes the first drive whose name contains Config_Bkp_LetterUnit,
                // or null when none matches. This method also runs from the constructor.
                var driveBkp = DriveInfo.GetDrives().FirstOrDefault(a => a.Name.Contains(BaseController.SettingFileStatic.Config_Bkp_LetterUnit));

                // Each section reads straight from the settings or from backupBase; the order only
                // decides which labels update first. The drive found above is passed to the
                // display section for the free-space figure.
                LoadInformationBackupConfigurations_About();
                LoadInformationBackupConfigurations_Company();
                LoadInformationBackupConfigurations_DB();
                LoadInformationBackupConfigurations_Display(driveBkp);
                LoadInformationBackupConfigurations_Graphic(driveBkp);
                LoadInformationBackupConfigurations_Status();
            }
            else
            {
                // When the system is not configured, only the report label and the
                // scheduled-backup button change. The other labels keep "..." or whatever they
                // showed before.
                lblMessageBackup.Text = "SISTEMA NÃO CONFIGURADO!!!" + "\n" + "SERÁ NECESSÁRIO CONFIGURAR A FERRAMENTA." + "\n" + "REQUER SUPORTE TÉCNICO DA FenteDex.";
                btnBackupAgendado.Enabled = false;
            }
        }

        //Informações tile About
        private void LoadInformationBackupConfigurations_About()
        {
            // Shows the version of the assembly this form is compiled into, not the version of SQL
            // Server. The SQL Server version comes from backupBase.SqlVersion on the next line.
            lblVersion.Text = $"{Assembly.GetExecutingAssembly().GetName().Version}";
            lblVersionSql.Text = backupBase.SqlVersion;
        }

        //Informações tile Company
        private void LoadInformationBackupConfigurations_Company()
        {
            lblCompanyName.Text = BaseController.SettingFileStatic.Config_Bkp_CompanyName;
            // Every comma in the stored value becomes a dot, so "12,345" is shown as "12.345".
            lblCompanyCNPJ.Text = BaseController.SettingFileStatic.Config_Bkp_CompanyCnpj.Replace(",", ".");
        }

        //Informações tile Banco de Dados
        private void LoadInformationBackupConfigurations_DB()
        {
            // Counts only non-empty entries, so "A;B;" gives 2. The count sets how far the backup
            // path labels are moved down below.
            var dbQuantity = BaseController.SettingFileStatic.Config_Bkp_FileDatabase.Split(new[]{';'}, StringSplitOptions.RemoveEmptyEntries).Length;

            lblServerDatabase.Text = BaseController.SettingFileStatic.Cred_ServerName;
            lblDatabase.Text = string.Empty;
            // Builds one line per database. The first entry gets no leading newline because the
            // label has just been cleared.
            foreach (var db in BaseController.SettingFileStatic.Config_Bkp_FileDatabase.Split(';').Where(item => !string.IsNullOrEmpty(item)).ToList())
            {
                lblDatabase.Text += (((string.IsNullOrEmpty(lblDatabase.Text)) ? string.Empty : Environment.NewLine) + db);
            }

            lblPathBackup.Text = string.Empty;
            // Same line-joining for the backup folders. Empty entries are dropped, but unlike the
            // open-folders button, folders are listed even if they do not exist.
            foreach (var path in BaseController.SettingFileStatic.Config_Bkp_PathBackup.Split(';').Where(item => !string.IsNullOrEmpty(item)).ToList())
            {
                lblPathBackup.Text += (((string.IsNullOrEmpty(lblPathBackup.Text)) ? string.Empty : Environment.NewLine) + path);
            }

            // With more than one database, lblDatabase grows by a line for each entry. The path
            // caption and value are moved down to y = 75 + 10 × count, so 2 databases give y = 95
            // and 3 give y = 105. They also shift left to x = 5 and x = 106.
            if (dbQuantity > 1)
            {
                //Reposiciona os campos de path do backup
                lblPathBackupText.Location = new System.Drawing.Point(5, 75 + (10 * dbQuantity));
                lblPathBackup.Location = new System.Drawing.Point(106, 75 + (10 * dbQuantity));                
            }

            lblCreateDate.Text = Convert.ToString(backupBase.CreateDate);

        }

        //Informações tile Display
        private void LoadInformationBackupConfigurations_Display(DriveInfo drive)
        {
            // Durations, schedule dates and sizes come from the settings; the SQL backup dates and
            // the space figures come from backupBase.
            lblTimeBkp.Text             = BaseController.SettingFileStatic.Config_Bkp_TimeBackup;
            lblTimeCompaction.Text      = BaseController.SettingFileStatic.Config_Bkp_TimeCompaction;
            lblTimeUpload.Text          = BaseController.SettingFileStatic.Config_Bkp_TimeUpload;
            lblTimeTotal.Text           = BaseController.SettingFileStatic.Config_Bkp_TimeTotal;
            lblTimeBackup.Text          = Convert.ToString(BaseController.SettingFileStatic.Config_Bkp_TimeBackup);
            lblLastBackup.Text          = Convert.ToString(BaseController.SettingFileStatic.Config_Bkp_LastBackupSchedule);
            lblNextBackup.Text          = Convert.ToString(BaseController.SettingFileStatic.Config_Bkp_NextBackupSchedule);
            lblUltimoMestre.Text        = Convert.ToString(BaseController.SettingFileStatic.Config_Bkp_LastBackupMaster);
            lblUltimoUpload.Text        = Convert.ToString(BaseController.SettingFileStatic.Config_Bkp_DateLastUpload);
            lblLastBackupDB.Text        = Convert.ToString(backupBase.LastBackupFull);
            lblLastDiffDb.Text          = Convert.ToString(backupBase.LastBackupDiff);
            lblLastIndice.Text          = Convert.ToString(BaseController.SettingFileStatic.Config_Bkp_LastRearrangingIndex);
            lblNestIndice.Text          = Convert.ToString(BaseController.SettingFileStatic.Config_Bkp_NextRearrangingIndex);
            // The stored sizes are shown as they are, with " MB" appended; no unit conversion
            // happens here.
            lblMasterLenght.Text        = BaseController.SettingFileStatic.Config_Bkp_SizeLastMaster + " MB";
            lblDifferentialLenght.Text  = BaseController.SettingFileStatic.Config_Bkp_SizeLastDiff + " MB";
            // A missing drive, or a null result from GetFileSizeSuffix, both produce an empty
            // label rather than "..." or an error.
            lblFreeSpace.Text           = drive != null ? treatmentsFiles.GetFileSizeSuffix(drive.TotalFreeSpace, 1) ?? "" : "";
            lblDataSpaceUsage.Text      = backupBase.DataSpaceUsage;
            lblSpaceAvailable.Text      = backupBase.SpaceAvailable;
            lblIndexSpace.Text          = backupBase.IndexSpace;
            lblVerifyDisk.Text          = Convert.ToString(BaseController.SettingFileStatic.Config_Bkp_NextDiskVerify);
            // The report label stacks three stored messages, one per line: backup completed,
            // database check and e-mail sent.
            lblMessageBackup.Text       = BaseController.SettingFileStatic.Config_Bkp_BackupCompletedMessage + Environment.NewLine + BaseController.SettingFileStatic.Config_Bkp_DatabaseCheckMessage + Environment.NewLine + BaseController.SettingFileStatic.Config_Bkp_SentEmailMessage;
        }

        // ReSharper disable once UnusedParameter.Local
        private void LoadInformationBackupConfigurations_Graphic(DriveInfo drive)
        {
        }

        //Informações tile Status
        private void LoadInformationBackupConfigurations_Status()
        {
            // Each flag is shown as Sim or Não.
            lblBackupConfigurado.Text   = BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem          ? "Sim" : "Não";
            lblDiferencial.Text         = BaseController.SettingFileStatic.Config_Bkp_DifferentialBackup        ? "Sim" : "Não";
            lblNuvem.Text               = BaseController.SettingFileStatic.Config_Bkp_ActiveCloud              ? "Sim" : "Não";
        }
        #endregion

        #region Inicialização

        /// <summary>
        /// The labels load first and the service is started next. The button states come last, so
        /// they override whatever the loading step set.
        /// </summary>
        private void InitializeForm()
        {
            LoadInformationBackupConfigurations();
            InitializeForm_ServiceController();
            InitializeForm_EnabledControls();
        }

        private void InitializeForm_EnabledControls()
        {
            // Unlike ActiveButton, this set includes btnLimparMemoria. An unconfigured system
            // starts with all seven buttons disabled.
            btnBackupAgendado.Enabled = btnBackupAvulso.Enabled = btnOpenBackupFolders.Enabled = btnUploadBackup.Enabled = btnReduzirBanco.Enabled = btnRepararIndices.Enabled = btnLimparMemoria.Enabled = BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem;
        }

        private void InitializeForm_ServiceController()
        {
            try
            {
                //Inicializa o Service de comunicação para para envio de informações como descoberta de serial de backup
                if (BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem && BaseController.SettingFileStatic.Service_BackupManager)
                {
                    // This replaces the designer's "." with the local machine name. The service
                    // name is "FenteDex." followed by the enum's description.
                    serviceController1.MachineName = Environment.MachineName;
                    serviceController1.ServiceName = "FenteDex." + enum_ServiceOrApp.Service_Backup.GetEnumDescription();

                    // Refresh makes the Status read below reflect the service's current state
                    // rather than an earlier cached one.
                    serviceController1.Refresh();

                    if (serviceController1.Status.Equals(ServiceControllerStatus.Stopped) || serviceController1.Status.Equals(ServiceControllerStatus.Paused))
                    {
                        // Start is called only from the Stopped or Paused states; a running or
                        // pending service is left alone.
                        serviceController1.Start();
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        #endregion

        private void SetIndeterminateProgressBar(bool isIndeterminate)
        {
            // If called from another thread, the style change is queued onto the UI thread with
            // BeginInvoke. Every call shown comes from timer1_Tick, which already runs on the UI
            // thread, so those take the direct branch.
            if (progressBar1.InvokeRequired)
            {
                progressBar1.BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    progressBar1.Style = isIndeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
                }));
            }
            else
            {
                progressBar1.Style = isIndeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
            }
        }

        /// <summary>
        /// Maps each message type to the status text. A value with no case leaves the label empty.
        /// </summary>
        private void ShowStatusMessage(tipoMensagemEnum tipo)
        {
            string mensagem = "";
            switch (tipo)
            {
                case tipoMensagemEnum.IniciandoBackup:
                    mensagem = "Status do Sistema: Iniciando Backup, aguarde...";
                    break;
                case tipoMensagemEnum.RealizandoBackup:
                    mensagem = "Status do Sistema: Realizando Backup, aguarde...";
                    break;
                case tipoMensagemEnum.BackupFinalizado:
                    mensagem = "Status do Sistema: Backup finalizado!";
                    break;
                case tipoMensagemEnum.Aguardando:
                    mensagem = "Status do Sistema: Aguardando...";
                    break;
                case tipoMensagemEnum.UploadEmAndamento:
                    mensagem = "Realizando upload dos arquivos, aguarde...";
                    break;
            }

            lblStatusBackup.Text = mensagem;
            // Refresh repaints the label at once. Callers follow this with Thread.Sleep or further
            // label changes before the message loop runs, so without it the text would never
            // appear.
            lblStatusBackup.Refresh();

        }

    }

    /// <summary>
    /// Used only to choose a status text in ShowStatusMessage; the numbers from 1 to 5 carry no
    /// other meaning in this code.
    /// </summary>
    internal enum tipoMensagemEnum
    {
        IniciandoBackup = 1,
        RealizandoBackup = 2,
        BackupFinalizado = 3,
        Aguardando = 4,
        UploadEmAndamento = 5,
    }
}
