/*
 * Runs a four-page wizard that lists unpaid receivable titles without a slip for one competence
 * month, lets the user check them in a grid and passes the checked ones to BoletoAdmin.GeraTitulos
 * inside one database transaction. Entering the parameters page fills the account and month
 * combos. Entering the list page runs FillGrid, which stores the rows in _titulos and binds them
 * to the grid, and leaving it writes a count and total summary. Finish reloads the checked titles
 * by id, saves, commits and closes. The folder text, combo values, _titulos and the grid's checked
 * rows are the state passed between pages, and handlers that query the database each open their
 * own short-lived context.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Janus.Windows.GridEX;

using FenteDex.Admin.Bases;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library.ErrorManager;
using FenteDex.Admin.Security;
using FenteDex.Admin.Transacoes.Properties;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    /// <summary>
    /// The wizard control fills the whole fixed-size form, and its page events, wired in
    /// InitializeComponent, drive every step.
    /// </summary>
    public class WArquivoRemessa_Auto : Form
    {
        /// <summary>
        /// All rows found by the last FillGrid run and bound to the grid. It is null until the list
        /// page is first entered and is replaced on each entry, and its count and total give the
        /// "of N" side of the summary.
        /// </summary>
        private System.Collections.Generic.List<Titulo_Arquivo> _titulos;

        private readonly Login _login;

        private Wizard wizard1;
        private WizardPage wizardPage_Info;
        /// <summary>
        /// Checked is bound to a Settings value with OnPropertyChanged, so the in-memory setting
        /// follows the box at once while saving waits for a successful Finish.
        /// </summary>
        private CheckBox chkEsconderBoasVindas;
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private WizardPage wizardPage_Arquivo;
        private Label labelArquivo;
        private WizardPage wizardPage_Resumo;
        private Button buttonSelecaoArquivo;
        private TextBox textBoxPastaAProcessar;
        private WizardPage wizardPage_Lista;
        /// <summary>
        /// The grid's checked rows are the selection that TitulosSelecionados, the summary and
        /// Finish all read.
        /// </summary>
        private GridEX gridEX_Titulos;
        private FolderBrowserDialog folderBrowserDialog;
        private Label labelInfo_Concluir;
        private Label label5;
        /// <summary>
        /// Holds the "MM/yyyy" strings built on the parameters page; FillGrid parses its Text by
        /// character position.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.MultiColumnComboBox cbCompetencia;
        private Label label4;
        /// <summary>
        /// Its SelectedValue must parse as an int account id, both when the selection changes and
        /// on Finish.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.MultiColumnComboBox cbContaBancaria;
        private Label labelUltimoNumeroRemessa;
        private Label labelUltimoNossoNumero;
        private IContainer components = null;

        public WArquivoRemessa_Auto(Login login)
        {
            InitializeComponent();

            _login = login;
        }

        /// <summary>
        /// Evaluated again from the grid's checked rows on every access. Callers that read it
        /// several times query the grid each time.
        /// </summary>
        private System.Collections.Generic.List<Titulo_Arquivo> TitulosSelecionados => gridEX_Titulos.GetCheckedRows().Select(x => x.DataRow).ToList().Cast<Titulo_Arquivo>().ToList();

        /// <summary>
        /// Wired to Load. The folder comes from TitulosAdmin.Get_Path for the remessa kind, and
        /// because the text box is disabled this is the only place the folder is set, so every
        /// later check and the open-folder button use this value.
        /// </summary>
        private void WBaixaDeTitulos_Auto_Load(object sender, System.EventArgs e)
        {
            textBoxPastaAProcessar.Text = TitulosAdmin.Get_Path(TitulosAdmin.EnumPath.remessa, true);

            // When the user has chosen to hide the welcome page, the wizard opens straight on the
            // parameters page.
            if (chkEsconderBoasVindas.Checked)
                wizard1.SelectedPage = wizardPage_Arquivo;
        }

        /// <summary>
        /// Opens the chosen folder in the system shell through Process.Start; with an empty path or
        /// a missing folder the click does nothing.
        /// </summary>
        private void buttonSelecaoArquivo_Click(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxPastaAProcessar.Text))
                if (Directory.Exists(textBoxPastaAProcessar.Text))
                    Process.Start(textBoxPastaAProcessar.Text);
        }

        /// <summary>
        /// Handles grid column buttons, and only the Observacao column acts. Grid rows are
        /// Titulo_Arquivo projections, so the title entity is looked up by T003Id in a fresh
        /// context and handed to TitulosAdmin.Get_Information.
        /// </summary>
        private void GridEX_Titulos_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            using (DBModel_TechAdmin db = new DBModel_TechAdmin())
            {
                if (e.Column.DataMember == "Observacao")
                {
                    if (gridEX_Titulos.CurrentRow is null) return;

                    var titulo = gridEX_Titulos.CurrentRow.DataRow as Titulo_Arquivo;
                    var ct = db.T003_Titulos.FirstOrDefault(a => a.T003_ID == titulo.T003Id);
                    TitulosAdmin.Get_Information(ct, "");
                }
            }
        }

        /// <summary>
        /// Refreshes the two red labels with the chosen account's last NossoNumero and last remessa
        /// number. If no account has that id, the labels keep their previous text.
        /// </summary>
        private void cbContaBancaria_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            using (var db = new DBModel_TechAdmin())
            {
                // Requires a selected account whose value parses as an integer id.
                var idConta = int.Parse(cbContaBancaria.SelectedValue.ToString());
                var cb = db.C035_ContasBancarias.FirstOrDefault(a => a.C035_ID == idConta);
                if (cb != null)
                {
                    // Tag keeps the "{0}" template, so the text can be rebuilt on every account
                    // change instead of formatting already formatted text.
                    labelUltimoNossoNumero.Text = string.Format(labelUltimoNossoNumero.Tag.ToString(), cb.C035_UltimoNumeroBoleto.ToString());
                    labelUltimoNumeroRemessa.Text = string.Format(labelUltimoNumeroRemessa.Tag.ToString(), cb.C035_UltimoNumeroRemessa.ToString());
                }
            }
        }

        /// <summary>
        /// Runs each time the parameters page is shown, including after Back from the list page, so
        /// the account combo and the month list are rebuilt and the month selection returns to the
        /// preselected entry.
        /// </summary>
        private void wizardPage_Arquivo_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            using (var db = new DBModel_TechAdmin())
            {
                FillCombo.ContaBancaria(cbContaBancaria);

                int mAntes = 7;
                // Starts three months back (−7 + 4) and lists seven months, so with the current
                // month in March the list runs December to June. The month after the current one
                // (April, index 4) is preselected. Comparing by Month alone is enough because
                // seven months never repeat a month number.
                System.DateTime startDate = System.DateTime.Now.AddMonths((mAntes * -1)+4);
                System.Collections.Generic.List<string> meses = new System.Collections.Generic.List<string>();
                int position = 0;
                for (int i = 0; i < mAntes; i++)
                {
                    // In a custom format "/" stands for the culture's date separator; FillGrid
                    // reads month and year by position, so any one-character separator still
                    // parses.
                    meses.Add(startDate.AddMonths(i).ToString("MM/yyyy"));
                    if (System.DateTime.Now.AddMonths(1).Month == startDate.AddMonths(i).Month)
                        position = i;
                }

                cbCompetencia.DisplayMember = "Data_Competencia";
                cbCompetencia.ValueMember = "Data_Competencia";
                // DisplayMember and ValueMember need a property name, so each month string is
                // wrapped in an object with a Data_Competencia property.
                cbCompetencia.DataSource = meses.Select(a => new {Data_Competencia=a}).ToList();
                cbCompetencia.SelectedIndex = position;
            }
        }

        private void wizardPage_Arquivo_NextButtonClick(object sender, CancelEventArgs e)
        {
            // Only checks for an empty path. Whether the folder exists is checked when leaving the
            // list page.
            e.Cancel = string.IsNullOrEmpty(textBoxPastaAProcessar.Text);
            if (e.Cancel)
                MessageBox.Show("É necessário selecionar o diretório onde o(s) arquivo(s) de remessa serão salvo(s)!", @"FenteDex",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// FillGrid runs on every entry, so coming back here rebuilds _titulos and the grid and
        /// drops the checks made on an earlier visit.
        /// </summary>
        private void wizardPage_Lista_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            try
            {
                FillGrid();
                // An empty result keeps the wizard on the parameters page.
                if (_titulos.Count.Equals(0))
                {
                    e.Cancel = true;
                    MessageBox.Show("Não foram encontrados registros sem boleto para gerar o arquivo remessa na competência selecionada.", @"FenteDex",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (System.IndexOutOfRangeException)
            {
                // Only IndexOutOfRangeException is handled here; any other exception from FillGrid
                // leaves this handler.
                e.Cancel = true;
                MessageBox.Show("Falha ao ler tabela de titulos.", @"Operação cancelada.", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        private void wizardPage_Lista_NextButtonClick(object sender, CancelEventArgs e)
        {
            // TitulosSelecionados is queried again on each of its three reads in this handler.
            e.Cancel = TitulosSelecionados.Count.Equals(0);
            // A missing folder throws instead of cancelling the step, and this check runs even
            // when nothing is selected.
            if (!Directory.Exists(textBoxPastaAProcessar.Text)) throw new FileNotFoundException("Pasta selecionada/informada não encontrada.");

            if (e.Cancel)
                MessageBox.Show("Nenhum título foi selecionado para geração do arquivo remessa!", @"Tech Admin [Arquivo Remessa]",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                // Amounts use "#,##0.00" with the current culture's separators. The first total
                // covers the checked rows only, the second all listed rows.
                var labInfo = $"Você selecionou {TitulosSelecionados.Count} de {_titulos.Count} para efetuar a geração do arquivo remessa, totalizando: R$ {TitulosSelecionados.Sum(s=>s.Valor).ToString("#,##0.00")} de R$ {_titulos.Sum(s=>s.Valor).ToString("#,##0.00")}";
                // For example, 3 of 10 rows checked totalling 150 against 1000 for all rows gives
                // "Você selecionou 3 de 10 ... R$ 150,00 de R$ 1.000,00" under a pt-BR culture.
                labelInfo_Concluir.Text = labInfo;
            }
        }

        private void wizardPage_Lista_BackButtonClick(object sender, CancelEventArgs e)
        {
            // Cancels the built-in back step and selects the parameters page directly, so its
            // combos are filled again.
            e.Cancel = true;
            wizard1.SelectedPage = wizardPage_Arquivo;
        }


        /// <summary>
        /// Finish on the summary page performs the whole write; answering No returns without
        /// opening a context.
        /// </summary>
        private void wizardPage_Resumo_FinishButtonClick(object sender, CancelEventArgs e)
        {
            if (MessageBox.Show("Confirma o processamento dos títulos selecionados?",
                                                                    @"FenteDex", MessageBoxButtons.YesNo,
                                                                    MessageBoxIcon.Question) == DialogResult.Yes)
            {
                using (var db = new DBModel_TechAdmin())
                {
                    // SaveChanges and Commit run in one transaction. Any exception rolls
                    // everything back and leaves the form open, because Close is reached only
                    // after success.
                    using (DbContextTransaction trans = db.Database.BeginTransaction())
                    {
                        try
                        {
                            BoletoAdmin boletoAdmin = new BoletoAdmin();
                            // Same id parse as in the account combo handler; a failure here lands
                            // in the catch below and rolls back.
                            int idConta = int.Parse(cbContaBancaria.SelectedValue.ToString());
                            var cb = db.C035_ContasBancarias.FirstOrDefault(a => a.C035_ID == idConta);
                            // Uses the first company row found.
                            var empresa = db.C014_Empresa.FirstOrDefault();
                            // The ids come from the rows checked at the moment of confirmation.
                            var idsTitulos = TitulosSelecionados.Select(a => a.T003Id).ToList();
                            // Titles are reloaded by id into this context so that changes made by
                            // GeraTitulos are tracked and saved by SaveChanges. Grid rows are
                            // Titulo_Arquivo projections, not entities.
                            var titulos = db.T003_Titulos.Where(a => idsTitulos.Contains(a.T003_ID)).ToList();
                            // GeraTitulos receives the tracked entities, the chosen account and
                            // the company row; its changes are written by the SaveChanges call
                            // that follows.
                            boletoAdmin.GeraTitulos(titulos, cb, empresa, null);
                            db.SaveChanges();
                            trans.Commit();

                            // The "hide welcome" checkbox is bound to Settings, but the setting is
                            // saved only here, after a successful commit. Cancelling or failing
                            // does not persist it.
                            Settings.Default.Save();

                            MessageBox.Show("Geração de Remessa processada com sucesso!", @"FenteDex",
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Close();
                        }
                        catch (Exception ex)
                        {
                            // Rollback undoes what SaveChanges wrote before ErrorManager shows the
                            // exception.
                            trans.Rollback();

                            using (ErrorManager error = new ErrorManager(ex))
                                error.ShowError();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// KeyDown handler of the title grid; senders that are not a GridEX are ignored.
        /// </summary>
        private void SelectSpaceEvents(object sender, KeyEventArgs e)
        {
            var grid = sender as GridEX;
            if (grid is null) return;

            switch (e.KeyCode)
            {
                case Keys.Space:
                    // Space toggles the row only when a row is current and the focus is past the
                    // first column.
                    if (grid.Row >= 0 && !(grid.CurrentColumn is null) && grid.CurrentColumn.Position > 0)
                        grid.CurrentRow.IsChecked = !grid.CurrentRow.IsChecked;
                    break;
                // Ctrl+T checks every record and Ctrl+U unchecks every record.
                case Keys.T:
                    if (e.Control) grid.CheckAllRecords();
                    break;
                case Keys.U:
                    if (e.Control) grid.UnCheckAllRecords();
                    break;
            }
        }

        #region Fill Grid

        /// <summary>
        /// Builds the list in two steps: the first query runs in the database and returns each
        /// title with its chosen client link, the second maps those rows in memory into
        /// Titulo_Arquivo objects. The mapping stays inside the using block, since it reads
        /// navigation properties of the loaded link while the context is still open.
        /// </summary>
        private void FillGrid()
        {
            // Reset before the query, so a failed parse or query leaves an empty list instead of
            // the previous rows.
            _titulos = new System.Collections.Generic.List<Titulo_Arquivo>();
            using (DBModel_TechAdmin db = new DBModel_TechAdmin())
            {
                // Relies on the "MM/yyyy" text built above: characters 0–1 are the month and 3–6
                // the year. Changing that format breaks this parse.
                var monthComp = int.Parse(cbCompetencia.Text.Substring(0,2));
                var yearComp = int.Parse(cbCompetencia.Text.Substring(3, 4));
                // Only unpaid titles with no bank account and no NossoNumero in the chosen
                // competence month qualify. Titles that already received a slip therefore drop out
                // of later runs.
                var data = db.T003_Titulos.Where(w => w.T003_DataHora_Pagamento == null && w.C035_IDContaBancaria == null && w.T003_Data_Competencia.Month == monthComp && w.T003_Data_Competencia.Year == yearComp && string.IsNullOrEmpty(w.T003_NossoNumero))
                    .Select(g => new
                    {
                        T003_ID = g.T003_ID,
                        T003_ValorDocumento = g.T003_ValorDocumento,
                        T003_Data_Vencimento = g.T003_Data_Vencimento,
                        C003 = g.R014_TitulosXClienteXSoftware.FirstOrDefault(a => a.R014_IsClientePadrao) != null
                            ? g.R014_TitulosXClienteXSoftware.FirstOrDefault(a => a.R014_IsClientePadrao)
                            : g.R014_TitulosXClienteXSoftware.FirstOrDefault() != null
                                ? g.R014_TitulosXClienteXSoftware.FirstOrDefault()
                                : null
                    }).ToList();


                // The client is the link marked as default, else the first link, else none, in
                // which case C003Id is 0. City and state come from the first address not flagged
                // as a billing address, or are empty when there is none.
                _titulos = data.Select(
                    g => new Titulo_Arquivo
                    {
                        Selecionado = true,
                        T003Id = g.T003_ID,
                        C003Id = g.C003 == null ? 0 : g.C003.C003_ID,
                        CodigoCliente = g.C003?.C003_EntidadesDeRelacionamentos?.C003_CNPJ_CPF,
                        NomeCliente = g.C003?.C003_EntidadesDeRelacionamentos?.C003_Nome,
                        NomeFantasia = g.C003?.C003_EntidadesDeRelacionamentos?.C003_RazaoSocial,
                        Valor = g.T003_ValorDocumento,
                        Observacao = "...",
                        Vencimento = g.T003_Data_Vencimento,
                        Cidade = g.C003?.C003_EntidadesDeRelacionamentos?.R001_Enderecos_EntidadesDeRelacimentos
                            .FirstOrDefault(a => a.R001_IsEnderecoCobranca == false) != null
                            ? g.C003.C003_EntidadesDeRelacionamentos?.R001_Enderecos_EntidadesDeRelacimentos
                                .FirstOrDefault(a => a.R001_IsEnderecoCobranca == false)
                                .C002_Enderecos.C001_Municipios.C001_Nome
                            : string.Empty,
                        Uf = g.C003?.C003_EntidadesDeRelacionamentos?.R001_Enderecos_EntidadesDeRelacimentos
                            .FirstOrDefault(a => a.R001_IsEnderecoCobranca == false) != null
                            ? g.C003.C003_EntidadesDeRelacionamentos?.R001_Enderecos_EntidadesDeRelacimentos
                                .FirstOrDefault(a => a.R001_IsEnderecoCobranca == false)
                                .C002_Enderecos.C001_Municipios.S001_Sigla
                            : string.Empty
                    }).ToList();
            }

            // Binding happens after the context is disposed, to Titulo_Arquivo objects rather than
            // entities.
            gridEX_Titulos.DataSource = _titulos;
            gridEX_Titulos.Refresh();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the handlers: Load, the page
        /// BeforePageDisplayed and Next, Back and Finish events, the account combo change, and the
        /// grid's column button and KeyDown. Pages run in the order welcome, parameters, list,
        /// summary, and the folder box is disabled so only code fills it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WArquivoRemessa_Auto));
            GridEXLayout gridEX_Titulos_DesignTimeLayout = new GridEXLayout();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.wizard1 = new Wizard();
            this.wizardPage_Info = new WizardPage();
            this.chkEsconderBoasVindas = new CheckBox();
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.wizardPage_Arquivo = new WizardPage();
            this.labelUltimoNumeroRemessa = new Label();
            this.labelUltimoNossoNumero = new Label();
            this.cbContaBancaria = new Syncfusion.Windows.Forms.Tools.MultiColumnComboBox();
            this.label5 = new Label();
            this.cbCompetencia = new Syncfusion.Windows.Forms.Tools.MultiColumnComboBox();
            this.label4 = new Label();
            this.buttonSelecaoArquivo = new Button();
            this.textBoxPastaAProcessar = new TextBox();
            this.labelArquivo = new Label();
            this.wizardPage_Lista = new WizardPage();
            this.gridEX_Titulos = new GridEX();
            this.wizardPage_Resumo = new WizardPage();
            this.labelInfo_Concluir = new Label();
            this.wizard1.SuspendLayout();
            this.wizardPage_Info.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.wizardPage_Arquivo.SuspendLayout();
            this.wizardPage_Lista.SuspendLayout();
            ((ISupportInitialize)this.gridEX_Titulos).BeginInit();
            this.wizardPage_Resumo.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard1
            // 
            this.wizard1.BackButtonText = "< Anterior";
            this.wizard1.CancelButtonText = "Cancelar";
            this.wizard1.Cursor = Cursors.Default;
            this.wizard1.Dock = DockStyle.Fill;
            this.wizard1.FinishButtonTabIndex = 3;
            this.wizard1.FinishButtonText = "Concluir";
            this.wizard1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.wizard1.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BackColorGradientAngle = 90;
            this.wizard1.FooterStyle.BorderBottomWidth = 1;
            this.wizard1.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderLeftWidth = 1;
            this.wizard1.FooterStyle.BorderRightWidth = 1;
            this.wizard1.FooterStyle.BorderTop = eStyleBorderType.Etched;
            this.wizard1.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderTopWidth = 1;
            this.wizard1.FooterStyle.TextAlignment = eStyleTextAlignment.Center;
            this.wizard1.FooterStyle.TextColorSchemePart = eColorSchemePart.PanelText;
            this.wizard1.HeaderImage = (System.Drawing.Image)resources.GetObject("wizard1.HeaderImage");
            this.wizard1.HeaderImageSize = new System.Drawing.Size(32, 32);
            this.wizard1.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
            this.wizard1.HeaderStyle.BorderBottom = eStyleBorderType.Etched;
            this.wizard1.HeaderStyle.BorderBottomWidth = 1;
            this.wizard1.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.HeaderStyle.BorderLeftWidth = 1;
            this.wizard1.HeaderStyle.BorderRightWidth = 1;
            this.wizard1.HeaderStyle.BorderTopWidth = 1;
            this.wizard1.HeaderStyle.TextAlignment = eStyleTextAlignment.Center;
            this.wizard1.HeaderStyle.TextColorSchemePart = eColorSchemePart.PanelText;
            this.wizard1.HelpButtonText = "Ajuda";
            this.wizard1.HelpButtonVisible = false;
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.NextButtonText = "Próximo >";
            this.wizard1.Size = new System.Drawing.Size(781, 543);
            this.wizard1.TabIndex = 4;
            this.wizard1.WizardPages.AddRange(new WizardPage[] { this.wizardPage_Info, this.wizardPage_Arquivo, this.wizardPage_Lista, this.wizardPage_Resumo });
            // 
            // wizardPage_Info
            // 
            this.wizardPage_Info.AllowDrop = true;
            this.wizardPage_Info.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.wizardPage_Info.Controls.Add(this.chkEsconderBoasVindas);
            this.wizardPage_Info.Controls.Add(this.pictureBox1);
            this.wizardPage_Info.Controls.Add(this.label1);
            this.wizardPage_Info.Controls.Add(this.label2);
            this.wizardPage_Info.Controls.Add(this.label3);
            this.wizardPage_Info.InteriorPage = false;
            this.wizardPage_Info.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_Info.Name = "wizardPage_Info";
            this.wizardPage_Info.Size = new System.Drawing.Size(781, 497);
            this.wizardPage_Info.Style.BackColor = System.Drawing.Color.White;
            this.wizardPage_Info.Style.BackgroundImagePosition = eStyleBackgroundImage.TopLeft;
            this.wizardPage_Info.TabIndex = 0;
            // 
            // chkEsconderBoasVindas
            // 
            this.chkEsconderBoasVindas.AutoSize = true;
            this.chkEsconderBoasVindas.BackColor = System.Drawing.Color.Transparent;
            this.chkEsconderBoasVindas.Checked = Settings.Default.WBaixaDeTitulos_EsconderBoasVindas;
            this.chkEsconderBoasVindas.DataBindings.Add(new Binding("Checked", Settings.Default, "WBaixaDeTitulos_EsconderBoasVindas", true, DataSourceUpdateMode.OnPropertyChanged));
            this.chkEsconderBoasVindas.Location = new System.Drawing.Point(213, 239);
            this.chkEsconderBoasVindas.Name = "chkEsconderBoasVindas";
            this.chkEsconderBoasVindas.Size = new System.Drawing.Size(172, 17);
            this.chkEsconderBoasVindas.TabIndex = 2;
            this.chkEsconderBoasVindas.Text = "&Não exibir esta tela novamente";
            this.chkEsconderBoasVindas.UseVisualStyleBackColor = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = (System.Drawing.Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(201, 484);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F);
            this.label1.Location = new System.Drawing.Point(210, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(557, 66);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bem vindo ao Assistente de Geração de Arquivo Remessa";
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(210, 114);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(556, 291);
            this.label2.TabIndex = 1;
            this.label2.Text = "Este assistente lhe guiará através do processo de geração de arquivo remessa de títulos a receber de entidades de relacionamento do tipo clientes.";
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(210, 474);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(200, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Para continuar, clique em Próximo.";
            // 
            // wizardPage_Arquivo
            // 
            this.wizardPage_Arquivo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.wizardPage_Arquivo.AntiAlias = false;
            this.wizardPage_Arquivo.BackButtonEnabled = eWizardButtonState.True;
            this.wizardPage_Arquivo.Controls.Add(this.labelUltimoNumeroRemessa);
            this.wizardPage_Arquivo.Controls.Add(this.labelUltimoNossoNumero);
            this.wizardPage_Arquivo.Controls.Add(this.cbContaBancaria);
            this.wizardPage_Arquivo.Controls.Add(this.label5);
            this.wizardPage_Arquivo.Controls.Add(this.cbCompetencia);
            this.wizardPage_Arquivo.Controls.Add(this.label4);
            this.wizardPage_Arquivo.Controls.Add(this.buttonSelecaoArquivo);
            this.wizardPage_Arquivo.Controls.Add(this.textBoxPastaAProcessar);
            this.wizardPage_Arquivo.Controls.Add(this.labelArquivo);
            this.wizardPage_Arquivo.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Arquivo.Name = "wizardPage_Arquivo";
            this.wizardPage_Arquivo.PageDescription = "Entre com os dados de parametrização, como: onde será salvo o(s); conta bancária; competência. ";
            this.wizardPage_Arquivo.PageTitle = "Parametrização para gerar arquivo(s) remessa";
            this.wizardPage_Arquivo.Size = new System.Drawing.Size(767, 413);
            this.wizardPage_Arquivo.TabIndex = 0;
            this.wizardPage_Arquivo.BeforePageDisplayed += new WizardCancelPageChangeEventHandler(this.wizardPage_Arquivo_BeforePageDisplayed);
            this.wizardPage_Arquivo.NextButtonClick += new CancelEventHandler(this.wizardPage_Arquivo_NextButtonClick);
            // 
            // labelUltimoNumeroRemessa
            // 
            this.labelUltimoNumeroRemessa.AutoSize = true;
            this.labelUltimoNumeroRemessa.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUltimoNumeroRemessa.ForeColor = System.Drawing.Color.Red;
            this.labelUltimoNumeroRemessa.Location = new System.Drawing.Point(66, 180);
            this.labelUltimoNumeroRemessa.Name = "labelUltimoNumeroRemessa";
            this.labelUltimoNumeroRemessa.Size = new System.Drawing.Size(390, 31);
            this.labelUltimoNumeroRemessa.TabIndex = 17;
            this.labelUltimoNumeroRemessa.Tag = "Ultimo Numero Remessa: {0}";
            this.labelUltimoNumeroRemessa.Text = "Ultimo Numero Remessa: {0}";
            // 
            // labelUltimoNossoNumero
            // 
            this.labelUltimoNossoNumero.AutoSize = true;
            this.labelUltimoNossoNumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUltimoNossoNumero.ForeColor = System.Drawing.Color.Red;
            this.labelUltimoNossoNumero.Location = new System.Drawing.Point(64, 136);
            this.labelUltimoNossoNumero.Name = "labelUltimoNossoNumero";
            this.labelUltimoNossoNumero.Size = new System.Drawing.Size(351, 31);
            this.labelUltimoNossoNumero.TabIndex = 16;
            this.labelUltimoNossoNumero.Tag = "Ultimo Nosso Numero: {0}";
            this.labelUltimoNossoNumero.Text = "Ultimo Nosso Numero: {0}";
            // 
            // cbContaBancaria
            // 
            this.cbContaBancaria.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbContaBancaria.Location = new System.Drawing.Point(72, 92);
            this.cbContaBancaria.Name = "cbContaBancaria";
            this.cbContaBancaria.Size = new System.Drawing.Size(457, 21);
            this.cbContaBancaria.TabIndex = 9;
            this.cbContaBancaria.SelectedIndexChanged += new System.EventHandler(this.cbContaBancaria_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(69, 228);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Competencia";
            // 
            // cbCompetencia
            // 
            this.cbCompetencia.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCompetencia.Location = new System.Drawing.Point(72, 244);
            this.cbCompetencia.Name = "cbCompetencia";
            this.cbCompetencia.Size = new System.Drawing.Size(161, 20);
            this.cbCompetencia.TabIndex = 11;
            this.cbCompetencia.Text = "cbCompetencia";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(69, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(305, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Conta bancária (Default), caso cliente não tenha parametrizado";
            // 
            // buttonSelecaoArquivo
            // 
            this.buttonSelecaoArquivo.Location = new System.Drawing.Point(535, 38);
            this.buttonSelecaoArquivo.Name = "buttonSelecaoArquivo";
            this.buttonSelecaoArquivo.Size = new System.Drawing.Size(24, 20);
            this.buttonSelecaoArquivo.TabIndex = 7;
            this.buttonSelecaoArquivo.Text = "...";
            this.buttonSelecaoArquivo.UseVisualStyleBackColor = true;
            this.buttonSelecaoArquivo.Click += new System.EventHandler(this.buttonSelecaoArquivo_Click);
            // 
            // textBoxPastaAProcessar
            // 
            this.textBoxPastaAProcessar.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPastaAProcessar.Enabled = false;
            this.textBoxPastaAProcessar.Location = new System.Drawing.Point(71, 38);
            this.textBoxPastaAProcessar.Name = "textBoxPastaAProcessar";
            this.textBoxPastaAProcessar.Size = new System.Drawing.Size(458, 20);
            this.textBoxPastaAProcessar.TabIndex = 6;
            // 
            // labelArquivo
            // 
            this.labelArquivo.AutoSize = true;
            this.labelArquivo.Location = new System.Drawing.Point(69, 23);
            this.labelArquivo.Name = "labelArquivo";
            this.labelArquivo.Size = new System.Drawing.Size(238, 13);
            this.labelArquivo.TabIndex = 5;
            this.labelArquivo.Text = "Pasta onde será salvo o(s) arquivo(s) de remessa";
            // 
            // wizardPage_Lista
            // 
            this.wizardPage_Lista.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.wizardPage_Lista.AntiAlias = false;
            this.wizardPage_Lista.Controls.Add(this.gridEX_Titulos);
            this.wizardPage_Lista.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Lista.Name = "wizardPage_Lista";
            this.wizardPage_Lista.PageDescription = "Confirme o(s) título(s) a ser(em) baixado(s)";
            this.wizardPage_Lista.PageTitle = "Títulos listados";
            this.wizardPage_Lista.Size = new System.Drawing.Size(767, 413);
            this.wizardPage_Lista.TabIndex = 7;
            this.wizardPage_Lista.BeforePageDisplayed += new WizardCancelPageChangeEventHandler(this.wizardPage_Lista_BeforePageDisplayed);
            this.wizardPage_Lista.BackButtonClick += new CancelEventHandler(this.wizardPage_Lista_BackButtonClick);
            this.wizardPage_Lista.NextButtonClick += new CancelEventHandler(this.wizardPage_Lista_NextButtonClick);
            // 
            // gridEX_Titulos
            // 
            this.gridEX_Titulos.AlternatingColors = true;
            this.gridEX_Titulos.BuiltInTextsData = resources.GetString("gridEX_Titulos.BuiltInTextsData");
            this.gridEX_Titulos.DefaultFilterRowComparison = FilterConditionOperator.Contains;
            gridEX_Titulos_DesignTimeLayout.LayoutString = resources.GetString("gridEX_Titulos_DesignTimeLayout.LayoutString");
            this.gridEX_Titulos.DesignTimeLayout = gridEX_Titulos_DesignTimeLayout;
            this.gridEX_Titulos.Dock = DockStyle.Fill;
            this.gridEX_Titulos.FilterMode = FilterMode.Automatic;
            this.gridEX_Titulos.FilterRowButtonStyle = FilterRowButtonStyle.ConditionOperatorDropDown;
            this.gridEX_Titulos.FocusStyle = FocusStyle.Solid;
            this.gridEX_Titulos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.gridEX_Titulos.GroupByBoxVisible = false;
            this.gridEX_Titulos.Location = new System.Drawing.Point(0, 0);
            this.gridEX_Titulos.Name = "gridEX_Titulos";
            this.gridEX_Titulos.RecordNavigator = true;
            this.gridEX_Titulos.Size = new System.Drawing.Size(767, 413);
            this.gridEX_Titulos.TabIndex = 12;
            this.gridEX_Titulos.TotalRowPosition = TotalRowPosition.BottomFixed;
            this.gridEX_Titulos.ColumnButtonClick += new ColumnActionEventHandler(this.GridEX_Titulos_ColumnButtonClick);
            this.gridEX_Titulos.KeyDown += new KeyEventHandler(this.SelectSpaceEvents);
            // 
            // wizardPage_Resumo
            // 
            this.wizardPage_Resumo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.wizardPage_Resumo.AntiAlias = false;
            this.wizardPage_Resumo.Controls.Add(this.labelInfo_Concluir);
            this.wizardPage_Resumo.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Resumo.Name = "wizardPage_Resumo";
            this.wizardPage_Resumo.PageDescription = "Clique em CONCLUIR para processar a baixa do(s) título(s) ou em CANCELAR para fechar o assistente e cancelar o processo.";
            this.wizardPage_Resumo.PageTitle = "Processar a baixa";
            this.wizardPage_Resumo.Size = new System.Drawing.Size(767, 413);
            this.wizardPage_Resumo.TabIndex = 0;
            this.wizardPage_Resumo.FinishButtonClick += new CancelEventHandler(this.wizardPage_Resumo_FinishButtonClick);
            // 
            // labelInfo_Concluir
            // 
            this.labelInfo_Concluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfo_Concluir.Location = new System.Drawing.Point(88, 32);
            this.labelInfo_Concluir.Name = "labelInfo_Concluir";
            this.labelInfo_Concluir.Size = new System.Drawing.Size(588, 344);
            this.labelInfo_Concluir.TabIndex = 13;
            this.labelInfo_Concluir.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WArquivoRemessa_Auto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 543);
            this.ControlBox = false;
            this.Controls.Add(this.wizard1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "WArquivoRemessa_Auto";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Tag = "BaixaEmTitulos_Auto";
            this.Text = "Assistente de Geração de Arquivo Remessa de Títulos";
            this.Load += new System.EventHandler(this.WBaixaDeTitulos_Auto_Load);
            this.wizard1.ResumeLayout(false);
            this.wizardPage_Info.ResumeLayout(false);
            this.wizardPage_Info.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.wizardPage_Arquivo.ResumeLayout(false);
            this.wizardPage_Arquivo.PerformLayout();
            this.wizardPage_Lista.ResumeLayout(false);
            ((ISupportInitialize)this.gridEX_Titulos).EndInit();
            this.wizardPage_Resumo.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
