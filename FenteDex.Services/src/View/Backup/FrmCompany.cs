/*
 * Collects a company name and CNPJ for the backup service and stores them in the shared settings.
 * OK validates both fields, writes them to BaseController.SettingFileStatic, saves the backup
 * service's settings file and closes. Leaving the CNPJ box with an invalid value warns and
 * refocuses it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Services.Backup.Communication;

namespace FenteDex.Services.View.Backup;

public partial class FrmCompany : Form
{
    private readonly BackupBase _backup;

    public FrmCompany()
    {
        InitializeComponent();
        // The readonly field is always null here, so a new BackupBase is created; this form uses
        // it only for message box titles.
        _backup ??= new BackupBase();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(txtName.Text) || !txtCnpj.Text.Replace(",", ".").IsCNPJ())
        {
            MessageBox.Show("É obrigatório o preenchimento de todos os campos!", _backup.NameApp_BM, MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            return;
        }
        BaseController.SettingFileStatic.Config_Bkp_CompanyName = txtName.Text;
        // Commas become periods, the same normalization used when the value was checked on leaving
        // the field.
        BaseController.SettingFileStatic.Config_Bkp_CompanyCnpj = txtCnpj.Text.Replace(",", ".");
        BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);
        // Close raises FormClosing, whose emptiness check passes because both fields were
        // validated above.
        Close();
    }

    private void txtCnpj_Leave(object sender, EventArgs e)
    {
        if (!txtCnpj.Text.Replace(",", ".").IsCNPJ())
        {
            MessageBox.Show("O CNPJ preenchido é inválido!", _backup.NameApp_BM, MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            txtCnpj.Focus();
        }
    }

    private void Company_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Closing is cancelled while either field is empty, so the dialog cannot be dismissed,
        // even from the title bar, until both are filled.
        if (!string.IsNullOrEmpty(txtName.Text) && txtCnpj.Text.Any(char.IsLetterOrDigit)) return;
        // This check needs only one letter or digit in the CNPJ box, not a value that passes
        // IsCNPJ.
        MessageBox.Show("É obrigatório o preenchimento de todos os campos!", _backup.NameApp_BM, MessageBoxButtons.OK,
            MessageBoxIcon.Information);
        e.Cancel = true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }
}
