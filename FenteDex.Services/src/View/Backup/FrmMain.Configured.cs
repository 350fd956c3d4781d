/*
 * Copies backup settings between the shared static settings object and the main form's controls,
 * and holds a few small UI helpers. The load methods read BaseController.SettingFileStatic (plus
 * backupBase statistics and the given drive) into the management, main and about panels. The save
 * methods go the other way: they copy control values into SettingFileStatic, call
 * SettingFile_Save, clear the matching edit flag and reload the panels so the screen shows what
 * was stored. Lists of databases and backup folders are kept as semicolon-separated strings and
 * split again on load. If a save fails, the system is marked as not configured and an error
 * message is shown.
 */
#pragma warning disable
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

using FenteDex.Services.Backup.Communication;

namespace FenteDex.Services.View.Backup
{
    public partial class FrmMain : Form
    {
        #region Metodos Personalizados

        #region Carregar Config
        /// <summary>
        /// Fills the backup management panel from the stored settings; running it again refreshes
        /// the controls instead of duplicating list entries.
        /// </summary>
        private void LoadInformationBackupConfigurations_GerenciarBackup()
        {
            txtDatabase.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_FileDatabase;

            if (!string.IsNullOrEmpty(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_PathBackup))

            {
                // The stored value looks like "D:\Bkp;E:\Bkp;", with a trailing separator written
                // by SaveInformationBackupConfigurations; dropping empty entries gives ["D:\Bkp",
                // "E:\Bkp"].
                var folderItems = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_PathBackup.Split(";").Where(item => !string.IsNullOrEmpty(item)).ToList();

                foreach (var item in folderItems)
                {
                    // The combo may already hold items from an earlier load or from user input, so
                    // only folders not yet listed are added.
                    if (!txtPathBackup.Items.Contains(item))
                    {
                        txtPathBackup.Items.Add(item);
                    }
                }
            }

            txtUserNetwork.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_UserNetwork;
            txtPasswordNetwork.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_PasswordNetwork;

            // Clearing first keeps the drive list current when this method runs again after a
            // save.
            cbDriverLetter.Items.Clear();
            foreach (string letter in this.treatmentsFiles.GetDrivesLetters())
                cbDriverLetter.Items.Add(letter);
            // Selection works only if the stored letter is among the drive letters just listed.
            cbDriverLetter.SelectedItem = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_LetterUnit;

            // The empty-text fallback of 5 matches the default used by the save method when the
            // field is empty.
            nuQuantityBackup.Text = string.IsNullOrEmpty(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_QuantityBackup.ToString()) ? "5" : FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_QuantityBackup.ToString();

            txtEmail1.Text = string.IsNullOrEmpty(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_Email1) ? string.Empty : FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_Email1;
            txtEmail2.Text = string.IsNullOrEmpty(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_Email2) ? string.Empty : FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_Email2;
            txtEmail3.Text = string.IsNullOrEmpty(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_Email3) ? string.Empty : FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_Email3;

            // A type of 1 means a fixed hour; any other value selects interval mode, and save
            // writes back 1 or 2.
            if (FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_TypeSchedule == 1) { rbFixedHour.Checked = true; } else { rbInterval.Checked = true; }

            // The ?? defaults apply only when the setting is null; an empty string is shown as
            // empty.
            txtFixedHour.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_HourFixSchedule ?? "12:00";
            txtInterval.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_IntervalSchedule ?? "06:00";

            toggleDiff.Checked = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_DifferentialBackup;
            // A single flag picks both the radio button and which stored number appears in
            // nuValorNovoMestre: true shows the percentage with a "%" caption, false shows the day
            // count with "dias".
            if (FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_TypeGenerateMadeMasterBackup) { rbPercentage.Checked = true; } else { rbDias.Checked = true; }

            txtTextoNovoMestre.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_TypeGenerateMadeMasterBackup ? "%" : "dias";
            nuValorNovoMestre.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_TypeGenerateMadeMasterBackup ? FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_PercentageMadeMasterBackup.ToString() : FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_MasterBackupEveryDay.ToString();

            toggleIndex.Checked = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_DoRearrangingIndex;

            toggleShrink.Checked = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_ActiveShrink;

            txtMemoriaMaxima.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_MaxServerMemory.ToString();
            toggleFreeMemory.Checked = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_FreeMemory;

            cbCompress.SelectedIndex = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_TypeZip;
        }

        /// <summary>
        /// Fills the main status panel from the settings, the backupBase statistics and the free
        /// space on the given drive, which may be null.
        /// </summary>
        private void LoadInformationBackupConfigurations_Principal(DriveInfo drive)
        {
            // Counts the non-empty database names so the folder labels below can be shifted down
            // when the database label spans several lines.
            var LengthBD = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_FileDatabase.Split(";", StringSplitOptions.RemoveEmptyEntries).Length;

            lblCompanyName.Text = string.IsNullOrEmpty(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_CompanyName) ? string.Empty :
                FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_CompanyName;
            lblCompanyCNPJ.Text = string.IsNullOrEmpty(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_CompanyCnpj) ? string.Empty :
                FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_CompanyCnpj;

            lblServerDatabase.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Cred_ServerName;

            lblDatabase.Text = string.Empty;
            var databaseItems = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_FileDatabase.Split(';').Where(item => !string.IsNullOrEmpty(item)).ToList();

            // Joins entries with line breaks and no leading break, e.g. "A;B;" becomes "A" and "B"
            // on two lines.
            foreach (var item in databaseItems)
                lblDatabase.Text += (string.IsNullOrEmpty(lblDatabase.Text) ? string.Empty : Environment.NewLine) + item;

            lblPathBackup.Text = string.Empty;
            var folderItems = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_PathBackup.Split(';').Where(item => !string.IsNullOrEmpty(item)).ToList();

            foreach (var item in folderItems)
                lblPathBackup.Text += (string.IsNullOrEmpty(lblPathBackup.Text) ? string.Empty : Environment.NewLine) + item;


            // With one database the designer layout is kept; with 3 databases both folder labels
            // move to y = 75 + 10 * 3 = 105.
            if (LengthBD > 1)
            {
                lblPathBackupText.Location = new Point(5, 75 + (10 * LengthBD));
                lblPathBackup.Location = new Point(106, 75 + (10 * LengthBD));
            }


            // These values come from backupBase, so it has to be loaded before this method runs.
            lblCreateDate.Text = Convert.ToString(backupBase.CreateDate);
            lblLastBackupDB.Text = Convert.ToString(backupBase.LastBackupFull);
            lblLastDiffDb.Text = Convert.ToString(backupBase.LastBackupDiff);
            // lblVersion is also set to the assembly version in
            // LoadInformationBackupConfigurations_Sobre, so it shows whichever method ran last.
            lblVersion.Text = backupBase.SqlVersion;
            lblDataSpaceUsage.Text = backupBase.DataSpaceUsage;
            lblSpaceAvailable.Text = backupBase.SpaceAvailable;
            lblIndexSpace.Text = backupBase.IndexSpace;

            lblNextBackup.Text = Convert.ToString(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_NextBackupSchedule);
            lblLastBackup.Text = Convert.ToString(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_LastBackupSchedule);

            lblUltimoMestre.Text = Convert.ToString(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_LastBackupMaster);
            lblUltimoUpload.Text = Convert.ToString(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_DateLastUpload);

            lblLastIndice.Text = Convert.ToString(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_LastRearrangingIndex);
            lblNextIndice.Text = Convert.ToString(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_NextRearrangingIndex);

            lblTimeBackup.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_TimeBackup;

            lblTimeCompaction.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_TimeCompaction;

            lblTimeUpload.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_TimeUpload;

            lblTimeTotal.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_TimeTotal;

            lblMasterLenght.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_SizeLastMaster.ToString() + " MB";

            lblDifferentialLenght.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_SizeLastDiff.ToString() + " MB";

            // With no drive the free-space label is blanked.
            lblFreeSpace.Text = drive != null ? this.treatmentsFiles.GetFileSizeSuffix(drive.TotalFreeSpace) : string.Empty;

            // The completion, database-check and e-mail messages are shown on three separate
            // lines.
            lblMessageBackup.Text = FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_BackupCompletedMessage + Environment.NewLine + FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_DatabaseCheckMessage + Environment.NewLine + FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_SentEmailMessage;
        }

        /// <summary>
        /// Fills the about panel with OS, .NET, assembly and SQL Server versions, and names the
        /// drive whose free space is shown.
        /// </summary>
        private void LoadInformationBackupConfigurations_Sobre(DriveInfo drive)
        {
            lblSistema.Text = treatmentsOthers.GetOSVersion();
            lblFramework.Text = treatmentsOthers.GetDotNetVersion();
            lblVersion.Text = string.Format(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());

            // Only the major version is passed on: "15.0.2000" gives Substring up to the first
            // dot, "15", parsed to 15.
            if (!string.IsNullOrEmpty(backupBase.SqlVersion))
                lblSqlServer.Text = treatmentsDatabase.GetVersion(int.Parse(backupBase.SqlVersion.Substring(0, backupBase.SqlVersion.IndexOf("."))));

            // Remove(2) keeps the drive letter and colon, e.g. "C:\" becomes "C:"; with a null
            // drive the caption ends after "em ".
            Label40.Text = "Espaço disponivel em " + drive?.Name.Remove(2);
        }
        #endregion

        #region Salvando Config.

        /// <summary>
        /// Saves the cloud and proxy settings; returns true after saving and reloading, false after
        /// showing the error, so callers can tell whether the save went through.
        /// </summary>
        private bool SaveInformationBackupCloudConfigurations()
        {
            try
            {
                BaseController.SettingFileStatic.Config_Bkp_ActiveCloud = ToggleActiveCloud.Checked;
                BaseController.SettingFileStatic.Config_Bkp_SizeFileCloud = cbSizeFile.SelectedIndex;
                BaseController.SettingFileStatic.Config_Bkp_OnlyBeltaDex = ToggleOnlyBeltaDex.Checked;


                // The cloud server is looked up only when a CNPJ is stored, because the lookup is
                // keyed on it.
                if (!string.IsNullOrEmpty(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_CompanyCnpj))
                {
                    backupBase.GetCloudServer(FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_CompanyCnpj);
                }


                BaseController.SettingFileStatic.Config_Bkp_UseProxy = ToggleProxy.Checked;
                BaseController.SettingFileStatic.Config_Bkp_Proxy = txtEnderecoProxy.Text;
                // A port that does not parse as an integer leaves the previously stored port
                // unchanged rather than writing zero.
                if (int.TryParse(txtPortaProxy.Text, out Int32 val))
                {
                    BaseController.SettingFileStatic.Config_Bkp_ProxyPort = val;
                }
                BaseController.SettingFileStatic.Config_Bkp_ProxyUser = txtUsuarioProxy.Text;
                BaseController.SettingFileStatic.Config_Bkp_ProxyPass = txtSenhaProxy.Text;

                BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);

                // The edit flag is cleared only after the save succeeds, so a failed save leaves
                // the panel still marked as edited.
                BckCloudManagementConfigurationsEdit = false;

                // Both panels are reloaded so the controls reflect the values that were just
                // stored.
                LoadInformationBackupConfigurations();

                LoadInformationBackupCloudConfigurations();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including one inside the lookup or the save, marks the system as
                // not configured. Fields already assigned above stay in SettingFileStatic and go
                // into this same save.
                FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem = false;
                FenteDex.Framework.CommonsBase.BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);
                MessageBox.Show(ex.FullMessage());
                return false;
            }
        }
        /// <summary>
        /// Validates and stores the backup management settings, recomputes the schedule, enables
        /// the backup controls and reloads the panels. Conversion errors land in the catch block.
        /// </summary>
        private void SaveInformationBackupConfigurations()
        {
            try
            {
                BaseController.SettingFileStatic.Config_Bkp_FileDatabase = txtDatabase.Text;
                // Each folder is followed by ";", e.g. ["D:\Bkp", "E:\Bkp"] becomes
                // "D:\Bkp;E:\Bkp;"; the load methods drop the empty last entry.
                BaseController.SettingFileStatic.Config_Bkp_PathBackup = txtPathBackup.Items.Cast<Object>().Aggregate(string.Empty,
                    (current, item) => current + (item + ";"));

                BaseController.SettingFileStatic.Config_Bkp_UserNetwork = txtUserNetwork.Text;
                BaseController.SettingFileStatic.Config_Bkp_PasswordNetwork = txtPasswordNetwork.Text;
                // SelectedItem is read without a null check, so this line needs a drive letter to
                // be selected.
                BaseController.SettingFileStatic.Config_Bkp_LetterUnit = cbDriverLetter.SelectedItem.ToString();
                BaseController.SettingFileStatic.Config_Bkp_QuantityBackup = string.IsNullOrEmpty(nuQuantityBackup.Text) ? 5 : Convert.ToInt16(nuQuantityBackup.Text);


                // The backup file name is "CNPJ" plus the CNPJ with dots, dashes and slashes
                // removed, e.g. "12.345/0001-67" gives "CNPJ12345000167".
                BaseController.SettingFileStatic.Config_Bkp_FileBackup = "CNPJ" + FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_CompanyCnpj.Replace(".", "").Replace("-", "").Replace("/", "");

                // E-mail sending is turned on when at least one of the three address boxes is
                // filled.
                BaseController.SettingFileStatic.Config_Bkp_SenderEmail = !string.IsNullOrEmpty(txtEmail1.Text) || !string.IsNullOrEmpty(txtEmail2.Text) || !string.IsNullOrEmpty(txtEmail3.Text);
                BaseController.SettingFileStatic.Config_Bkp_Email1 = txtEmail1.Text;
                BaseController.SettingFileStatic.Config_Bkp_Email2 = txtEmail2.Text;
                BaseController.SettingFileStatic.Config_Bkp_Email3 = txtEmail3.Text;

                BaseController.SettingFileStatic.Config_Bkp_TypeSchedule = rbFixedHour.Checked ? 1 : 2;
                BaseController.SettingFileStatic.Config_Bkp_HourFixSchedule = txtFixedHour.Text;
                BaseController.SettingFileStatic.Config_Bkp_IntervalSchedule = txtInterval.Text;

                BaseController.SettingFileStatic.Config_Bkp_DifferentialBackup = toggleDiff.Checked;
                BaseController.SettingFileStatic.Config_Bkp_TypeGenerateMadeMasterBackup = rbPercentage.Checked;
                // Only the value for the selected mode is written; the other mode keeps its
                // earlier stored number. Non-numeric text makes Convert.ToInt16 throw, which goes
                // to the catch block.
                if (rbPercentage.Checked)
                {
                    BaseController.SettingFileStatic.Config_Bkp_PercentageMadeMasterBackup = Convert.ToInt16(nuValorNovoMestre.Text);
                }
                else
                {
                    BaseController.SettingFileStatic.Config_Bkp_MasterBackupEveryDay = Convert.ToInt16(nuValorNovoMestre.Text);
                }

                BaseController.SettingFileStatic.Config_Bkp_DoRearrangingIndex = toggleIndex.Checked;
                BaseController.SettingFileStatic.Config_Bkp_HourIndex = txtHourIndex.Text;

                BaseController.SettingFileStatic.Config_Bkp_ActiveShrink = toggleShrink.Checked;

                // In fixed-hour mode, the start is now if today's fixed hour has already passed,
                // otherwise the same time yesterday. With HourFixSchedule "12:00" at 14:00 the
                // start is now; at 09:00 it is 09:00 the day before.
                if (BaseController.SettingFileStatic.Config_Bkp_TypeSchedule == 1)
                {
                    BaseController.SettingFileStatic.Config_Bkp_BackupStartDateTime = DateTime.Now > Convert.ToDateTime($"{new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day):dd/MM/yyyy} {BaseController.SettingFileStatic.Config_Bkp_HourFixSchedule}") ? DateTime.Now : DateTime.Now.AddDays(-1);
                }
                else
                {
                    BaseController.SettingFileStatic.Config_Bkp_BackupStartDateTime = DateTime.Now;
                }

                // Text that is not an integer is replaced by int.MaxValue, and so is zero or a
                // negative number below.
                if (!int.TryParse(txtMemoriaMaxima.Text, out _))
                {
                    txtMemoriaMaxima.Text = int.MaxValue.ToString();
                }

                if (txtMemoriaMaxima.Text.ToInteger() <= 0 || txtMemoriaMaxima.Text.ToInteger() > int.MaxValue)
                {
                    txtMemoriaMaxima.Text = int.MaxValue.ToString();
                }
                // The value written here is the one now shown in the box, so the control and the
                // setting match.
                BaseController.SettingFileStatic.Config_Bkp_MaxServerMemory = txtMemoriaMaxima.Text.ToInteger();

                BaseController.SettingFileStatic.Config_Bkp_FreeMemory = toggleFreeMemory.Checked;

                // Runs after the schedule type, hours and start time are assigned and before the
                // save.
                this._backupBase.SetNextBackupScheduleFixedOrInterval();

                BaseController.SettingFileStatic.Config_Bkp_TypeZip = cbCompress.SelectedIndex;

                // The chained assignment sets every listed control's Enabled and the configured
                // flag to true in one statement, unlocking the backup actions once a save gets
                // this far.
                btnPathBackup.Enabled = btnBackup.Enabled = btnUpload.Enabled = Button1.Enabled = Button2.Enabled = Button3.Enabled = Button4.Enabled = Button5.Enabled = Button6.Enabled = cbDatabaseList.Enabled = BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem = true;

                // The flag is set when any listed database name contains either of the two product
                // names.
                BaseController.SettingFileStatic.Config_Bkp_BeltaDex = txtDatabase.Text.Split(';').Any(item => item.Contains("BeltaDex") || item.Contains("TechConv"));

                BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);

                // The edit flag is cleared after the save and before the reload, so the reload
                // shows a saved, unedited panel.
                BckManagementConfigurationsEdit = false;

                LoadInformationBackupConfigurations();
            }
            catch (Exception ex)
            {
                // Reaching here leaves the system marked as not configured, with the fields
                // assigned before the failure included in the save; the edit flag stays set.
                FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_ConfiguredSystem = false;
                FenteDex.Framework.CommonsBase.BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);
                MessageBox.Show(ex.FullMessage());
            }



        }
        #endregion

        #region Inicialização

        /// <summary>
        /// Switches the progress bar between marquee and block style from any thread. Calls from
        /// other threads are queued with BeginInvoke, so the caller does not wait for the UI
        /// thread.
        /// </summary>
        private void SetIndeterminateProgressBar(bool isIndeterminate)
        {
            if (progressBar1.InvokeRequired)
            {
                progressBar1.BeginInvoke(new Action(() =>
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
        /// Shows the status text for the given message kind; an unlisted kind blanks the label.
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
                default:
                    break;
            }

            lblStatusBackup.Text = mensagem;
            // Refresh repaints the label right away instead of waiting for the next paint, so the
            // text appears even while the UI thread is busy.
            lblStatusBackup.Refresh();
        }

        /// <summary>
        /// Checks that the whole string, anchored by \A and \Z, is one address: dot-separated local
        /// parts, "@", then dot-separated domain labels that do not start or end with a hyphen.
        /// Matching ignores case, so capital letters pass.
        /// </summary>
        private bool ValidateEmail(string email)
        {
            const string pattern = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";
            return Regex.IsMatch(email, pattern, RegexOptions.IgnoreCase);
        }
        #endregion
        #endregion
    }
}
