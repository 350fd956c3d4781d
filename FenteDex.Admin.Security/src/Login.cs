/*
 * Shows a modal login dialog that checks a typed user name and password against the login table
 * and then exposes the logged-in user's id, name, security level and flags to other code. Logon
 * clears the previous user fields, runs ShowDialog and reports success through IsCancel, which
 * only DoLogin sets to false. Both panels share one area, and DialogType switches between them, so
 * the same three buttons serve login and password change. A forced change at login moves to the
 * change panel and disables Cancel until the new password is saved. After login, IsHasPermission
 * checks a resource id against profile rows in the database, while IsUserGotPermission checks a
 * tag against a fixed table of security levels.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Dapper;
using DevComponents.DotNetBar;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Admin.FrameworkAdmin.Library.ErrorManager;
using FenteDex.Admin.Security.Properties;

namespace FenteDex.Admin.Security
{
    /// <summary>
    /// A single instance can run Logon more than once. Logon resets the password box, UserName and
    /// UserId before each showing, but IsAdministrador, IsPodeConferir and UserSecurityLevel keep
    /// their earlier values until a new successful login overwrites them.
    /// </summary>
    public sealed class Login : Office2007Form
    {
        /// <summary>
        /// These are the controls built in InitializeComponent. groupPanel1 holds the login fields
        /// and groupPanel2 holds the change fields, and the three buttons sit below both panels.
        /// </summary>
        private ButtonX btnEfetuarLogin;
        private ButtonX btnAlterarSenha;
        private ButtonX btnCancelar;
        private ErrorProvider errorProvider1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private System.Windows.Forms.Label label5;
        private FrameworkAdmin.UI.TSTextBox txtAlterarSenha_Senha;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private FrameworkAdmin.UI.TSTextBox txtAlterarSenha_SenhaLembrete;
        private FrameworkAdmin.UI.TSTextBox txtAlterarSenha_Usuario;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private FrameworkAdmin.UI.TSTextBox txtSenha;
        private FrameworkAdmin.UI.TSTextBox txtUsuario;
        /// <summary>
        /// The field starts at Login to match the designer, where groupPanel2 is created hidden.
        /// The DialogType setter does not run at construction, so the starting layout comes from
        /// InitializeComponent alone.
        /// </summary>
        private dialogTypeEnum _dialogType = dialogTypeEnum.Login;
        /// <summary>
        /// DoLogin takes this from the user's profile, and it is false when the login row has no
        /// profile. It is a different flag from the Administrador security level. DoLogin uses it
        /// to skip the hour check, and IsHasPermission uses it to skip the query.
        /// </summary>
        public bool IsAdministrador { get; private set; } = false;
        /// <summary>
        /// This starts as true, so closing the dialog without a successful login counts as a
        /// cancel.
        /// </summary>
        private bool IsCancel { get; set; } = true;
        /// <summary>
        /// DoLogin copies this from C009_IsPodeConferir for callers to read. This class never reads
        /// it.
        /// </summary>
        public bool IsPodeConferir { get; set; } = false;
        /// <summary>
        /// This starts at Administrador until a login assigns the real level, so
        /// IsUserGotPermission grants everything before the first login.
        /// </summary>
        private TsSecurityLevel _userSecurityLevel = TsSecurityLevel.Administrador;
        /// <summary>
        /// The ErrorProvider is registered with this container, so Dispose releases it along with
        /// the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Upgrade copies user settings from a previous installation of the app. The flag keeps
        /// this from running on every start.
        /// </summary>
        public Login()
        {
            InitializeComponent();
            //---
            if (Settings.Default.UpgradeRequired)
            {
                Settings.Default.Upgrade();
                Settings.Default.UpgradeRequired = false;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// All panel switching goes through this setter. Assigning the value it already holds still
        /// runs the setter again, which clears errors and moves the focus.
        /// </summary>
        private dialogTypeEnum DialogType
        {
            get => _dialogType;
            // The two panels occupy the same area, so exactly one is visible at a time. Leaving
            // change mode wipes the new password and reminder so they are not reused later.
            set
            {
                _dialogType = value;
                // This drops any error icons left from the other mode before the new panel
                // appears.
                errorProvider1.Clear();
                groupPanel1.Visible = value == dialogTypeEnum.Login;
                groupPanel2.Visible = !groupPanel1.Visible;
                // The login button is hidden in change mode because btnAlterarSenha becomes the
                // confirm button there.
                btnEfetuarLogin.Visible = groupPanel1.Visible;
                //---
                btnAlterarSenha.Text = "&" + (value == dialogTypeEnum.ChangePassword ?
                                         "Confirmar" : "Alterar senha") + "...";
                //---
                if (value == dialogTypeEnum.ChangePassword)
                    txtAlterarSenha_Senha.Focus();
                else
                {
                    txtAlterarSenha_Senha.Clear();
                    txtAlterarSenha_SenhaLembrete.Clear();
                    txtSenha.Focus();
                }
            }
        }

        /// <summary>
        /// This is the employee id (C003_ID), not the login row id. IsHasPermission filters the
        /// login table by C003_ID using this value, and Logon resets it to 0.
        /// </summary>
        public int UserId { get; private set; }
        public string UserName { get; private set; }

        /// <summary>
        /// DoLogin casts this from C009_Nivel. Logon does not reset it, so it keeps the previous
        /// login's level until a new login succeeds.
        /// </summary>
        public TsSecurityLevel UserSecurityLevel
        {
            get => _userSecurityLevel;
            private set => _userSecurityLevel = value;
        }

        /// <summary>
        /// The button handlers only forward to the private methods, so the logic for each action
        /// lives in one place.
        /// </summary>
        private void btnAlterarSenha_Click(object sender, EventArgs e)
        {
            ChangePassword();
        }

        /// <summary>
        /// The form's CancelButton is btnCancelar, so pressing Escape clicks this button and
        /// reaches this handler as well.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void btnEfetuarLogin_Click(object sender, EventArgs e)
        {
            DoLogin();
        }

        /// <summary>
        /// This runs each time the form gets focus, not only on first display. Because txtUsuario
        /// is bound to the saved Login_UserName, a remembered name sends the cursor straight to the
        /// password box.
        /// </summary>
        private void Login_Activated(object sender, EventArgs e)
        {
            if (txtUsuario.Text != string.Empty)
                txtSenha.Focus();
        }

        /// <summary>
        /// In change mode Cancel only returns to the login panel. Only in login mode does it mark
        /// the dialog as cancelled and close it.
        /// </summary>
        private void Cancel()
        {
            if (DialogType == dialogTypeEnum.ChangePassword)
                DialogType = dialogTypeEnum.Login;
            else
            {
                IsCancel = true;
                // Hiding a form shown with ShowDialog ends the modal loop, so Logon resumes and
                // reads IsCancel.
                Hide();
            }
        }

        /// <summary>
        /// In change mode the button confirms the new password, and otherwise it opens the change
        /// panel. When Cancel is disabled, the password change was forced at login, so a successful
        /// save also closes the dialog.
        /// </summary>
        private void ChangePassword()
        {
            // The wait cursor covers the database round trip in either branch.
            Cursor = Cursors.WaitCursor;
            //---
            if (DialogType == dialogTypeEnum.ChangePassword)
            {
                // This leaves DialogType at ChangePassword when validation or the save fails. It
                // becomes Login only after SetUserData has saved.
                ChangePassword_PersistDB();

                // For example, a failed save keeps DialogType at ChangePassword, so the dialog
                // stays open. A forced change that saves returns to Login while Cancel is
                // disabled, so the dialog hides and Logon reports success.
                if (!btnCancelar.Enabled && DialogType == dialogTypeEnum.Login)
                    Hide();
            }
            else
                ChangePassword_SetupGUI();
            // The cursor is reset outside any finally block. Both callees catch exceptions from
            // their database work themselves.
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Saves the new password and reminder for the user named in the login field. It refuses a
        /// new password equal to the text still in the login password field.
        /// </summary>
        private void ChangePassword_PersistDB()
        {
            // Nothing is validated or saved unless the mandatory fields are filled in.
            if (!txtAlterarSenha_Usuario.IsAnyMandatoryFieldEmpty())
            {
                try
                {
                    //prepara para alterar a senha.
                    using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                    {
                        // The lookup reads txtUsuario, not the read-only change-panel box. Both
                        // boxes are bound to the same Login_UserName setting, so they show the
                        // same name.
                        C009_SobreLogin c009 = GetUserData(db);
                        // Earlier errors are cleared so that only the result of this attempt is
                        // marked.
                        errorProvider1.Clear();
                        //---
                        if (c009 == null)
                            errorProvider1.SetError(txtAlterarSenha_Usuario, "Usuario informado não localizado!");
                        //---
                        else if (txtSenha.Text == txtAlterarSenha_Senha.Text)
                            errorProvider1.SetError(txtAlterarSenha_Senha, "Senha informada não confere!");
                        //---
                        else
                        {
                            // Saving also clears the forced-change flag, so the next login goes
                            // straight through.
                            SetUserData(db, c009);
                            // Switching back to Login clears the new password and reminder boxes
                            // and focuses txtSenha. ChangePassword also reads this value as the
                            // sign that the save succeeded.
                            DialogType = dialogTypeEnum.Login;
                            //---
                            Rastreamento.Gravar(c009.C003_ID, "Realizada alteração de senha de login!", "Janela de Login", Rastreamento.Rastreio.Alteracao);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The ErrorManager is created for this one exception and disposed once the
                    // message has been shown.
                    using (ErrorManager err = new ErrorManager(ex))
                    {
                        err.ShowError();
                    }
                }
            }
        }

        /// <summary>
        /// Checks the user and current password before showing the change panel. A disabled user,
        /// an empty password, a user not allowed to change passwords, or a wrong password each keep
        /// the dialog in login mode.
        /// </summary>
        private void ChangePassword_SetupGUI()
        {
            //tem que estar preenchido.
            if (string.IsNullOrEmpty(txtUsuario.Text) || string.IsNullOrWhiteSpace(txtUsuario.Text))
                errorProvider1.SetError(txtUsuario, txtUsuario.MandatoryFillMessage);
            //---
            else
            {
                try
                {
                    //prepara para alterar a senha.
                    using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                    {
                        // The typed password is encrypted and compared as text with the stored
                        // C009_Senha, so nothing is ever decrypted. A match means the two
                        // encrypted strings are equal.
                        EncryptionEngine ee_old = new EncryptionEngine();
                        // A missing user gives null here, and the first branch below handles it
                        // before any property is read.
                        C009_SobreLogin c009 = GetUserData(db);
                        //---
                        if (c009 == null)
                            errorProvider1.SetError(txtUsuario, "Usuário informado não localizado!");
                        //---
                        else if (c009.C009_IsDesativado)
                            errorProvider1.SetError(txtUsuario, "Usuário informado encontra-se desativado!");
                        //---
                        else if (string.IsNullOrEmpty(txtSenha.Text) || string.IsNullOrWhiteSpace(txtSenha.Text))
                            errorProvider1.SetError(txtSenha, txtSenha.MandatoryFillMessage);
                        //---
                        else if (c009.C009_IsNaoPodeAlterarSenha)
                            errorProvider1.SetError(txtUsuario, "Usuário não tem permissão para alterar a senha de acesso!");
                        //---
                        else if (ee_old.Encrypt(txtSenha.Text) != c009.C009_Senha)
                            errorProvider1.SetError(txtSenha, "Senha informada não confere!");
                        //---
                        else
                            DialogType = dialogTypeEnum.ChangePassword;
                    }
                }
                catch (Exception ex)
                {
                    using (ErrorManager err = new ErrorManager(ex))
                    {
                        err.ShowError();
                    }
                }
            }
        }

        /// <summary>
        /// Every check runs in a fixed order and stops at the first failure, setting an error on
        /// the field involved. The dialog hides only when all checks pass and no forced password
        /// change is pending.
        /// </summary>
        private void DoLogin()
        {
            //tem que estar preenchido.
            if (string.IsNullOrEmpty(txtUsuario.Text) || string.IsNullOrWhiteSpace(txtUsuario.Text))
                errorProvider1.SetError(txtUsuario, txtUsuario.MandatoryFillMessage);
            //---
            else
            {
                try
                {
                    // This cursor is set only after the user field has passed the empty check.
                    Cursor = Cursors.WaitCursor;

                    //efetua o login.
                    using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                    {
                        // Login uses the same encrypt-and-compare method as
                        // ChangePassword_SetupGUI, so a password saved by SetUserData passes here
                        // on the next login.
                        EncryptionEngine ee = new EncryptionEngine();
                        C009_SobreLogin c009 = GetUserData(db);
                        //---
                        if (c009 == null)
                            errorProvider1.SetError(txtUsuario, "Usuário informado não localizado!");
                        //---
                        else if (c009.C009_IsDesativado)
                            errorProvider1.SetError(txtUsuario, "Usuário informado encontra-se desativado!");
                        //---
                        else if (string.IsNullOrEmpty(txtSenha.Text) || string.IsNullOrWhiteSpace(txtSenha.Text))
                            errorProvider1.SetError(txtSenha, txtSenha.MandatoryFillMessage);
                        //---
                        else if (ee.Encrypt(txtSenha.Text) != c009.C009_Senha)
                            errorProvider1.SetError(txtSenha, "Senha informada não confere!");
                        //---
                        else
                        {
                            //seleciona os dados do funcionario.
                            C003_EntidadesDeRelacionamentos c003 = GetEmployeeData(db, c009.C003_ID);
                            //---
                            IsAdministrador = c009.C046_PerfisDeUsuarios?.C046_IsAdministrador ?? false;
                            // Both flags are assigned before the employee checks below, so they
                            // keep these values even when a later check refuses the login.
                            IsPodeConferir = c009.C009_IsPodeConferir;

                            //verifica se o usuario logado é realmente um funcionario.
                            if (!c003.C003_IsFuncionario)
                                errorProvider1.SetError(txtUsuario, "Usuário informado não esta autorizado a acessar este módulo!");

                            //verifica se o funcionario esta desativado.
                            else if (c003.C003_IsDesativado)
                                errorProvider1.SetError(txtUsuario, "Funcionário informado encontra-se desativado!");
                            
                            //validacao de horario
                            else if (!IsAdministrador && !IsWorkHour(c009))
                                errorProvider1.SetError(txtUsuario, "Usuário não possui permissão para efetuar login no sistema no horário atual!");

                            //efetua o login.
                            else
                            {
                                // All checks have passed at this point, so errors left from
                                // earlier failed attempts are removed.
                                errorProvider1.Clear();
                                // IsCancel is cleared before the forced-change branch, so Logon
                                // reports success even when the dialog closes after the password
                                // change.
                                IsCancel = false;
                                // The name and id come from the employee row, while the level
                                // comes from the login row.
                                UserName = c003.C003_Nome;
                                UserId = c003.C003_ID;
                                // The stored number is cast directly to TsSecurityLevel, so the
                                // numbers stored in the database must match the enum's numeric
                                // values.
                                UserSecurityLevel = (TsSecurityLevel)c009.C009_Nivel;

                                //verifica se o login e um aniversariante e exibe uma mensagem na tela indicando isto.
                                ShowHappyBirthdayMessage(db, c009.C003_ID);

                                //salva o ultimo horario de login do funcionario no banco de dados e encerra a dialog.
                                SaveLastDateTimeLogin(db, c009.C009_ID); 

                                //exige a troca da senha no proximo acesso.
                                if (c009.C009_IsDeveUsuarioAlterarSenhaProximoLogon)
                                {
                                    // The same typed name and password are checked again, and the
                                    // user's flag against changing passwords is also checked. If
                                    // that flag is set, the dialog stays on the login panel with
                                    // that error shown.
                                    ChangePassword_SetupGUI();
                                    // Cancel is disabled so that ChangePassword hides the dialog
                                    // after a successful save. Until then the user cannot back out
                                    // to the login panel.
                                    btnCancelar.Enabled = false;
                                }
                                else
                                    Hide();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    using (ErrorManager err = new ErrorManager(ex))
                    {
                        err.ShowError();
                    }
                }
                finally
                {
                    // The cursor is reset here because the WaitCursor is set inside the try block,
                    // after the empty-user check.
                    Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// The row is loaded again by id and updated through the same context, so the change is
        /// saved in that context.
        /// </summary>
        private void SaveLastDateTimeLogin(DBModel_TechAdmin db, int C009_ID)
        {
            // The id comes from the row DoLogin has just read, so a match is expected.
            C009_SobreLogin c009 = db.C009_SobreLogin.FirstOrDefault(a => a.C009_ID == C009_ID);

            // The time is written as local time, the same clock IsWorkHour reads.
            c009.C009_DataHoraUltimoLogin = DateTime.Now;
            // Only changes tracked by this context are written, which here means the new
            // last-login time.
            db.SaveChanges();
        }

        /// <summary>
        /// Dapper fills only the four selected columns, so any other property on the returned
        /// entity keeps its default value.
        /// </summary>
        private C003_EntidadesDeRelacionamentos GetEmployeeData(DBModel_TechAdmin db,
                                                                int employeeId)
        {
            // On SQL Server, WITH (NOLOCK) reads without taking shared locks, so the query does
            // not wait on writers and can see uncommitted data.
            string sql = "SELECT a.C003_ID,a.C003_IsDesativado,a.C003_IsFuncionario,a.C003_Nome " +
                         "FROM [C003_EntidadesDeRelacionamentos] a WITH (NOLOCK) " +
                         "WHERE (a.C003_ID = @employeeId)";

            // Dapper maps the returned columns to properties by name and takes @employeeId from
            // the anonymous object's property of the same name. It returns null when no row
            // matches.
            return db.Database.Connection.QueryFirstOrDefault<C003_EntidadesDeRelacionamentos>(sql, new { employeeId });
        }

        /// <summary>
        /// Matches the user name exactly as typed. If no row matches, the result is null, which
        /// every caller checks first.
        /// </summary>
        private C009_SobreLogin GetUserData(DBModel_TechAdmin db)
        {
            // Entity Framework turns this into SQL, so whether case matters in the comparison
            // depends on the database column's collation. The text box value is read when the
            // query runs.
            return db.C009_SobreLogin.FirstOrDefault(a => a.C009_Usuario == txtUsuario.Text);
        }

        /// <summary>
        /// Returns whether the current hour falls inside this user's access window for today. Users
        /// at the Administrador level always pass without their schedule being read.
        /// </summary>
        private bool IsWorkHour(C009_SobreLogin c009)
        {
            // The result starts as allowed, so only the schedule branch below can refuse access.
            bool res = true;

            // This checks the level stored in the login row. DoLogin has already skipped this
            // method for users whose profile flag IsAdministrador is set.
            if ((TsSecurityLevel)c009.C009_Nivel != TsSecurityLevel.Administrador)
            {
                // The hour is 0 to 23 in local time and is used directly as a character index into
                // the day's schedule string.
                int currentHour = DateTime.Now.Hour;
                // Every DayOfWeek value has a case below, so the switch always replaces this empty
                // value.
                string workHour = "";

                // Sunday maps to field D1 and Saturday to D7, so each stored schedule is numbered
                // from Sunday.
                switch (DateTime.Now.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        workHour = c009.C009_Horario_D1;
                        break;

                    case DayOfWeek.Monday:
                        workHour = c009.C009_Horario_D2;
                        break;

                    case DayOfWeek.Tuesday:
                        workHour = c009.C009_Horario_D3;
                        break;

                    case DayOfWeek.Wednesday:
                        workHour = c009.C009_Horario_D4;
                        break;

                    case DayOfWeek.Thursday:
                        workHour = c009.C009_Horario_D5;
                        break;

                    case DayOfWeek.Friday:
                        workHour = c009.C009_Horario_D6;
                        break;

                    case DayOfWeek.Saturday:
                        workHour = c009.C009_Horario_D7;
                        break;
                }

                //remove o texto do dia da semana da string.
                workHour = workHour.Substring(1);

                //verifica se na hora atual o acesso e permitido 
                //e retorna true se o valor atual da hora for '1'.
                res = workHour.Substring(currentHour, 1) == "1";
            }

            // For example, with the schedule "X000000001111111100000000" read at 14:00, the
            // leading character is dropped, and index 14 of what remains is "1", so access is
            // allowed. The schedule needs at least 25 characters: one leading character followed
            // by one flag per hour.
            return res;
        }

        /// <summary>
        /// This writes the new password and reminder into the row that ChangePassword_PersistDB
        /// loaded through the same context.
        /// </summary>
        private void SetUserData(DBModel_TechAdmin db, C009_SobreLogin c009)
        {
            // The new password is encrypted the same way DoLogin and ChangePassword_SetupGUI
            // encrypt the password they check.
            EncryptionEngine ee = new EncryptionEngine();

            //faz as atribuicoes para alterar a senha do usuario.
            c009.C009_Senha = ee.Encrypt(txtAlterarSenha_Senha.Text);
            // The reminder is stored as typed, without encryption.
            c009.C009_SenhaLembrete = txtAlterarSenha_SenhaLembrete.Text;
            // Clearing this flag stops DoLogin from sending the user to the change panel on the
            // next login.
            c009.C009_IsDeveUsuarioAlterarSenhaProximoLogon = false;
            //---
            db.Entry(c009).State = System.Data.Entity.EntityState.Modified;
            // Marking the entry as Modified makes Entity Framework update every mapped column of
            // the row, not only the three assigned above.
            db.SaveChanges();
        }

        /// <summary>
        /// Only month and day are compared, so the year of birth does not matter. An employee with
        /// no row here gets a null record, both comparisons are false, and no message is shown.
        /// </summary>
        private void ShowHappyBirthdayMessage(DBModel_TechAdmin db, int employeeId)
        {
            string sql = "SELECT a.C010_DataNascimento FROM [C010_SobreFuncionarios] a WITH (NOLOCK) " +
                         "WHERE (a.C003_ID = @employeeId)";

            // Only the birth date column is selected. For example, someone born on 15 March sees
            // the message on any 15 March, whatever the year.
            C010_SobreFuncionarios c010 = db.Database.Connection.QueryFirstOrDefault
                                                <C010_SobreFuncionarios>(sql, new { employeeId });

            if ((c010?.C010_DataNascimento.Month == DateTime.Now.Month) &&
                (c010?.C010_DataNascimento.Day == DateTime.Now.Day))
                MessageBox.Show(this, "Hoje é um dia muito especial e a FenteDex quer desejar" +
                                      " a você um FELIZ ANIVERSÁRIO repleto de saúde, paz, harmonia" +
                                      " no lar, dinheiro no bolso e BOAS FESTAS!!!",
                                "Feliz aniversário!!", MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Grants access to administrators and to an empty or blank resource id. Otherwise access
        /// requires at least one row linking the user's profile to the resource. A database error
        /// is shown and the result stays false.
        /// </summary>
        public bool IsHasPermission(string resourceId)
        {
            bool res = false;

            if ((IsAdministrador) || (string.IsNullOrEmpty(resourceId)) ||
                (string.IsNullOrWhiteSpace(resourceId)))
                res = true;
            else
            {
                try
                {
                    // The WHERE clause tests b.C045_ID, so login rows with no matching link have a
                    // null there and are filtered out. Only links between the user's profile and
                    // the resource count. For example, a profile linked to resource "R1" makes
                    // IsHasPermission("R1") return true.
                    using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                    {
                        //faz a montagem da consulta sql para verificar se o ID do usuario informado
                        //pode acessar o recurso solicitado.
                        string sql = "SELECT b.C045_ID FROM [C009_SobreLogin] a WITH (NOLOCK) LEFT JOIN [R019_C046xC045] " +
                                     "b WITH (NOLOCK) ON a.C046_ID = b.C046_ID WHERE " +
                                     "(a.C003_ID = @UserId) AND " +
                                     "(b.C045_ID = @resourceId)";

                        // UserId comes from the last successful login, so the result is false
                        // before any login.
                        res = db.Database.Connection.Query(sql, new { UserId, resourceId }).Any();
                    }
                }
                catch (Exception ex)
                {
                    using (ErrorManager err = new ErrorManager(ex))
                    {
                        err.ShowError();
                    }
                }
            }

            // A blank id or an administrator returns true without any database access.
            return res;
        }

        /// <summary>
        /// The management levels and the tag "Administrador" always pass. Every other tag must
        /// appear in the switch below with the current level listed, and unknown tags are refused.
        /// </summary>
        public bool IsUserGotPermission(string tag)
        {
            // Before any login the level is still Administrador, so every tag passes.
            if ((UserSecurityLevel == TsSecurityLevel.Administrador) ||
                (UserSecurityLevel == TsSecurityLevel.GerenteFinanceiro) ||
                (UserSecurityLevel == TsSecurityLevel.Diretoria) ||
                (UserSecurityLevel == TsSecurityLevel.GerenteDesenvolvimento) ||
                (UserSecurityLevel == TsSecurityLevel.GerenteSuporte) ||
                (tag == "Administrador"))
                return true;
            else
            {
                bool result = false;

                // C# compares case labels with exact, case-sensitive string equality, so spelling
                // and accents in the tag must match exactly. A null tag matches no case and falls
                // to default.
                switch (tag)
                {
                    #region Privilégios do UsuárioAvançado, UsuárioPadrão, UsuárioFinanceiro, UsuárioFinanceiroAvançado, UsuárioSuporte
                    case "Fichário de Bandeiras TEF":
                    case "Bancos":
                    case "Contas Bancárias":
                    case "Fichário de Produtos e Serviços de Clientes":
                    case "Fichário de versão de produtos e serviços de clientes":
                    case "Clientes Inadimplentes":
                        // For example, UsuárioPadrão passes for "Bancos". The same level asking
                        // for "Grupos de Entidades" gets false and sees the refusal message.
                        result =
                        (UserSecurityLevel == TsSecurityLevel.UsuárioAvançado) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioPadrão) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiro) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiroAvançado) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioSuporte);
                        break;
                    #endregion

                    #region Privilégios do UsuárioAvançado, UsuárioFinanceiro, UsuárioFinanceiroAvançado
                    case "Grupos de Entidades":
                        result =
                        (UserSecurityLevel == TsSecurityLevel.UsuárioAvançado) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiro) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiroAvançado);
                        break;
                    #endregion

                    #region Privilégios do UsuárioFinanceiro, UsuárioFinanceiroAvançado
                    // C# does not allow the same case label twice in one switch, so each tag
                    // belongs to exactly one group. Changing who may use a tag means editing that
                    // tag's one group.
                    case "SobDemanda":
                    case "Renegociação":
                    case "BaixaManual":
                    case "BaixaAutomatica":
                    case "ConfirmaçãoRegistro":
                    case "ArquivoRemessa":
                    case "Gerenciador de Titulos":
                    case "Relatorios":
                    case "NF Serviços Emitidas":
                    case "Fichário de Parceiros":
                    case "Fichário de Funcionários":
                    case "Fichário de Fornecedores":
                    case "Fichário de Planos de Contas":
                    case "Indexadores Financeiros":
                    case "Clientes - Lista para Cobrança Bancária":
                    case "Clientes - Lista para Cobrança da Taxa de Renovação Contratual Anual":
                    case "Clientes - Lista para Desconto de Títulos":
                    case "Clientes - Aniversariantes":
                    case "Clientes - Dados para Contato":
                    case "Clientes - Para Impressão de NF de Serviços":
                    case "Clientes - Softwares Utilizados":
                    case "Adicionar um titulo":
                    case "Faturar um titulo":
                    case "Relatório de Renovacoes no periodo":
                    case "Relatório de titulos manuais no periodo":
                    case "Financeiro":
                    case "Fichario de abastecimentos":
                    case "Fichário de Vistórias":
                    case "Fichário de Revisões":
                    case "Fichário de Multas":
                    case "Fichário Controle de Veiculos":
                    case "Fichário de Arquivo Morto de Clientes":
                    case "Fichário de Veículos":
                    case "Produtos":
                    case "Unidades de Medida":
                        result =
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiro) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiroAvançado);
                        break;
                    #endregion

                    #region Privilégios do UsuárioDesenvolvimento
                    case "Fichário de Sobre Portal":
                    case "Desenvolvedor":
                        // Only the development level passes here. The management levels have
                        // already passed at the top of the method.
                        result =
                        (UserSecurityLevel == TsSecurityLevel.UsuárioDesenvolvimento);
                        break;
                    #endregion

                    #region Privilégios do UsuárioAvançado, UsuárioPadrão, UsuárioFinanceiro, UsuárioFinanceiroAvançado, UsuárioDesenvolvimento, UsuárioSuporte
                    case "Unidades de Federação":
                    case "Municípios":
                    case "Status":
                    case "Fichário de Clientes":
                    case "Monitoramento Cloud Backup Manager":
                    case "Pagamentos Pendentes":
                    case "Fichario de Ligações":
                        result =
                        (UserSecurityLevel == TsSecurityLevel.UsuárioAvançado) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioPadrão) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiro) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiroAvançado) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioDesenvolvimento) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioSuporte);
                        break;
                    #endregion

                    #region Privilégios da Diretoria, GerenteSuporte
                    case "Fichário de Versões":
                    case "Gerenciador de atendimentos remotos":
                        result =
                        (UserSecurityLevel == TsSecurityLevel.Diretoria) ||
                        (UserSecurityLevel == TsSecurityLevel.GerenteSuporte);
                        break;
                    #endregion

                    #region Privilégios do UsuárioDesenvolvimento, UsuárioSuporte
                    case "Fichário de Autorização Dispositivos":
                        result =
                        (UserSecurityLevel == TsSecurityLevel.UsuárioDesenvolvimento) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioSuporte);
                        break;
                    #endregion

                    #region Privilégios do UsuárioAvançado, UsuárioFinanceiro, UsuárioDesenvolvimento, UsuárioFinanceiroAvançado, UsuárioSuporte
                    case "Monitoramento Backup Manager":
                    case "Monitoramento Portal":
                    case "Alterar":
                    case "Movimentações no Período - Contas a Receber":
                        result =
                        (UserSecurityLevel == TsSecurityLevel.UsuárioAvançado) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiro) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioDesenvolvimento) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiroAvançado) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioSuporte);
                        break;
                    #endregion

                    #region Privilégios do UsuárioFinanceiro, UsuárioDesenvolvimento, UsuárioFinanceiroAvançado
                    case "Novo":
                    case "Softwares Comercializados":
                    case "Remessa de Cartões Identifid":
                    case "Cartao Identifid":
                    case "Cartões IdentFID":
                    case "Fichário de Holding":
                        result =
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiro) ||
                        (UserSecurityLevel == TsSecurityLevel.UsuárioDesenvolvimento) ||
                          (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiroAvançado);
                        break;
                    #endregion

                    #region Privilégios do UsuárioSuporte
                    // Only UsuárioSuporte passes these tags, apart from the levels that passed at
                    // the top of the method.
                    case "Ativação":
                    case "Fichário de Solicitação de Desenvolvimento":
                        result =
                        (UserSecurityLevel == TsSecurityLevel.UsuárioSuporte);
                        break;
                    #endregion

                    #region Privilégios do UsuárioFinanceiroAvançado
                    case "Cliente - Ativar":
                    case "Cliente - Desativar":
                    case "Cliente - Adimplente":
                    case "Cliente - Inadimplente":
                    case "Cliente - Excluir":
                    case "Funcionário - Ativar":
                    case "Funcionário - Desativar":
                    case "Funcionário - Excluir":
                    case "GerenciadorTitulos_Alterar":
                        // This is the narrowest group: of the levels that reach the switch, only
                        // UsuárioFinanceiroAvançado passes.
                        result =
                        (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiroAvançado);
                        break;
                    #endregion

                    #region Privilégios do UsuárioFinanceiro, UsuárioFinanceiroAvançado, GerenteFinanceiro
                    // This tag is spelled differently from "Financeiro" above. The two are
                    // separate cases, and callers must pass the exact text.
                    case "Finaceiro":
                        result =
                          (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiro) ||
                          (UserSecurityLevel == TsSecurityLevel.UsuárioFinanceiroAvançado) ||
                          (UserSecurityLevel == TsSecurityLevel.GerenteFinanceiro);
                        break;
                    #endregion

                    #region Privilégios da Diretoria, GerenteSuporte
                    case "Registros de Clientes":
                        result =
                         (UserSecurityLevel == TsSecurityLevel.Diretoria) ||
                         (UserSecurityLevel == TsSecurityLevel.GerenteSuporte);
                        break;
                    #endregion

                    // A tag that is not listed is refused with the message below, whatever the
                    // user's level.
                    default:
                        result = false;
                        break;
                }

                // A refusal shows a message box as a side effect, so each denied call prompts the
                // user.
                if (!result)
                    MessageBox.Show("Você não possui privilégios suficientes para acessar este recurso!",
                                    "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // The message box has already closed by the time false is returned, because
                // MessageBox.Show blocks until the user dismisses it.
                return result;
            }
        }

        /// <summary>
        /// The settings are reloaded so a user name typed in an earlier cancelled attempt is
        /// dropped. They are saved only on success, which keeps the bound user name for the next
        /// session. Returns true only when a login completed.
        /// </summary>
        public bool Logon()
        {
            // Reload replaces in-memory settings with the stored values, and the bound user-name
            // boxes follow that change.
            Settings.Default.Reload();
            //---
            txtSenha.Text = UserName = string.Empty;
            // UserId is reset so that a cancelled dialog does not leave the previous user's id
            // set. IsHasPermission uses this id in its query.
            UserId = 0;
            //---
            ShowDialog();
            //---
            if (!IsCancel)
                Settings.Default.Save();
            //---
            return !IsCancel;
        }

        /// <summary>
        /// This is the standard WinForms disposal pattern. It releases the components container and
        /// then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both user-name boxes are bound to Login_UserName with OnPropertyChanged. Typing in
        /// txtUsuario writes the setting at once, and the read-only change-panel box follows, which
        /// ChangePassword_PersistDB relies on.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
            btnEfetuarLogin = new ButtonX();
            btnAlterarSenha = new ButtonX();
            btnCancelar = new ButtonX();
            errorProvider1 = new ErrorProvider(components);
            groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            txtSenha = new FrameworkAdmin.UI.TSTextBox();
            txtUsuario = new FrameworkAdmin.UI.TSTextBox();
            groupPanel2 = new DevComponents.DotNetBar.Controls.GroupPanel();
            label5 = new System.Windows.Forms.Label();
            txtAlterarSenha_Senha = new FrameworkAdmin.UI.TSTextBox();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            txtAlterarSenha_SenhaLembrete = new FrameworkAdmin.UI.TSTextBox();
            txtAlterarSenha_Usuario = new FrameworkAdmin.UI.TSTextBox();
            ((System.ComponentModel.ISupportInitialize)errorProvider1).BeginInit();
            groupPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            groupPanel2.SuspendLayout();
            SuspendLayout();
            //
            // btnEfetuarLogin
            //
            btnEfetuarLogin.AccessibleRole = AccessibleRole.PushButton;
            btnEfetuarLogin.Location = new System.Drawing.Point(90, 155);
            btnEfetuarLogin.Name = "btnEfetuarLogin";
            btnEfetuarLogin.Size = new System.Drawing.Size(92, 23);
            btnEfetuarLogin.TabIndex = 2;
            btnEfetuarLogin.Text = "&Efetuar login";
            btnEfetuarLogin.Click += new EventHandler(btnEfetuarLogin_Click);
            //
            // btnAlterarSenha
            //
            btnAlterarSenha.AccessibleRole = AccessibleRole.PushButton;
            btnAlterarSenha.Location = new System.Drawing.Point(188, 155);
            btnAlterarSenha.Name = "btnAlterarSenha";
            btnAlterarSenha.Size = new System.Drawing.Size(92, 23);
            btnAlterarSenha.TabIndex = 3;
            btnAlterarSenha.Text = "&Alterar senha...";
            btnAlterarSenha.Click += new EventHandler(btnAlterarSenha_Click);
            //
            // btnCancelar
            //
            btnCancelar.AccessibleRole = AccessibleRole.PushButton;
            btnCancelar.DialogResult = DialogResult.None;
            btnCancelar.Location = new System.Drawing.Point(286, 155);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new System.Drawing.Size(92, 23);
            btnCancelar.TabIndex = 4;
            btnCancelar.Text = "Cancelar";
            btnCancelar.Click += new EventHandler(btnCancelar_Click);
            //
            // errorProvider1
            //
            errorProvider1.ContainerControl = this;
            //
            // groupPanel1
            //
            groupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            groupPanel1.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            groupPanel1.Controls.Add(pictureBox1);
            groupPanel1.Controls.Add(label2);
            groupPanel1.Controls.Add(label1);
            groupPanel1.Controls.Add(txtSenha);
            groupPanel1.Controls.Add(txtUsuario);
            groupPanel1.DisabledBackColor = System.Drawing.Color.Empty;
            groupPanel1.Location = new System.Drawing.Point(1, 9);
            groupPanel1.Name = "groupPanel1";
            groupPanel1.Size = new System.Drawing.Size(377, 140);
            groupPanel1.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            groupPanel1.Style.BackColorGradientAngle = 90;
            groupPanel1.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
            groupPanel1.Style.BorderBottom = eStyleBorderType.Solid;
            groupPanel1.Style.BorderBottomWidth = 1;
            groupPanel1.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
            groupPanel1.Style.BorderLeft = eStyleBorderType.Solid;
            groupPanel1.Style.BorderLeftWidth = 1;
            groupPanel1.Style.BorderRight = eStyleBorderType.Solid;
            groupPanel1.Style.BorderRightWidth = 1;
            groupPanel1.Style.BorderTop = eStyleBorderType.Solid;
            groupPanel1.Style.BorderTopWidth = 1;
            groupPanel1.Style.CornerDiameter = 4;
            groupPanel1.Style.CornerType = eCornerType.Rounded;
            groupPanel1.Style.TextAlignment = eStyleTextAlignment.Center;
            groupPanel1.Style.TextColorSchemePart = eColorSchemePart.PanelText;
            groupPanel1.Style.TextLineAlignment = eStyleTextAlignment.Near;
            groupPanel1.StyleMouseDown.CornerType = eCornerType.Square;
            groupPanel1.StyleMouseOver.CornerType = eCornerType.Square;
            groupPanel1.TabIndex = 0;
            //
            // pictureBox1
            //
            pictureBox1.BackColor = System.Drawing.Color.Transparent;
            pictureBox1.Image = (System.Drawing.Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new System.Drawing.Point(39, 20);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(32, 32);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 13;
            pictureBox1.TabStop = false;
            //
            // label2
            //
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Location = new System.Drawing.Point(107, 82);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(51, 13);
            label2.TabIndex = 2;
            label2.Text = "&Senha (*)";
            //
            // label1
            //
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Location = new System.Drawing.Point(107, 49);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(100, 13);
            label1.TabIndex = 0;
            label1.Text = "&Nome de usuário (*)";
            //
            // txtSenha
            //
            txtSenha.AllowBeginEmptys = false;
            txtSenha.AllowDecimals = true;
            txtSenha.AllowDuplicateEmptys = false;
            txtSenha.AllowEndEmptys = false;
            txtSenha.AllowNegativeNumbers = false;
            txtSenha.AllowSpecialSymbols = true;
            txtSenha.AutoEnter = true;
            txtSenha.AutoNavigate = true;
            txtSenha.AutoSelect = true;
            txtSenha.AutoTab = false;
            txtSenha.DefaultText = "";
            txtSenha.EditMask = "";
            txtSenha.FocusForeColor = System.Drawing.Color.DarkRed;
            txtSenha.FocusLabel = label2;
            txtSenha.FocusLabelBold = false;
            txtSenha.FocusLabelForeColor = System.Drawing.Color.Blue;
            txtSenha.FocusLabelUnderline = true;
            txtSenha.Format = FrameworkAdmin.UI.TSTextBox.TSTextBoxFormatType.None;
            txtSenha.Location = new System.Drawing.Point(210, 82);
            txtSenha.MandatoryFill = true;
            txtSenha.MandatoryFillFlag = " (*)";
            txtSenha.MandatoryFillMessage = "Você precisa informar a senha!";
            txtSenha.MaxLength = 20;
            txtSenha.Name = "txtSenha";
            txtSenha.NumbersOfDecimals = 2;
            txtSenha.PasswordChar = '*';
            txtSenha.Size = new System.Drawing.Size(100, 20);
            txtSenha.TabIndex = 3;
            txtSenha.ValueBounds = FrameworkAdmin.UI.TSTextBox.TSTextBoxValueBounds.None;
            txtSenha.ValueBoundsMax = "";
            txtSenha.ValueBoundsMin = "";
            //
            // txtUsuario
            //
            txtUsuario.AllowBeginEmptys = false;
            txtUsuario.AllowDecimals = true;
            txtUsuario.AllowDuplicateEmptys = false;
            txtUsuario.AllowEndEmptys = false;
            txtUsuario.AllowNegativeNumbers = false;
            txtUsuario.AllowSpecialSymbols = true;
            txtUsuario.AutoEnter = true;
            txtUsuario.AutoNavigate = true;
            txtUsuario.AutoSelect = true;
            txtUsuario.AutoTab = false;
            txtUsuario.DataBindings.Add(new System.Windows.Forms.Binding("Text", Settings.Default, "Login_UserName", true, DataSourceUpdateMode.OnPropertyChanged));
            txtUsuario.DefaultText = "";
            txtUsuario.EditMask = "";
            txtUsuario.FocusForeColor = System.Drawing.Color.DarkRed;
            txtUsuario.FocusLabel = label1;
            txtUsuario.FocusLabelBold = false;
            txtUsuario.FocusLabelForeColor = System.Drawing.Color.Blue;
            txtUsuario.FocusLabelUnderline = true;
            txtUsuario.Format = FrameworkAdmin.UI.TSTextBox.TSTextBoxFormatType.None;
            txtUsuario.Location = new System.Drawing.Point(210, 49);
            txtUsuario.MandatoryFill = true;
            txtUsuario.MandatoryFillFlag = " (*)";
            txtUsuario.MandatoryFillMessage = "Você precisa informar o nome do usuário!";
            txtUsuario.MaxLength = 15;
            txtUsuario.Name = "txtUsuario";
            txtUsuario.NumbersOfDecimals = 2;
            txtUsuario.Size = new System.Drawing.Size(100, 20);
            txtUsuario.TabIndex = 1;
            txtUsuario.Text = Settings.Default.Login_UserName;
            txtUsuario.ValueBounds = FrameworkAdmin.UI.TSTextBox.TSTextBoxValueBounds.None;
            txtUsuario.ValueBoundsMax = "";
            txtUsuario.ValueBoundsMin = "";
            //
            // groupPanel2
            //
            groupPanel2.CanvasColor = System.Drawing.SystemColors.Control;
            groupPanel2.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            groupPanel2.Controls.Add(label5);
            groupPanel2.Controls.Add(txtAlterarSenha_Senha);
            groupPanel2.Controls.Add(label3);
            groupPanel2.Controls.Add(label4);
            groupPanel2.Controls.Add(txtAlterarSenha_SenhaLembrete);
            groupPanel2.Controls.Add(txtAlterarSenha_Usuario);
            groupPanel2.DisabledBackColor = System.Drawing.Color.Empty;
            groupPanel2.Location = new System.Drawing.Point(1, 9);
            groupPanel2.Name = "groupPanel2";
            groupPanel2.Size = new System.Drawing.Size(377, 140);
            groupPanel2.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            groupPanel2.Style.BackColorGradientAngle = 90;
            groupPanel2.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
            groupPanel2.Style.BorderBottom = eStyleBorderType.Solid;
            groupPanel2.Style.BorderBottomWidth = 1;
            groupPanel2.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
            groupPanel2.Style.BorderLeft = eStyleBorderType.Solid;
            groupPanel2.Style.BorderLeftWidth = 1;
            groupPanel2.Style.BorderRight = eStyleBorderType.Solid;
            groupPanel2.Style.BorderRightWidth = 1;
            groupPanel2.Style.BorderTop = eStyleBorderType.Solid;
            groupPanel2.Style.BorderTopWidth = 1;
            groupPanel2.Style.CornerDiameter = 4;
            groupPanel2.Style.CornerType = eCornerType.Rounded;
            groupPanel2.Style.TextAlignment = eStyleTextAlignment.Center;
            groupPanel2.Style.TextColorSchemePart = eColorSchemePart.PanelText;
            groupPanel2.Style.TextLineAlignment = eStyleTextAlignment.Near;
            groupPanel2.StyleMouseDown.CornerType = eCornerType.Square;
            groupPanel2.StyleMouseOver.CornerType = eCornerType.Square;
            groupPanel2.TabIndex = 1;
            groupPanel2.Visible = false;
            //
            // label5
            //
            label5.AutoSize = true;
            label5.BackColor = System.Drawing.Color.Transparent;
            label5.Location = new System.Drawing.Point(40, 57);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(80, 13);
            label5.TabIndex = 2;
            label5.Text = "&Nova Senha (*)";
            //
            // txtAlterarSenha_Senha
            //
            txtAlterarSenha_Senha.AllowBeginEmptys = false;
            txtAlterarSenha_Senha.AllowDecimals = true;
            txtAlterarSenha_Senha.AllowDuplicateEmptys = false;
            txtAlterarSenha_Senha.AllowEndEmptys = false;
            txtAlterarSenha_Senha.AllowNegativeNumbers = false;
            txtAlterarSenha_Senha.AllowSpecialSymbols = true;
            txtAlterarSenha_Senha.AutoEnter = true;
            txtAlterarSenha_Senha.AutoNavigate = true;
            txtAlterarSenha_Senha.AutoSelect = true;
            txtAlterarSenha_Senha.AutoTab = false;
            txtAlterarSenha_Senha.DefaultText = "";
            txtAlterarSenha_Senha.EditMask = "";
            txtAlterarSenha_Senha.FocusForeColor = System.Drawing.Color.DarkRed;
            txtAlterarSenha_Senha.FocusLabel = label5;
            txtAlterarSenha_Senha.FocusLabelBold = false;
            txtAlterarSenha_Senha.FocusLabelForeColor = System.Drawing.Color.Blue;
            txtAlterarSenha_Senha.FocusLabelUnderline = true;
            txtAlterarSenha_Senha.Format = FrameworkAdmin.UI.TSTextBox.TSTextBoxFormatType.None;
            txtAlterarSenha_Senha.Location = new System.Drawing.Point(143, 57);
            txtAlterarSenha_Senha.MandatoryFill = true;
            txtAlterarSenha_Senha.MandatoryFillFlag = " (*)";
            txtAlterarSenha_Senha.MandatoryFillMessage = "Este campo não pode ficar vazio!";
            txtAlterarSenha_Senha.MaxLength = 20;
            txtAlterarSenha_Senha.Name = "txtAlterarSenha_Senha";
            txtAlterarSenha_Senha.NumbersOfDecimals = 2;
            txtAlterarSenha_Senha.PasswordChar = '*';
            txtAlterarSenha_Senha.Size = new System.Drawing.Size(100, 20);
            txtAlterarSenha_Senha.TabIndex = 3;
            txtAlterarSenha_Senha.ValueBounds = FrameworkAdmin.UI.TSTextBox.TSTextBoxValueBounds.None;
            txtAlterarSenha_Senha.ValueBoundsMax = "";
            txtAlterarSenha_Senha.ValueBoundsMin = "";
            //
            // label3
            //
            label3.AutoSize = true;
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.Location = new System.Drawing.Point(40, 91);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(64, 13);
            label3.TabIndex = 4;
            label3.Text = "&Lembrete (*)";
            //
            // label4
            //
            label4.AutoSize = true;
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.Location = new System.Drawing.Point(40, 23);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(100, 13);
            label4.TabIndex = 0;
            label4.Text = "&Nome de usuário (*)";
            //
            // txtAlterarSenha_SenhaLembrete
            //
            txtAlterarSenha_SenhaLembrete.AllowBeginEmptys = false;
            txtAlterarSenha_SenhaLembrete.AllowDecimals = true;
            txtAlterarSenha_SenhaLembrete.AllowDuplicateEmptys = false;
            txtAlterarSenha_SenhaLembrete.AllowEndEmptys = false;
            txtAlterarSenha_SenhaLembrete.AllowNegativeNumbers = false;
            txtAlterarSenha_SenhaLembrete.AllowSpecialSymbols = true;
            txtAlterarSenha_SenhaLembrete.AutoEnter = true;
            txtAlterarSenha_SenhaLembrete.AutoNavigate = true;
            txtAlterarSenha_SenhaLembrete.AutoSelect = true;
            txtAlterarSenha_SenhaLembrete.AutoTab = false;
            txtAlterarSenha_SenhaLembrete.DefaultText = "";
            txtAlterarSenha_SenhaLembrete.EditMask = "";
            txtAlterarSenha_SenhaLembrete.FocusForeColor = System.Drawing.Color.DarkRed;
            txtAlterarSenha_SenhaLembrete.FocusLabel = label3;
            txtAlterarSenha_SenhaLembrete.FocusLabelBold = false;
            txtAlterarSenha_SenhaLembrete.FocusLabelForeColor = System.Drawing.Color.Blue;
            txtAlterarSenha_SenhaLembrete.FocusLabelUnderline = true;
            txtAlterarSenha_SenhaLembrete.Format = FrameworkAdmin.UI.TSTextBox.TSTextBoxFormatType.None;
            txtAlterarSenha_SenhaLembrete.Location = new System.Drawing.Point(143, 91);
            txtAlterarSenha_SenhaLembrete.MandatoryFill = true;
            txtAlterarSenha_SenhaLembrete.MandatoryFillFlag = " (*)";
            txtAlterarSenha_SenhaLembrete.MandatoryFillMessage = "Este campo não pode ficar vazio!";
            txtAlterarSenha_SenhaLembrete.MaxLength = 50;
            txtAlterarSenha_SenhaLembrete.Name = "txtAlterarSenha_SenhaLembrete";
            txtAlterarSenha_SenhaLembrete.NumbersOfDecimals = 2;
            txtAlterarSenha_SenhaLembrete.Size = new System.Drawing.Size(188, 20);
            txtAlterarSenha_SenhaLembrete.TabIndex = 5;
            txtAlterarSenha_SenhaLembrete.ValueBounds = FrameworkAdmin.UI.TSTextBox.TSTextBoxValueBounds.None;
            txtAlterarSenha_SenhaLembrete.ValueBoundsMax = "";
            txtAlterarSenha_SenhaLembrete.ValueBoundsMin = "";
            //
            // txtAlterarSenha_Usuario
            //
            txtAlterarSenha_Usuario.AllowBeginEmptys = false;
            txtAlterarSenha_Usuario.AllowDecimals = true;
            txtAlterarSenha_Usuario.AllowDuplicateEmptys = false;
            txtAlterarSenha_Usuario.AllowEndEmptys = false;
            txtAlterarSenha_Usuario.AllowNegativeNumbers = false;
            txtAlterarSenha_Usuario.AllowSpecialSymbols = true;
            txtAlterarSenha_Usuario.AutoEnter = true;
            txtAlterarSenha_Usuario.AutoNavigate = true;
            txtAlterarSenha_Usuario.AutoSelect = true;
            txtAlterarSenha_Usuario.AutoTab = false;
            txtAlterarSenha_Usuario.DataBindings.Add(new System.Windows.Forms.Binding("Text", Settings.Default, "Login_UserName", true, DataSourceUpdateMode.OnPropertyChanged));
            txtAlterarSenha_Usuario.DefaultText = "";
            txtAlterarSenha_Usuario.EditMask = "";
            txtAlterarSenha_Usuario.FocusForeColor = System.Drawing.Color.DarkRed;
            txtAlterarSenha_Usuario.FocusLabel = label4;
            txtAlterarSenha_Usuario.FocusLabelBold = false;
            txtAlterarSenha_Usuario.FocusLabelForeColor = System.Drawing.Color.Blue;
            txtAlterarSenha_Usuario.FocusLabelUnderline = true;
            txtAlterarSenha_Usuario.Format = FrameworkAdmin.UI.TSTextBox.TSTextBoxFormatType.None;
            txtAlterarSenha_Usuario.Location = new System.Drawing.Point(143, 23);
            txtAlterarSenha_Usuario.MandatoryFill = true;
            txtAlterarSenha_Usuario.MandatoryFillFlag = " (*)";
            txtAlterarSenha_Usuario.MandatoryFillMessage = "Este campo não pode ficar vazio!";
            txtAlterarSenha_Usuario.MaxLength = 14;
            txtAlterarSenha_Usuario.Name = "txtAlterarSenha_Usuario";
            txtAlterarSenha_Usuario.NumbersOfDecimals = 2;
            txtAlterarSenha_Usuario.ReadOnly = true;
            txtAlterarSenha_Usuario.Size = new System.Drawing.Size(100, 20);
            txtAlterarSenha_Usuario.TabIndex = 1;
            txtAlterarSenha_Usuario.Text = Settings.Default.Login_UserName;
            txtAlterarSenha_Usuario.ValueBounds = FrameworkAdmin.UI.TSTextBox.TSTextBoxValueBounds.None;
            txtAlterarSenha_Usuario.ValueBoundsMax = "";
            txtAlterarSenha_Usuario.ValueBoundsMin = "";
            //
            // Login
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancelar;
            ClientSize = new System.Drawing.Size(378, 178);
            Controls.Add(groupPanel1);
            Controls.Add(btnCancelar);
            Controls.Add(btnAlterarSenha);
            Controls.Add(btnEfetuarLogin);
            Controls.Add(groupPanel2);
            DoubleBuffered = true;
            EnableGlass = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(394, 217);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(394, 217);
            Name = "Login";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Efetuar login no sistema";
            Activated += new EventHandler(Login_Activated);
            ((System.ComponentModel.ISupportInitialize)errorProvider1).EndInit();
            groupPanel1.ResumeLayout(false);
            groupPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            groupPanel2.ResumeLayout(false);
            groupPanel2.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// The numeric values must stay distinct, because the setter and every caller compare
        /// against these members.
        /// </summary>
        private enum dialogTypeEnum
        {
            /// <summary>
            /// ChangePassword is 0, so default(dialogTypeEnum) would mean change mode. The backing
            /// field is therefore set to Login explicitly.
            /// </summary>
            ChangePassword = 0,
            Login = 1
        }
    }
}
