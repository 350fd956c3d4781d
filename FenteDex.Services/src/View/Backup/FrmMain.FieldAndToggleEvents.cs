/*
 * Handles the backup form's field checks, key filtering, toggle and button events, and the
 * periodic status display. The Leave handlers for the e-mail and time boxes show a warning and put
 * focus back when the text fails ValidateEmail or ValidateTime, and the KeyPress handlers drop
 * characters that are not allowed. The timer tick reads backupBase's current step and progress
 * counters to fill the status label and the progress bar. Once IsProcessing is false, it shows the
 * finished message and clears DBBackupOrUploadActivity. The toggle handlers turn dependent
 * controls on or off, and the cloud button checks permission before it loads the cloud server and
 * saves the settings.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Services.Backup.Communication;

namespace FenteDex.Services.View.Backup
{
    public partial class FrmMain : Form
    {

        #region Events

        private void txtEmail2_Leave(object sender, EventArgs e)
        {
            // Empty text skips the warning, so the second address is optional and only a non-empty
            // invalid address is rejected.
            if (!ValidateEmail(txtEmail2.Text) && !string.IsNullOrEmpty(txtEmail2.Text))
            {
                MessageBox.Show("É necessário informar um e-mail válido!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtEmail2.Focus();
            }
        }

        private void txtEmail3_Leave(object sender, EventArgs e)
        {
            // The third address follows the same rule: it may be left blank, but if filled it must
            // pass ValidateEmail.
            if (!ValidateEmail(txtEmail3.Text) && !string.IsNullOrEmpty(txtEmail3.Text))
            {
                MessageBox.Show("É necessário informar um e-mail válido!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtEmail3.Focus();
            }

        }

        
        private void txtFixedHour_Leave(object sender, EventArgs e)
        {
            // Unlike the e-mail boxes, empty text is not exempt here, so whether a blank hour is
            // accepted depends only on ValidateTime.
            if (!ValidateTime(txtFixedHour.Text))
            {
                MessageBox.Show("É necessário informar um horário válido!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtFixedHour.Focus();
            }

        }

        private void txtInterval_Leave(object sender, EventArgs e)
        {

            // The interval box goes through the same ValidateTime check as the fixed hour.
            if (!ValidateTime(txtInterval.Text))
            {
                MessageBox.Show("É necessário informar um horário válido!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtInterval.Focus();
            }

        }

        /// <summary>
        /// Among control characters only code 8 gets through, so keyboard shortcuts such as Ctrl+V
        /// arrive as control codes and are rejected.
        /// </summary>
        private void txtPathIP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Permitir dígitos, ponto e backspace
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != 46 && e.KeyChar != 8)
            {
                e.Handled = true;  // Ignorar o evento de pressionar a tecla
            }
        }

        /// <summary>
        /// char.IsControl lets every control character through, not only Backspace, so keyboard
        /// shortcuts such as Ctrl+V still reach this box.
        /// </summary>
        private void txtMemoriaMaxima_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Permitir apenas números e a tecla Backspace
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;  // Ignora o evento de pressionar a tecla, ou seja, não permite caracteres que não sejam números ou a tecla Backspace
            }
        }
        #endregion

        #region Events TOGGLE

        /// <summary>
        /// Polls the shared backupBase state on each tick; the step and counters it reads are set
        /// by the code that runs the backup.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            //Lê status da cópia para set do label
            if (!IsProcessing)
            {
                ShowStatusMessage(tipoMensagemEnum.BackupFinalizado);

                // Thread.Sleep runs on the UI thread, so the form stays frozen for 500 ms with the
                // finished message before the activity flag is cleared.
                Thread.Sleep(500);
                DBBackupOrUploadActivity = false;

                this.Focus();

                // Returning here keeps the step switch below from overwriting the finished
                // message.
                return;
            }

            // The bar defaults to visible and indeterminate; only the cases that compute a
            // percentage switch it to a determinate value.
            string statusMessage = ""; bool visibleProgressBar = true; bool isIndeterminadeProgress = true;

            // A null value leaves progressBar1.Value at whatever it showed before.
            int? valProgress = null;

            switch (backupBase.PositionBackup)
            {
                case BackupBase.backupStepEnum.InitBackup: statusMessage = "Inicializando..."; break;
                case BackupBase.backupStepEnum.PerformingProcedure:
                    valProgress = backupBase.PercentBackup;
                    statusMessage = "Realizando backup... " + valProgress.ToString() + "%";
                    isIndeterminadeProgress = false; break;
                case BackupBase.backupStepEnum.VerifyMidia: statusMessage = "Verificando midia de backup..."; break;
                case BackupBase.backupStepEnum.Compress:
                    valProgress = backupBase.PercentZip;
                    statusMessage = "Compactando backup... " + valProgress.ToString() + "%";
                    isIndeterminadeProgress = false;
                    break;
                case BackupBase.backupStepEnum.CopyToFolder: statusMessage = "Copiando backup para a(s) pasta(s) de destino..."; break;
                case BackupBase.backupStepEnum.DeleteTemporaryFiles: statusMessage = "Limpando arquivos temporários..."; break;
                case BackupBase.backupStepEnum.SendEmail: statusMessage = "Enviado e-mail(s)..."; break;
                case BackupBase.backupStepEnum.Shrink: statusMessage = "Executando Shrink..."; break;
                case BackupBase.backupStepEnum.SplitingFiles: statusMessage = "Gerando partes(chuncks) do arquivo de backup..."; break;
                case BackupBase.backupStepEnum.GetListChunksToRestore: statusMessage = "Montando lista com as partes (chuncks) do arquivo de backup..."; break;
                case BackupBase.backupStepEnum.UploadSendToCloud:
                    statusMessage = "Transferindo arquivos para nuvem...";
                    break;
                case BackupBase.backupStepEnum.WaitingUploadEnd:
                    // The progress is the chunk position over the total times 100. For example, 3
                    // of 8 gives 37.5, which Math.Round takes to the even 38. A zero total gives 0
                    // instead of dividing by zero.
                    valProgress = backupBase.PercentTotalUpload != 0 ? (int)Math.Round(((double)backupBase.PositionChunck / (double)backupBase.PercentTotalUpload) * 100) : 0;
                    statusMessage = $"Realizando upload ({valProgress} %) {backupBase.PositionChunck} de {backupBase.PercentTotalUpload} arquivos...";
                    isIndeterminadeProgress = false;
                    break;
                case BackupBase.backupStepEnum.ClearFolder: statusMessage = "Realizando limpeza da pasta..."; break;
                case BackupBase.backupStepEnum.EndUpload: statusMessage = "Finalizado o upload."; break;
                case BackupBase.backupStepEnum.StartUploadCloud: statusMessage = "Preparando inicio do upload para nuvem."; break;
                case BackupBase.backupStepEnum.SendInfoToFenteDex: statusMessage = "Enviando informações para FenteDex..."; break;
                case BackupBase.backupStepEnum.FailSendToCloud: statusMessage = "Falha ao enviar o backups para as nuvens. Aguardando nova tentativa."; break;
                case BackupBase.backupStepEnum.CheckDatabaseIntegrity:
                    statusMessage = "Verificando a integridade lógica e física de todos os objetos do banco de dados...";
                    break;
                case BackupBase.backupStepEnum.GenerateChunks:

                    if (backupBase.TotalChuncks != 0)
                    {
                        // For example, 5 of 12 chunks gives 41.67, which rounds to 42.
                        valProgress = (int)Math.Round(((double)backupBase.CurrentChunck / (double)backupBase.TotalChuncks) * 100);
                        statusMessage = $"Gerando chuncks ({valProgress} %) {backupBase.CurrentChunck} de {backupBase.TotalChuncks} arquivos...";
                        isIndeterminadeProgress = false;
                    }
                    else
                    {
                        // This flag does not hide the bar; it only skips the update below, so the
                        // label and the bar keep their previous text and value for this tick.
                        visibleProgressBar = false;
                    }
                    break;
                // The default case is determinate with no value, so the bar stays frozen at its
                // last value while "Aguardando..." is shown.
                default: statusMessage = "Aguardando..."; isIndeterminadeProgress = false; break;
            }

            if (visibleProgressBar)
            {
                lblStatusBackup.Text = statusMessage;
                SetIndeterminateProgressBar(isIndeterminadeProgress);

                // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
                // so the percentages computed above are expected to stay within the bar's range.
                if (valProgress.HasValue) { progressBar1.Value = (int)valProgress; }
            }

        }

        

        #endregion

        #region Events BUTTON

        /// <summary>
        /// The permission check comes first; on refusal the toggle is unchecked and no settings are
        /// loaded or saved.
        /// </summary>
        private void ToggleActiveCloud_Click(object sender, EventArgs e)
        {
            if (!backupBase.IsCanSendToCloud())
            {
                MessageBox.Show("Cliente não tem permissão para enviar o backup para as nuvens. Qualquer dúvida entre em contato com a FenteDex.", "Backup Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ToggleActiveCloud.Checked = false;
                return;
            }

            // Loads the cloud server for the company identifier held in the static settings.
            backupBase.GetCloudServer(BaseController.SettingFileStatic.Config_Bkp_CompanyCnpj);

            // Turning the cloud on also forces differential mode and interval scheduling on, and
            // refills the fixed hour from the stored schedule.
            ToggleActiveCloud.Checked = true;
            //control logica
            toggleDiff.Checked = rbInterval.Checked = true;

            //set ultima hora do backup cloud
            txtFixedHour.Text = BaseController.SettingFileStatic.Config_Bkp_HourFixSchedule;

            // Persists the static settings for the backup service after the cloud server lookup.
            BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);
        }

        

        private void toggleDiff_CheckedChanged(object sender, EventArgs e)
        {            
            // A single boolean enables the percentage, days and value controls together, so they
            // are always either all on or all off.
            rbPercentage.Enabled = rbDias.Enabled = nuValorNovoMestre.Enabled = toggleDiff.Checked;            
        }


        private void toggleIndex_CheckedChanged(object sender, EventArgs e)
        {
            txtHourIndex.Enabled = toggleIndex.Checked;
        }

        private void ToggleProxy_Click(object sender, EventArgs e)
        {
            // The address, port, user and password fields are enabled or disabled together,
            // following the proxy toggle.
            txtUsuarioProxy.Enabled = txtSenhaProxy.Enabled = txtPortaProxy.Enabled = txtEnderecoProxy.Enabled = ToggleProxy.Checked;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit dispose, not during
            // finalization, and the base class is always called afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
