/*
 * Validates and saves the backup form's settings and handles its buttons: manual backup and cloud
 * upload, choosing databases and backup folders, editing and saving the main and cloud
 * configurations, database maintenance, forced close and master-backup reset. Save handlers check
 * first that SQL Server is present. They then validate the form, call the save helper, and show
 * success only when it reports one. Backup and upload run on a worker task while IsProcessing is
 * true, and Main_FormClosing reads that flag to refuse closing. Several handlers change
 * SettingFileStatic fields and then call SettingFile_Save to persist them.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Services.Backup.Communication;
using static FenteDex.Framework.CommonsBase.BaseController;

namespace FenteDex.Services.View.Backup;

public partial class FrmMain : Form
{
    /// <summary>
    /// Runs the checks in a fixed order and stops at the first failure, showing a message and
    /// focusing that control. Returns true only when every check passes and the user answers Yes to
    /// the closing confirmation. The two time boxes never fail: blank or malformed values are reset
    /// to defaults before the other checks run.
    /// </summary>
    private bool ValidateFormFields()
    {
        var result = false;

        // An invalid fixed hour such as "24:00" or "7:30" is replaced by 23:00 without a message,
        // so the user sees the reset value afterwards.
        if (txtFixedHour.Text == "" || !ValidateTime(txtFixedHour.Text))
        {
            txtFixedHour.Text = @"23:00";
        }
        // Same reset for the interval; 06:00 is also the smallest value the minimum-interval check
        // further down accepts.
        if (txtInterval.Text == "" || !ValidateTime(txtInterval.Text))
        {
            txtInterval.Text = @"06:00";
        }
        if (string.IsNullOrEmpty(txtDatabase.Text))
        {
            MessageBox.Show(@"É necessário informar o Banco de Dados!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtDatabase.Focus();
            return result;
        }

        // At least one folder must be in the list; the folders are not checked for existence here.
        if (txtPathBackup.Items.Count == 0)
        {
            MessageBox.Show(@"É necessário informar o local do backup do Banco de Dados!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtPathBackup.Focus();
            return result;
        }
        if (cbDriverLetter.SelectedItem == null)
        {
            MessageBox.Show(@"É necessário informar a letra da unidade!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            cbDriverLetter.Focus();
            return result;
        }
        // The numeric control's text is parsed as a 16-bit integer; a count of 0 is refused.
        if (nuQuantityBackup.Text == "" || Convert.ToInt16(nuQuantityBackup.Text) == 0)
        {
            MessageBox.Show(@"É necessário informar a quantidade de backup do Banco de Dados!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            nuQuantityBackup.Focus();
            return result;
        }
        // E-mails are optional; each of the three boxes is checked only when it has text.
        if (!string.IsNullOrEmpty(txtEmail1.Text) && !ValidateEmail(txtEmail1.Text))
        {
            MessageBox.Show(@"É necessário informar um e-mail (1) válido!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtEmail1.Focus();
            return result;
        }
        if (!string.IsNullOrEmpty(txtEmail2.Text) && !ValidateEmail(txtEmail2.Text))
        {
            MessageBox.Show(@"É necessário informar um e-mail (2) válido!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtEmail2.Focus();
            return result;
        }
        if (!string.IsNullOrEmpty(txtEmail3.Text) && !ValidateEmail(txtEmail3.Text))
        {
            MessageBox.Show(@"É necessário informar um e-mail (3) válido!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtEmail3.Focus();
            return result;
        }
        // Enforced only when interval mode is selected; see
        // ValidateFormFields_IntervaloDeTempoMinimo.
        if (!ValidateFormFields_IntervaloDeTempoMinimo())
        {
            MessageBox.Show(@"Tempo minimo de intervalo é de 6 em 6 horas!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtInterval.Focus();
            return result;
        }
        if (string.IsNullOrEmpty(cbCompress.Text))
        {
            MessageBox.Show(@"Selecione a forma de compressão.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            cbCompress.Focus();
            return result;
        }
        // Fails when the chosen archiver is not found under either Program Files folder.
        if (!ValidateFormFields_TipoDeCompactacao())
        {
            MessageBox.Show(@"O tipo de compactação selecionado não está instalado em seu computador, por favor, selecione outro!", backupBase.NameApp_BM,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            cbCompress.Focus();
            return result;
        }

        // The database field can hold several names separated by ';'. Empty segments are dropped,
        // so "db1;;" counts as one name. With cloud upload on and more than one name, a warning is
        // shown, but validation continues.
        if (txtDatabase.Text
                .Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries).Length > 1
            && ToggleActiveCloud.Checked)
        {
            MessageBox.Show(@"Você está configurando mais de um banco de dados para realizar backup, no entanto, é possível subir somente um backup para as nuvens." +
                "\n\nSUGESTÃO:\nMarque a opção de “Somente BeltaDex” em na guia 'GERENCIAR NUVEM' para garantir que o upload ocorrerá somente com o backup do sistema BeltaDex.",
                "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        // The Yes/No answer is the result; No returns false with no further message.
        result = MessageBox.Show("As novas configurações realizadas podem afetar o correto funcionamento e o agendamento do backup.\nTem certeza que deseja salvar as alterações?",
                backupBase.NameApp_BM, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

        return result;
    }

    /// <summary>
    /// If parsing fails, timeSpan stays zero and counts as 0 hours. Only the hours component is
    /// compared. For example, "05:59" gives 5 and fails, while "06:00" gives 6 and passes. When
    /// interval mode is off, the check passes whatever the text.
    /// </summary>
    private bool ValidateFormFields_IntervaloDeTempoMinimo()
    {
        TimeSpan.TryParse(txtInterval.Text, out var timeSpan);
        return !rbInterval.Checked || !(timeSpan.Hours < 6);
    }

    /// <summary>
    /// Maps the two external archiver options to an executable path relative to Program Files. Any
    /// other option needs no external program and returns true.
    /// </summary>
    private bool ValidateFormFields_TipoDeCompactacao()
    {
        bool result = true;

        string executableCompress = null;

        if (cbCompress.SelectedItem.Equals("7 - Zip"))
        {
            executableCompress = @"7-Zip\7z.exe";
        }
        else if (cbCompress.SelectedItem.Equals("WinRar"))
        {
            executableCompress = @"WinRAR\Rar.exe";
        }

        if (executableCompress != null)
        {
            // Looks in both the native and the x86 Program Files folders, so an install in either
            // one satisfies the check.
            var path64 = $@"{Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)}\{executableCompress}";
            var path32 = $@"{Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)}\{executableCompress}";

            result = System.IO.File.Exists(path64) || System.IO.File.Exists(path32);
        }

        return result;

    }

    /// <summary>
    /// Accepts exactly HH:mm in 24-hour form, from 00:00 to 23:59, with a two-digit hour; "9:00"
    /// and "24:00" fail.
    /// </summary>
    private bool ValidateTime(string time)
    {
        return Regex.IsMatch(time, @"^([0-1][0-9]|[2][0-3]):[0-5][0-9]$", RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Appends the chosen folder to the backup path list; a folder already in the list is added
    /// again.
    /// </summary>
    private void btnAddPath_Click(object sender, EventArgs e)
    {
        try
        {
            folderBrowserDialog1.Description = @"Selecione a pasta onde o Backup será salvo";
            folderBrowserDialog1.ShowNewFolderButton = true;

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                txtPathBackup.Items.Add(folderBrowserDialog1.SelectedPath);
            }
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.FullMessage());
        }
    }

    /// <summary>
    /// Starts a manual backup; nothing happens beyond the warning when SQL Server is not found.
    /// </summary>
    private void btnBackup_Click(object sender, EventArgs e)
    {
        if (!treatmentsDatabase.IsHasSQLServerInstalled())
        {
            MessageBox.Show(@"Sistema de Backup não localizou o SQL Server instalado nesta máquina." +
                            "\nNão é possível realizar o backup.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        DBBackupOrUploadActivity = true;

        ShowStatusMessage(tipoMensagemEnum.IniciandoBackup);
        // The 500 ms pause blocks the UI thread so the first status message is visible before it
        // is replaced.
        System.Threading.Thread.Sleep(500);
        ShowStatusMessage(tipoMensagemEnum.RealizandoBackup);

        // The backup runs off the UI thread. IsProcessing stays true until ScheduledBackupStart
        // returns or throws; an exception is shown to the user and the flag is still cleared.
        IsProcessing = true;
        Task.Run(() =>
        {
            try
            {
                backupBase.ScheduledBackupStart();
            }
            catch (Exception exception)
            {
                // The catch runs on a pool thread, so the error dialog is posted to the UI thread
                // with BeginInvoke.
                BeginInvoke(new Action(() => MessageBox.Show(exception.FullMessage())));
            }
            finally
            {
                IsProcessing = false;
            }
        });
    }

    /// <summary>
    /// Leaves edit mode and calls LoadInformationBackupConfigurations to refill the controls from
    /// the stored configuration.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        BckManagementConfigurationsEdit = false;
        LoadInformationBackupConfigurations();
    }

    private void btnCloudCancel_Click(object sender, EventArgs e)
    {
        BckCloudManagementConfigurationsEdit = false;
        LoadInformationBackupConfigurations();
    }

    private void btnCloudEdit_Click(object sender, EventArgs e)
    {
        if (!treatmentsDatabase.IsHasSQLServerInstalled())
        {
            MessageBox.Show(@"Sistema de Backup não localizou o SQL Server instalado nesta máquina." +
                            "\nNão é possível realizar a edição de informações.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        BckCloudManagementConfigurationsEdit = true;
    }

    /// <summary>
    /// Runs the SQL Server check, the confirmation and a non-blocking warning about multiple
    /// databases, then saves. The success message appears only when
    /// SaveInformationBackupCloudConfigurations returns true.
    /// </summary>
    private void btnCloudSave_Click(object sender, EventArgs e)
    {
        if (!treatmentsDatabase.IsHasSQLServerInstalled())
        {
            MessageBox.Show(@"Sistema de Backup não localizou o SQL Server instalado nesta máquina." +
                            "\nNão é possível salvar as informações.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        var result = MessageBox.Show(@"As novas configurações realizadas podem afetar o correto funcionamento e o envio de backup para as nuvens." +
                                      "\nTem certeza que deseja salvar as alterações?",
            backupBase.NameApp_BM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        if (result == DialogResult.Yes)
        {
            if (txtDatabase.Text
                    .Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries).Length > 1
                && ToggleActiveCloud.Checked)
            {
                MessageBox.Show(@"Você está configurando mais de um banco de dados para realizar backup para as nuvens, no entanto, é possível subir somente um backup para as nuvens." +
                                "\n\nSUGESTÃO:\nMarque a opção de “Somente BeltaDex” em Gerenciar Nuvens para garantir que somente backup BeltaDex será subido para as nuvens.", "ATENÇÃO",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // A failed save has shown its error.
            if (!SaveInformationBackupCloudConfigurations())
                return;
            MessageBox.Show(@"Configurações salva com sucesso!" +
                            "\nAs novas configurações só serão aplicadas após a execução do próximo envio de backup para as nuvens.",
                backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    private void btnDatabase_Click(object sender, EventArgs e)
    {
        // The stored credentials are tested before the database picker opens. After the dialog
        // closes, its SelectedDatabaseValue replaces txtDatabase.Text whatever it holds.
        if (treatmentsDatabase.IsCanConnectWithSqlServer(SettingFileStatic.Cred_ServerName, SettingFileStatic.Cred_User, SettingFileStatic.Cred_Password))
        {
            var form = new FrmDatabaseList(SettingFileStatic.Cred_ServerName, SettingFileStatic.Cred_User, SettingFileStatic.Cred_Password);
            form.ShowDialog();

            txtDatabase.Text = form.SelectedDatabaseValue;

            // When GetCustomerInfoFromTPDB returns false, FrmCompany opens modeless. The labels
            // are therefore filled at once from the current settings, before that form is
            // finished, and null values become empty strings.
            if (!GetCustomerInfoFromTPDB())
            {
                new FrmCompany().Show();

                lblCompanyName.Text = SettingFileStatic.Config_Bkp_CompanyName ?? string.Empty;
                lblCompanyCNPJ.Text = SettingFileStatic.Config_Bkp_CompanyCnpj ?? string.Empty;
            }
        }
        else
        {
            MessageBox.Show(@"As informações de Usuário e Senha estão inválidos!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void btnDelPath_Click(object sender, EventArgs e)
    {
        // A path must be selected; after confirmation only that entry is removed from the list.
        if (txtPathBackup.SelectedItem == null)
        {
            MessageBox.Show(@"É necessário selecionar um item antes de realizar a exclusão?", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            txtPathBackup.Focus();
            return;
        }

        var result = MessageBox.Show(@"Deseja realmente excluir o local de backup selecionado?", backupBase.NameApp_BM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        if (result == DialogResult.Yes)
        {
            txtPathBackup.Items.Remove(txtPathBackup.SelectedItem);
        }
    }

    private void btnEdit_Click(object sender, EventArgs e)
    {
        if (!treatmentsDatabase.IsHasSQLServerInstalled())
        {
            MessageBox.Show(@"Sistema de Backup não localizou o SQL Server instalado nesta máquina." +
                            "\nNão é possível realizar a edição de informações.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        BckManagementConfigurationsEdit = true;
    }

    /// <summary>
    /// Needs a Yes, then clears Config_Bkp_Initialized and saves the settings before killing the
    /// process. The kill ends the process without running Main_FormClosing, so the flag must be
    /// persisted here.
    /// </summary>
    private void btnForceClosing_Click(object sender, EventArgs e)
    {
        var result = MessageBox.Show("Tem certeza que deseja forçar o fechamento do TSBM?\n\nEste procedimento interrompe o backup em andamento," +
                                      "\nserá necessário iniciar um novo backup manualmente\nou reiniciar o serviço do Windows.",
            backupBase.NameApp_BM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        if (result != DialogResult.Yes)
        {
            return;
        }
        SettingFileStatic.Config_Bkp_Initialized = false;
        SettingFile_Save(enum_ServiceOrApp.Service_Backup);
        MessageBox.Show(@"Não esqueça de iniciar o serviço do TSBM.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
        var current = Process.GetCurrentProcess();

        // The filter matches only the current process id, so only this application is killed.
        var processes = Process.GetProcesses().Where(p => p.Id == current.Id).ToList();

        foreach (var item in processes)
        {
            item.Kill();
        }
    }

    private void btnPathBackup_Click(object sender, EventArgs e)
    {
        // Opens each configured backup folder in the shell. Entries in the ';'-separated setting
        // that are blank or do not exist as directories are skipped without a message.
        if (string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_PathBackup))
        {
            MessageBox.Show(@"Não existe local de backup configurado!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        foreach (var item in SettingFileStatic.Config_Bkp_PathBackup?.Split(';').Where(item => !string.IsNullOrEmpty(item)).Where(System.IO.Directory.Exists)!)
        {
            Process.Start(new ProcessStartInfo(item) { UseShellExecute = true });
        }
    }

    /// <summary>
    /// The text must pass IsIPAddress. The folder browser then starts at the UNC root for that
    /// address, with commas turned into dots, so "10,0,0,5" becomes \\10.0.0.5.
    /// </summary>
    private void btnPathIP_Click(object sender, EventArgs e)
    {
        try
        {
            if (!txtPathIP.Text.IsIPAddress())
            {
                MessageBox.Show(@"Digite um número de IP válido", @"Backup Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPathIP.Focus();
                return;
            }
            folderBrowserDialog1.Description = @"Selecione a pasta onde o Backup será salvo";
            folderBrowserDialog1.ShowNewFolderButton = true;
            folderBrowserDialog1.SelectedPath = $@"\\{txtPathIP.Text.Replace(",", ".")}";

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                txtPathBackup.Items.Add(folderBrowserDialog1.SelectedPath);
            }
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.FullMessage());
        }
    }

    /// <summary>
    /// After confirmation, clears every backup-progress setting and saves it. The flags become
    /// false, the dates DateTime.MinValue and the last differential size zero. The confirmation
    /// text describes this as triggering a new master backup at the next schedule.
    /// </summary>
    private void btnReactiveMaster_Click(object sender, EventArgs e)
    {
        var result = MessageBox.Show("As novas configurações realizadas podem afetar o correto funcionamento e o agendamento do backup.\nTem certeza que deseja " +
                                      @"REATIVAR a geração de um novo BACKUP MESTRE no próximo agendamento?",
            backupBase.NameApp_BM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        if (result != DialogResult.Yes)
        {
            return;
        }
        SettingFileStatic.Config_Bkp_TransferFiles = false;
        SettingFileStatic.Config_Bkp_MadeDailyBackup = false;
        SettingFileStatic.Config_Bkp_MadeMasterBackup = false;
        SettingFileStatic.Config_Bkp_Initialized = false;
        SettingFileStatic.Config_Bkp_LastBackupMaster = DateTime.MinValue;
        SettingFileStatic.Config_Bkp_LastBackupSchedule = DateTime.MinValue;
        SettingFileStatic.Config_Bkp_NextBackupSchedule = DateTime.MinValue;
        SettingFileStatic.Config_Bkp_DateLastUpload = DateTime.MinValue;
        SettingFileStatic.Config_Bkp_SizeLastDiff = decimal.Zero;
        SettingFile_Save(enum_ServiceOrApp.Service_Backup);

        // The extra notice is shown only when cloud upload is active.
        if (SettingFileStatic.Config_Bkp_ActiveCloud)
        {
            MessageBox.Show(@"Um novo BACKUP MESTRE será gerado e enviado para as nuvens" +
                            "\nInicialize um novo backup manualmente ou feche o sistema" +
                            "\npara que o serviço do TSBM realize esta tarefa." +
                            "\n\nVocê pode acompanhar o andamento pelo log de eventos do Windows.",
                backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
        if (!treatmentsDatabase.IsHasSQLServerInstalled())
        {
            MessageBox.Show(@"Sistema de Backup não localizou o SQL Server instalado nesta máquina." +
                            "\nNão é possível salvar as informações.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        // Saving happens only after validation, which already includes the user's Yes.
        if (ValidateFormFields())
        {
            SaveInformationBackupConfigurations();
            // A failed save has shown its error and left the system not configured.
            if (!SettingFileStatic.Config_Bkp_ConfiguredSystem)
                return;

            // The company labels are refreshed from the settings after the save.
            lblCompanyName.Text = SettingFileStatic.Config_Bkp_CompanyName;
            lblCompanyCNPJ.Text = SettingFileStatic.Config_Bkp_CompanyCnpj;

            MessageBox.Show(@"Configurações salva com sucesso!" +
                            "\nAs novas configurações só serão aplicadas após a execução do próximo backup agendado.",
                backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// A manual upload needs SQL Server and cloud upload enabled in the settings.
    /// </summary>
    private void btnUpload_Click(object sender, EventArgs e)
    {
        if (!treatmentsDatabase.IsHasSQLServerInstalled())
        {
            MessageBox.Show(@"Sistema de Backup não localizou o SQL Server instalado nesta máquina." +
                            "\nNão é possível realizaro upload de arquivos.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        if (!SettingFileStatic.Config_Bkp_ActiveCloud)
        {
            MessageBox.Show(@"O TSBM não está configurado para enviar backup para as nuvens" +
                            "\nConsulte o gerente de suporte para verificação e autorização para ativar." +
                            "\nCaso positivo, acesse a aba 'Gerenciar Nuvem' e ative o envio para as nuvens.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        DBBackupOrUploadActivity = true;

        ShowStatusMessage(tipoMensagemEnum.UploadEmAndamento);
        System.Threading.Thread.Sleep(500);
        ShowStatusMessage(tipoMensagemEnum.IniciandoBackup);
        // The last-upload date is cleared and persisted before the upload task starts.
        SettingFileStatic.Config_Bkp_DateLastUpload = DateTime.MinValue;
        SettingFile_Save(enum_ServiceOrApp.Service_Backup);

        IsProcessing = true;
        // Same pattern as the backup handler: IsProcessing blocks closing until
        // SendFilesToCloud(false) returns or throws.
        Task.Run(() =>
        {
            try
            {
                backupBase.SendFilesToCloud(false);
            }
            catch (Exception exception)
            {
                BeginInvoke(new Action(() => MessageBox.Show(exception.FullMessage())));
            }
            finally
            {
                IsProcessing = false;
            }
        });
    }

    private void Button1_Click(object sender, EventArgs e)
    {
        // The integrity check runs synchronously on the UI thread with repair type None, and its
        // returned text is shown. DBMaintenanceActivity is raised only around the call.
        if (string.IsNullOrEmpty(cbDatabaseList.Text)) return;
        DBMaintenanceActivity = true;
        MessageBox.Show(treatmentsDatabase.CheckDataBase(cbDatabaseList.Text, Microsoft.SqlServer.Management.Smo.RepairType.None), @"Concluído", MessageBoxButtons.OK, MessageBoxIcon.Information);
        DBMaintenanceActivity = false;
    }

    private void Button2_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(cbDatabaseList.Text)) return;
        // Same check with AllowDataLoss, behind an extra warning that needs a Yes.
        var result = MessageBox.Show(@"ATENÇÃO AO EXECUTAR ESSE PROCEDIMENTO PODE OCORRER PERDA DE DADOS, EXECUTE ESSE PROCEDIMENTO SOMENTE EM ULTIMO CASO!!" +
                                      "\nDESEJA REALMENTE CONTINUAR?", @"ATENÇÃO", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (result != DialogResult.Yes)
            return;
        DBMaintenanceActivity = true;
        MessageBox.Show(treatmentsDatabase.CheckDataBase(cbDatabaseList.Text, Microsoft.SqlServer.Management.Smo.RepairType.AllowDataLoss), @"Concluído", MessageBoxButtons.OK, MessageBoxIcon.Information);
        DBMaintenanceActivity = false;
    }

    private void Button3_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(cbDatabaseList.Text)) return;
        DBMaintenanceActivity = true;
        // Same check with repair type Rebuild.
        MessageBox.Show(treatmentsDatabase.CheckDataBase(cbDatabaseList.Text, Microsoft.SqlServer.Management.Smo.RepairType.Rebuild), @"Concluído", MessageBoxButtons.OK, MessageBoxIcon.Information);
        DBMaintenanceActivity = false;
    }

    private void Button4_Click(object sender, EventArgs e)
    {
        // No database selection is needed here; RearrangingIndex takes no name and its details go
        // to the log, as the message says.
        DBMaintenanceActivity = true;
        treatmentsDatabase.RearrangingIndex();
        MessageBox.Show(@"Procedimento concluído. Consulte o log para mais detalhes.", @"Concluido", MessageBoxButtons.OK, MessageBoxIcon.Information);
        DBMaintenanceActivity = false;
    }

    private void Button5_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(cbDatabaseList.Text)) return;
        DBMaintenanceActivity = true;
        // ShrinkDB receives backupBase along with the selected database name.
        treatmentsDatabase.ShrinkDB(cbDatabaseList.Text, backupBase);
        MessageBox.Show(@"Procedimento concluído.", @"Concluido", MessageBoxButtons.OK, MessageBoxIcon.Information);
        DBMaintenanceActivity = false;
    }

    private void Button6_Click(object sender, EventArgs e)
    {
        // The button stays disabled while the synchronous FreeSqlMemory call runs.
        Button6.Enabled = false;
        treatmentsDatabase.FreeSqlMemory();
        Button6.Enabled = true;
    }

    private void cbDriverLetter_Click(object sender, EventArgs e)
    {
        // The drive list is rebuilt on each click, so newly attached drives appear; clearing the
        // items also drops the current selection.
        cbDriverLetter.Items.Clear();

        foreach (var letter in treatmentsFiles.GetDrivesLetters())
        {
            cbDriverLetter.Items.Add(letter);
        }
    }

    private void Main_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Closing is refused while a backup or upload task runs. Otherwise a Yes clears
        // Config_Bkp_Initialized and saves it before the form closes, and a No cancels the close.
        if (IsProcessing)
        {
            MessageBox.Show(@"Não é possível fechar o Backup Manager enquanto é realizado o backup.", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Information);
            e.Cancel = true;
        }
        else
        {
            var result = MessageBox.Show(@"Tem certeza que deseja sair do Backup Manager?", backupBase.NameApp_BM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                SettingFileStatic.Config_Bkp_Initialized = false;
                SettingFile_Save(enum_ServiceOrApp.Service_Backup);
            }
            else
            {
                e.Cancel = true;
            }
        }
    }

    private void rbDias_CheckedChanged(object sender, EventArgs e)
    {
        // CheckedChanged fires on both check and uncheck, so this handler also runs when the
        // option is being cleared. It loads the stored day count and sets the unit label.
        txtTextoNovoMestre.Text = @"dias";
        nuValorNovoMestre.Text = SettingFileStatic.Config_Bkp_MasterBackupEveryDay.ToString();
    }

    private void rbFixedHour_CheckedChanged(object sender, EventArgs e)
    {
        // The fixed-hour box is editable only while its mode is selected.
        txtFixedHour.Enabled = rbFixedHour.Checked;
    }

    private void rbInterval_CheckedChanged(object sender, EventArgs e)
    {
        // The interval box is editable only while its mode is selected.
        txtInterval.Enabled = rbInterval.Checked;
    }

    private void rbPercentage_CheckedChanged(object sender, EventArgs e)
    {
        // Shows the stored percentage and sets the unit label; like the day option, this also runs
        // on uncheck.
        txtTextoNovoMestre.Text = @"%";
        nuValorNovoMestre.Text = SettingFileStatic.Config_Bkp_PercentageMadeMasterBackup.ToString();
    }

    private void tbManutencao_Enter(object sender, EventArgs e)
    {
        // The database list is reloaded from the server each time the maintenance tab is entered.
        cbDatabaseList.Items.Clear();

        foreach (var text in treatmentsDatabase.GetDatabaseList(SettingFileStatic.Cred_ServerName, SettingFileStatic.Cred_User, SettingFileStatic.Cred_Password))
        {
            cbDatabaseList.Items.Add(text);
        }
    }

    private void txtEmail1_Leave(object sender, EventArgs e)
    {
        // Only the first e-mail box is checked when it loses focus. An empty value is allowed, and
        // an invalid one shows a warning and takes the focus back.
        if (!ValidateEmail(txtEmail1.Text) && !string.IsNullOrEmpty(txtEmail1.Text))
        {
            MessageBox.Show(@"É necessário informar um e-mail válido!", backupBase.NameApp_BM, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            txtEmail1.Focus();
        }
    }
}
