/*
 * Seeds employees with an encrypted password, a security level and seven daily hour masks, then
 * drives the Login dialog through its private controls by reflection. It checks the user's id,
 * name and level on success, the error-provider text on refusal, the saved last-login time, the
 * forced password change, profile-based resource permission and an audit entry written by
 * Rastreamento. All tests of the class share one fixture database, so each test creates its users
 * under names of its own.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Tests;
using Xunit;

namespace FenteDex.Admin.Security.Tests
{
    /// <summary>
    /// The back-office login (020) against the admin database on the stand-in SQL Server. The dialog is
    /// driven as the user does: user name and password typed, then "Efetuar login" (runs under xvfb).
    /// </summary>
    public class LoginTests : IClassFixture<TechAdminDb>
    {
        /// <summary>
        /// One leading X, then 24 characters, given to every day column: with NoHours a standard
        /// user is refused at the current hour, while the administrator still logs in.
        /// </summary>
        static readonly string AllHours = "X" + new string('1', 24), NoHours = "X" + new string('0', 24);

        /// <summary>
        /// Inserts an employee with its login row and returns the generated C003_ID; the password
        /// is stored already encrypted by EncryptionEngine, which is the form the dialog compares
        /// against.
        /// </summary>
        static int Employee(string user, string password, TsSecurityLevel level, string hours, bool disabled = false, int? profile = null)
        {
            using (var db = new DBModel_TechAdmin())
            {
                // Group 1 is added only once because the database lives for the whole class, and a
                // second row with the same key would fail.
                if (!db.C004_GruposDeRelacionamento.Any())
                    db.C004_GruposDeRelacionamento.Add(new C004_GruposDeRelacionamento { C004_ID = 1, C004_Descricao = "Funcionários" });
                var c003 = new C003_EntidadesDeRelacionamentos
                {
                    C003_Nome = "Funcionário " + user, C003_DataCadastro = DateTime.Today, C003_IsFuncionario = true, C004_ID = 1,
                    C009_SobreLogin = new C009_SobreLogin
                    {
                        C009_Usuario = user, C009_Senha = new EncryptionEngine().Encrypt(password), C009_Nivel = (short)level,
                        C009_IsDesativado = disabled, C046_ID = profile,
                        C009_Horario_D1 = hours, C009_Horario_D2 = hours, C009_Horario_D3 = hours, C009_Horario_D4 = hours,
                        C009_Horario_D5 = hours, C009_Horario_D6 = hours, C009_Horario_D7 = hours
                    }
                };
                db.C003_EntidadesDeRelacionamentos.Add(c003);
                db.SaveChanges();
                return c003.C003_ID;
            }
        }

        /// <summary>
        /// Reads a private designer field by its name; if the control is renamed, GetField returns
        /// null and the call throws.
        /// </summary>
        static T Field<T>(Login login, string name) => (T)typeof(Login).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(login);

        /// <summary>Types the user and password and presses "Efetuar login"; returns the error shown, if any.</summary>
        static string TryLogin(Login login, string user, string password)
        {
            // Show is needed first: Button.PerformClick raises Click only when the button can be
            // selected, which requires it to be visible.
            login.Show();
            Field<Control>(login, "txtUsuario").Text = user;
            Field<Control>(login, "txtSenha").Text = password;
            Field<Button>(login, "btnEfetuarLogin").PerformClick();
            var errors = Field<ErrorProvider>(login, "errorProvider1");
            // Both messages are joined, so an empty string means neither field got an error.
            return errors.GetError(Field<Control>(login, "txtUsuario")) + errors.GetError(Field<Control>(login, "txtSenha"));
        }

        [Fact]
        public void An_employee_logs_in_with_the_right_password_and_the_login_time_is_saved()
        {
            var id = Employee("maria", "s3nha", TsSecurityLevel.UsuárioPadrão, AllHours);
            using (var login = new Login())
            {
                Assert.Equal("", TryLogin(login, "maria", "s3nha"));
                Assert.Equal(id, login.UserId);
                Assert.Equal("Funcionário maria", login.UserName);
                Assert.Equal(TsSecurityLevel.UsuárioPadrão, login.UserSecurityLevel);
            }
            // A new context reads the row back from the database, which shows the dialog saved the
            // last-login time.
            using (var db = new DBModel_TechAdmin())
                Assert.NotNull(db.C009_SobreLogin.Single(c => c.C003_ID == id).C009_DataHoraUltimoLogin);
        }

        /// <summary>
        /// Each row gives the stored user, the name typed, the password typed, the disabled flag,
        /// whether the hours allow now, and the expected message. The name paula has no account, so
        /// that row is not found.
        /// </summary>
        [Theory]
        [InlineData("joao", "joao", "errada", false, true, "Senha informada não confere!")]
        [InlineData("pedro", "pedro", "s3nha", true, true, "Usuário informado encontra-se desativado!")]
        [InlineData("ana", "ana", "s3nha", false, false, "Usuário não possui permissão para efetuar login no sistema no horário atual!")]
        [InlineData("paulo", "paula", "s3nha", false, true, "Usuário informado não localizado!")]
        public void A_login_is_refused_with_the_reason(string user, string typed, string password, bool disabled, bool anyHour, string reason)
        {
            Employee(user, "s3nha", TsSecurityLevel.UsuárioPadrão, anyHour ? AllHours : NoHours, disabled);
            using (var login = new Login())
            {
                Assert.Equal(reason, TryLogin(login, typed, password));
                // A refused login leaves UserId at 0.
                Assert.Equal(0, login.UserId);
            }
        }

        [Fact]
        public void The_administrator_level_logs_in_outside_the_work_hours()
        {
            var id = Employee("chefe", "s3nha", TsSecurityLevel.Administrador, NoHours);
            using (var login = new Login())
            {
                Assert.Equal("", TryLogin(login, "chefe", "s3nha"));
                Assert.Equal(id, login.UserId);
            }
        }

        [Fact]
        public void A_forced_password_change_keeps_the_dialog_open_while_the_new_password_is_not_saved()
        {
            var id = Employee("rita", "s3nha", TsSecurityLevel.UsuárioPadrão, AllHours);
            using (var db = new DBModel_TechAdmin())
            {
                // The must-change flag is saved in a context of its own before the dialog reads
                // it.
                db.C009_SobreLogin.Single(c => c.C003_ID == id).C009_IsDeveUsuarioAlterarSenhaProximoLogon = true;
                db.SaveChanges();
            }
            using (var login = new Login())
            {
                Assert.Equal("", TryLogin(login, "rita", "s3nha"));
                // With no new password entered, the change button is expected to keep the dialog
                // shown.
                Field<Button>(login, "btnAlterarSenha").PerformClick();
                Assert.True(login.Visible);
            }
        }

        [Fact]
        public void A_resource_is_allowed_only_to_the_profiles_linked_to_it()
        {
            var allowed = Guid.NewGuid();
            var other = Guid.NewGuid();
            int profile;
            using (var db = new DBModel_TechAdmin())
            {
                var suporte = new C046_PerfisDeUsuarios { C046_Nome = "Suporte" };
                // Only allowed is linked to the profile through R019; other exists but is
                // unlinked, and IsHasPermission takes the Guid in string form.
                suporte.R019_C046xC045_Filhos.Add(new R019_C046xC045 { C045_RecursosTechAdmin = new C045_RecursosTechAdmin { C045_ID = allowed, C045_Descricao = "Titulos" } });
                db.C046_PerfisDeUsuarios.Add(suporte);
                db.C045_RecursosTechAdmin.Add(new C045_RecursosTechAdmin { C045_ID = other, C045_Descricao = "Versoes" });
                db.SaveChanges();
                profile = suporte.C046_ID;
            }
            Employee("suporte", "s3nha", TsSecurityLevel.UsuárioSuporte, AllHours, profile: profile);
            using (var login = new Login())
            {
                Assert.Equal("", TryLogin(login, "suporte", "s3nha"));
                Assert.True(login.IsHasPermission(allowed.ToString()));
                Assert.False(login.IsHasPermission(other.ToString()));
            }
        }

        [Fact]
        public void An_audit_entry_is_recorded_for_the_operation()
        {
            var id = Employee("audit", "s3nha", TsSecurityLevel.UsuárioPadrão, AllHours);
            // The entry is expected to be an alteration rather than an insertion, with Janela de
            // Login as its origin when Rastreamento.Login is passed.
            Rastreamento.Gravar(id, "Realizada alteração de senha de login!", Rastreamento.Login, Rastreamento.Rastreio.Alteracao);
            using (var db = new DBModel_TechAdmin())
            {
                var entry = db.S002_Auditoria.Single(a => a.C003_ID == id);
                Assert.True(entry.S002_IsAlteracao);
                Assert.False(entry.S002_IsInsercao);
                Assert.Equal("Janela de Login", entry.S002_Origem);
            }
        }
    }
}
