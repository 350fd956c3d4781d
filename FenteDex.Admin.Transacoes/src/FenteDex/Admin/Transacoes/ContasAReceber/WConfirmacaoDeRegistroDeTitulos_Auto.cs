/*
 * Reads bank return files (*.ret) from a folder, lists the titles they confirm, and then processes
 * the ones the user checks. The wizard runs its pages in order: Info, Arquivo, Lista, Progress,
 * Resumo. Showing Lista calls ReadFiles, which fills _titulos and binds it to the grid.
 * TitulosSelecionados then reads the checked rows back from the grid. Showing Progress calls
 * ConfirmFiles. For each checked title it sets the processing date, calls Send_Titulos to build
 * the boleto and NFSe attachments and the notification, and commits that title in its own
 * transaction. The return files are then moved or deleted and a summary goes to the last page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.Security;
using FenteDex.Admin.Transacoes.Properties;
using FenteDex.Framework.BoletoStandard;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Admin.Bases;
using FenteDex.Admin.FrameworkAdmin;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    public partial class WConfirmacaoDeRegistroDeTitulos_Auto : Form
    {
        #region Atributos

        /// <summary>
        /// Rebuilt from scratch on each ReadFiles call and used as the grid's DataSource. It holds
        /// only return lines with movement code "02" whose title still has no processing date.
        /// </summary>
        private List<Titulo_Arquivo> _titulos;
        private readonly Login _login;

        #endregion

        #region Construtores

        public WConfirmacaoDeRegistroDeTitulos_Auto(Login login)
        {
            InitializeComponent();
            _login = login;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Recomputed on every access from the grid's checked rows, so each use reflects the
        /// current check state. The cast works because the grid is bound to a
        /// List&lt;Titulo_Arquivo&gt;. The summary's success and error counts rely on the enumTipo
        /// values that ConfirmFiles writes onto these row objects.
        /// </summary>
        private List<Titulo_Arquivo> TitulosSelecionados
        {
            get
            {
                var query = (from o in gridEX_Titulos.GetCheckedRows()
                             select o.DataRow).ToList();
                return query.Cast<Titulo_Arquivo>().ToList();
            }
        }

        #endregion

        #region Eventos do Formulario

        /// <summary>
        /// Both folder paths are filled here, and only here, because their text boxes are disabled.
        /// The checkbox is bound to a saved setting, so a checked value at load skips the welcome
        /// page and opens the folder page directly.
        /// </summary>
        private void WBaixaDeTitulos_Auto_Load(object sender, EventArgs e)
        {
            textBoxPastaProcessados.Text = TitulosAdmin.Get_Path(TitulosAdmin.EnumPath.processados, true);
            textBoxPastaAProcessar.Text = TitulosAdmin.Get_Path(TitulosAdmin.EnumPath.registros, true);
            if (chkEsconderBoasVindas.Checked)
                wizard1.SelectedPage = wizardPage_Arquivo;
        }

        /// <summary>
        /// Opens the source folder in the shell, but only when the path is non-empty and the
        /// directory exists. Otherwise the click does nothing.
        /// </summary>
        private void buttonSelecaoArquivo_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxPastaAProcessar.Text))
                if (System.IO.Directory.Exists(textBoxPastaAProcessar.Text))
                    System.Diagnostics.Process.Start(textBoxPastaAProcessar.Text);
        }
        /// <summary>
        /// Same behaviour as buttonSelecaoArquivo_Click, applied to the processed-files folder.
        /// </summary>
        private void buttonSelecaoPastaProcessados_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxPastaProcessados.Text))
                if (System.IO.Directory.Exists(textBoxPastaProcessados.Text))
                    System.Diagnostics.Process.Start(textBoxPastaProcessados.Text);
        }

        /// <summary>
        /// Only the button in the "Observacao" column is handled. It looks up the title by the
        /// current row's T003Id and hands it to TitulosAdmin.Get_Information with an empty second
        /// argument.
        /// </summary>
        private void gridEX_Titulos_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            using (var db = new DBModel_TechAdmin())
            {
                var sb = new System.Text.StringBuilder();
                switch (e.Column.DataMember)
                {
                    case "Observacao":
                        // With no current row there is no title id to look up, so the handler
                        // returns before querying.
                        if (gridEX_Titulos.CurrentRow == null) return;
                        var titulo_arquivo = gridEX_Titulos.CurrentRow.DataRow as Titulo_Arquivo;
                        var t003 = db.T003_Titulos.FirstOrDefault(a => a.T003_ID == titulo_arquivo.T003Id);
                        TitulosAdmin.Get_Information(t003, "");
                        break;
                }
            }
        }
        /// <summary>
        /// Keyboard shortcuts for the grid. Space toggles the current row's check, but only when a
        /// row is current and the focused column is not the first one (Position &gt; 0). Ctrl+T
        /// checks every record and Ctrl+U unchecks every record.
        /// </summary>
        private void SelectSpaceEvents(object sender, KeyEventArgs e)
        {
            var grid = sender as Janus.Windows.GridEX.GridEX;
            if (grid == null) return;

            switch (e.KeyCode)
            {
                case Keys.Space:
                    if (grid.Row >= 0 && (grid.CurrentColumn != null && grid.CurrentColumn.Position > 0))
                        grid.CurrentRow.IsChecked = !grid.CurrentRow.IsChecked;
                    break;
                case Keys.T:
                    if (e.Control)
                        grid.CheckAllRecords();
                    break;
                case Keys.U:
                    if (e.Control)
                        grid.UnCheckAllRecords();
                    break;
            }
        }

        #endregion

        #region Eventos do Assistente

        /// <summary>
        /// Runs every time the folder page is shown, so the combo is refilled and the NFSe label
        /// re-read on each visit. The label's Tag keeps the "{0}" template, so formatting into Text
        /// never loses the placeholder; for example, a last NFSe number of 1234 yields "Ultimo
        /// Numero de NFSe: 1234".
        /// </summary>
        private void wizardPage_Arquivo_BeforePageDisplayed(object sender, DevComponents.DotNetBar.WizardCancelPageChangeEventArgs e)
        {
            using (var db = new DBModel_TechAdmin())
            {
                var Entidade = db.C014_Empresa.FirstOrDefault();
                if (Entidade != null)
                    labelUltimoNFSe.Text = string.Format(labelUltimoNFSe.Tag.ToString() , Entidade.C014_UltimoNumeroNFSe.ToString());
                FillCombo.ContaBancaria(cbContaBancaria);
            }
        }
        /// <summary>
        /// Blocks moving forward while the folder path is empty, or while the folder holds no file
        /// matching *.ret.
        /// </summary>
        private void wizardPage_Arquivo_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = string.IsNullOrEmpty(textBoxPastaAProcessar.Text);
            if (e.Cancel)
                MessageBox.Show("É necessário selecionar o diretório onde o(s) arquivo(s) de registro está(ão)!", @"FenteDex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                if (System.IO.Directory.GetFiles(textBoxPastaAProcessar.Text, "*.ret").Length == 0)
                {
                    e.Cancel = true;
                    MessageBox.Show("Não existem arquivos de registro na pasta selecionada!", @"FenteDex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// ReadFiles runs here rather than earlier, so the grid is rebuilt from the files each time
        /// the list page is shown. An empty result cancels the page change.
        /// </summary>
        private void wizardPage_Lista_BeforePageDisplayed(object sender, DevComponents.DotNetBar.WizardCancelPageChangeEventArgs e)
        {
            try
            {
                ReadFiles();
                if (_titulos.Count == 0)
                {
                    e.Cancel = true;
                    MessageBox.Show("Não foram encontrados registros para registro no(s) arquivo(s) da pasta selecionada.", "FenteDex", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (IndexOutOfRangeException)
            {
                e.Cancel = true;
                MessageBox.Show("Falha ao ler o arquivo, ele pode estar corrompido ou em outro formato, caso necessário defina novamente as parametrizações do arquivo.", "Operação cancelada.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Requires at least one checked row, then asks for a Yes/No confirmation. Answering No
        /// cancels the page change, so ConfirmFiles does not start.
        /// </summary>
        private void wizardPage_Lista_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = TitulosSelecionados.Count.Equals(0);
            if (e.Cancel)
            {
                MessageBox.Show("Nenhum título foi selecionado para registro!", "Tech Admin [Registro de Títulos]", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                e.Cancel = MessageBox.Show("Confirma o processamento dos títulos selecionados?",
                    "FenteDex", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
            }

        }
        /// <summary>
        /// Cancels the default back navigation and selects the folder page explicitly.
        /// </summary>
        private void wizardPage_Lista_BackButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            wizard1.SelectedPage = wizardPage_Arquivo;
        }
        private void wizardPage_Resumo_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Close();
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Also called directly, with null arguments, from the finally block below, so the wizard
        /// always lands on the summary page.
        /// </summary>
        private void WizardPage_Progress_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            wizard1.SelectedPage = wizardPage_Resumo;
        }
        /// <summary>
        /// Processing runs after the progress page is displayed, so its bars and labels are visible
        /// while it works. ConfirmFiles wraps any unexpected exception in an
        /// InvalidOperationException, so those failures end up in the catch below and still produce
        /// a summary text.
        /// </summary>
        private void WizardPage_Progress_AfterPageDisplayed(object sender, DevComponents.DotNetBar.WizardPageChangeEventArgs e)
        {
            try
            {
                //Executa a confirmação
                ConfirmFiles();
                //Tratamento dos arquivos processados
                TrataArquivosProcessados();
                //Salva configurações
                Settings.Default.Save();

                #region Resumo do Processamento

                var txt = new System.Text.StringBuilder();
                txt.AppendLine("Voce selecionou {0} de {1} para geração de documentos de titulos, totalizando R$ {2} de R$ {3}!");
                txt.AppendLine();
                txt.AppendLine("Resumo, a seguir: ");
                txt.AppendLine("  * Sucesso = {4}");
                txt.AppendLine("  * Erro = {5}");
                var result = txt.ToString();

                // Placeholders are filled with Replace instead of string.Format. Each
                // TitulosSelecionados access re-reads the grid's checked rows.
                result = result.Replace("{0}", TitulosSelecionados.Count.ToString());
                result = result.Replace("{1}", TitulosSelecionados.Count.ToString());

                // Formatted with the current culture's separators. For example, selected values of
                // 1000.00 and 500.50 sum to 1500.50, shown as "1,500.50" under an English culture
                // or "1.500,50" under a Brazilian one.
                result = result.Replace("{2}", TitulosSelecionados.Sum(a => a.Valor).ToString("#,##0.00"));
                result = result.Replace("{3}", TitulosSelecionados.Sum(a => a.Valor).ToString("#,##0.00"));

                // Titles that ConfirmFiles never reached keep their initial enumTipo and are
                // counted in neither line.
                result = result.Replace("{4}", TitulosSelecionados.Count(a => a.enumTipo == Titulo_Arquivo.Tipo.Sucesso).ToString());
                result = result.Replace("{5}", TitulosSelecionados.Count(a => a.enumTipo == Titulo_Arquivo.Tipo.Erro).ToString());

                labelInfo_Concluir.Text = result;

                #endregion

                Refresh();
            }
            catch (System.InvalidOperationException p)
            {
                //ERRO no sistema e mostra resumo

                var txt = new System.Text.StringBuilder();
                txt.AppendLine("Ocorreu um eror no momento da geração dos documentos!");
                txt.AppendLine();
                // The error page shows the full message built by the extensions helper from the
                // caught exception.
                txt.AppendLine(FenteDex.Framework.InfraStandard.Commons.Extensions.exceptions.FullMessage(p, false));
                labelInfo_Concluir.Text = txt.ToString();
            }
            finally
            {
                WizardPage_Progress_NextButtonClick(null, null);
            }
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Parses the return files with the bank account chosen in the combo and keeps the lines
        /// that match an unprocessed title. It throws if the account id is not in the database or
        /// the source folder does not exist.
        /// </summary>
        private void ReadFiles()
        {
            _titulos = new List<Titulo_Arquivo>();
            using (var db = new DBModel_TechAdmin())
            {
                // The combo's SelectedValue must hold an integer account id, because it is parsed
                // before any file is read.
                int IdConta = int.Parse(cbContaBancaria.SelectedValue.ToString());
                var contaBancaria = db.C035_ContasBancarias.FirstOrDefault(a => a.C035_ID == IdConta);
                if (contaBancaria == null)
                    throw new System.Exception("Conta não existente!");

                if (!System.IO.Directory.Exists(textBoxPastaAProcessar.Text))
                    throw new System.IO.FileNotFoundException("Arquivo selecionado/informado não encontrado.");

                labelAguarde.Visible = true;
                labelAguarde.Refresh();
                labelArquivos.Visible = true;
                labelArquivos.Refresh();
                labelLinhas.Visible = true;
                labelLinhas.Refresh();

                // One BoletoAdmin parses every file in the folder, using the same bank account for
                // each.
                var BoletosAdmin = new BoletoAdmin();
                var arquivos = System.IO.Directory.GetFiles(textBoxPastaAProcessar.Text, "*.ret");
                for (var c = 0; c < arquivos.Count(); c++)
                {
                    labelArquivos.Text = string.Format(labelArquivos.Tag.ToString(), c + 1, arquivos.Count());
                    // DoEvents lets the "Arquivo n de m" label repaint while the UI thread is busy
                    // in this loop.
                    Application.DoEvents();
                    // Checks the file again in case it disappeared between listing the folder and
                    // reading it.
                    if (System.IO.File.Exists(arquivos[c].ToString()))
                    {
                        var boletoArquivos = BoletosAdmin.LerArquivoRetorno(contaBancaria, (arquivos[c]).ToString());
                        if (boletoArquivos != null)
                            for (var l = 0; l < boletoArquivos.Count; l++)
                            {
                                labelLinhas.Text = string.Format(labelLinhas.Tag.ToString(), l + 1, boletoArquivos.Count);
                                Application.DoEvents();
                                var boleto = boletoArquivos[l];
                                long numeroDoc;
                                // The document number must parse as a long, and it is used as the
                                // title id. For example, "00123" becomes 123 and matches T003_ID
                                // 123; non-numeric numbers are skipped.
                                if (!long.TryParse(boleto.NumeroDocumento, out numeroDoc)) continue;
                                // Titles that already have a processing date are skipped, so
                                // rerunning the same file does not list them again.
                                var t003 = db.T003_Titulos.FirstOrDefault(a => a.T003_ID == numeroDoc && a.T003_DataProcessamento == null);
                                if (t003 == null) continue;
                                // Compares the text code against 2 formatted as "00", that is
                                // "02". Lines with other codes, such as "06", are ignored.
                                if (boleto.CodigoMovimentoRetorno == 2.ToString("00"))
                                {
                                    var c003 = TitulosAdmin.Get_ClientePadrao(t003);
                                    // When the client has no default address, Cidade and Uf become
                                    // empty strings instead of failing.
                                    var c002 = TitulosAdmin.Get_EnderecoPadrao(c003);
                                    var retorno = new Titulo_Arquivo
                                    {
                                        C003Id = c003.C003_ID,
                                        T003Id = t003.T003_ID,
                                        CodigoCliente = c003.C003_CNPJ_CPF,
                                        NomeCliente = c003.C003_RazaoSocial,
                                        NomeFantasia = c003.C003_Nome,
                                        Cidade = (c002 == null ? string.Empty : c002.C001_Municipios.C001_Nome),
                                        Uf = (c002 == null ? string.Empty : c002.C001_Municipios.S001_Sigla),
                                        Valor = t003.T003_ValorDocumento,
                                        Observacao = "...",
                                        Vencimento = t003.T003_Data_Vencimento,
                                        Numero = t003.T003_NossoNumero,
                                        Ocorrencia = boleto.DataProcessamento,
                                        CodigoOcorrencia = int.Parse(boleto.CodigoMovimentoRetorno),
                                        Selecionado = false
                                    };
                                    _titulos.Add(retorno);
                                }
                            }
                    }
                }

                // The grid is bound only after every file has been read, so it shows the full set
                // of titles at once.
                gridEX_Titulos.DataSource = _titulos;
                gridEX_Titulos.Refresh();
            }

            
        }
        /// <summary>
        /// Uses one database context for all titles, with a separate transaction per title. The
        /// title bar's maximum equals the number of checked rows, and the per-title bar covers
        /// exactly 3 steps.
        /// </summary>
        private void ConfirmFiles()
        {
            progressBarIndividuais.Maximum = 3;
            progressBarTitulos.Maximum = TitulosSelecionados.Count;

            using (var db = new DBModel_TechAdmin())
            {
                var i = 0;


                foreach (var ret in TitulosSelecionados)
                {
                    using (var trans = db.Database.BeginTransaction())
                    {
                        try
                        {
                            i++;
                            // Advances the outer bar, for example to "2 / 5 - Razao (Cnpj)",
                            // before the title is re-read.
                            RefreshProgressBar(progressBarTitulos, lblTitulos, i, ret.NomeCliente + " (" + ret.CodigoCliente + ")");

                            // Re-reads the title with the same "not yet processed" filter as
                            // ReadFiles. A title processed in the meantime is skipped, and its
                            // transaction is disposed without a commit.
                            var t003 = db.T003_Titulos.FirstOrDefault(a => a.T003_ID == ret.T003Id && a.T003_DataProcessamento == null);
                            if (t003 == null) continue;
                            var emp = db.C014_Empresa.FirstOrDefault();
                            // Reloads the company row for each title so Send_Titulos sees the
                            // latest stored values rather than the cached copy.
                            db.Entry(emp).Reload();

                            if (ret.CodigoOcorrencia == 2)
                                t003.T003_DataProcessamento = ret.Ocorrencia;

                            // When Send_Titulos returns false, the user declined a retry after a
                            // timeout. Break stops the whole batch, and the remaining titles keep
                            // their initial status.
                            if (Send_Titulos(t003, emp))
                                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                            else break;

                            ret.enumTipo = Titulo_Arquivo.Tipo.Sucesso;
                            // SaveChanges and Commit happen only after the attachments and
                            // notification were produced. After success the loop pauses one extra
                            // second.
                            db.SaveChanges();
                            trans.Commit();
                        }
                        catch (System.InvalidOperationException)
                        {
                            trans.Rollback();
                            var falho = db.T003_Titulos.Local.FirstOrDefault(a => a.T003_ID == ret.T003Id);
                            if (falho != null)
                            {
                                var dataProc = db.Entry(falho).Property(a => a.T003_DataProcessamento);
                                dataProc.CurrentValue = dataProc.OriginalValue;
                            }
                            ret.enumTipo = Titulo_Arquivo.Tipo.Erro;
                        }
                        catch (System.Exception z)
                        {
                            trans.Rollback();
                            throw new System.InvalidOperationException(z.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates the boleto PDFs, the NFSe when applicable and the notification for one title,
        /// retrying the whole sequence after a timeout. It returns true on success and false when
        /// the user declines to retry. Each of the 3 progress steps is reported exactly once per
        /// attempt.
        /// </summary>
        private bool Send_Titulos(T003_Titulos t003, C014_Empresa emp)
        {
            while (true)
            {
                try
                {
                    var BoletosAdmin = new BoletoAdmin();
                    var NfsAdmin = new NFSAdmin();
                    var anexos = new List<string>();

                    bool LiberarNotificacao_NFSe = false;
                    #region Gerando Boleto

                    RefreshProgressBar(progressBarIndividuais, lblIndividuais, 1, "Gerando Boleto...");
                    anexos.AddRange(BoletosAdmin.GeraAnexosPDF(t003, emp));

                    #endregion


                    if (t003.T003_IsGerarNFSe)
                    {
                        if (t003.T018_Faturamento == null)
                        {
                            #region Gerando NFSe

                            RefreshProgressBar(progressBarIndividuais, lblIndividuais, 2, "Gerando NFSe...");
                            anexos.AddRange(NfsAdmin.GeraAnexosPDF(t003, emp));

                            #endregion
                        }
                        else if (!t003.T018_Faturamento.T003_Titulos.Any(a => a.R015_T003xT017.Any(b => !b.T017_NotaFiscalServicoEletronica.T017_IsCancelada) && a.T003_IsGerarNFSe))
                        {
                            
                            RefreshProgressBar(progressBarIndividuais, lblIndividuais, 2, "Gerando NFSe...");
                            anexos.AddRange(NfsAdmin.GeraAnexosPDF(t003, emp));
                            LiberarNotificacao_NFSe = true;
                        }
                        else
                            RefreshProgressBar(progressBarIndividuais, lblIndividuais, 2, "NFSe Já gerada...");
                    }
                    else
                        RefreshProgressBar(progressBarIndividuais, lblIndividuais, 2, "Cliente não Gera NFSe...");

                    // Without a faturamento, each title gets its own notification.
                    if (t003.T018_Faturamento == null)
                    {
                        #region Gerando Notificação de Mensalidade

                        RefreshProgressBar(progressBarIndividuais, lblIndividuais, 3, "Gerando Notificação da Mensalidade...");
                        TitulosAdmin.Set_CreateNotification(t003, emp, anexos, TitulosAdmin.EnumNatureza.Mensagem);

                        #endregion

                    }
                    else if (!t003.T018_Faturamento.T003_Titulos.Any(a => a.T003_DataProcessamento == null))
                    {
                        #region Gerando Notificação de Faturamento

                        RefreshProgressBar(progressBarIndividuais, lblIndividuais, 3, "Gerando Notificação do Faturamento...");
                        var t017 = t003.T018_Faturamento.T003_Titulos.FirstOrDefault(a => a.R015_T003xT017.Any());

                        // Attaches the NFSe PDF of the first faturamento title that has an NFSe
                        // link. It is skipped when this same call just generated the NFSe, because
                        // that PDF is already in anexos.
                        if (t017 != null && !LiberarNotificacao_NFSe)
                            anexos.AddRange(NfsAdmin.GeraAnexosPDF(t017, emp));

                        TitulosAdmin.Set_CreateNotification(t003, emp, anexos, TitulosAdmin.EnumNatureza.Mensagem);

                        #endregion
                    }
                    else
                        RefreshProgressBar(progressBarIndividuais, lblIndividuais, 3, "Notificação em aberto, parcelas ainda há processar pelo banco...");

                    lblComunicado.Visible = false;
                    lblComunicado1.Visible = false;
                }
                catch (TimeoutException)
                {
                    // After a timeout the warning labels are shown and the UI thread sleeps one
                    // minute before asking. Yes restarts the loop and regenerates every
                    // attachment, boleto included. No returns false.
                    lblComunicado.Visible = true;
                    lblComunicado1.Visible = true;

                    System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1)); //indisponibilidade do servidor
                    if (MessageBox.Show("Sefaz encontra-se fora do AR, deseja tentar refazer o processo?", "FenteDex",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        continue;
                    }
                    return false;
                }
                catch (BoletoException mes)
                {
                    // Boleto errors become InvalidOperationException, which ConfirmFiles treats as
                    // a per-title error.
                    throw new System.InvalidOperationException(mes.Message);
                }
                catch (NFSeException mes1)
                {
                    // NFSe errors and all other errors become a plain Exception, which
                    // ConfirmFiles rethrows to stop the batch.
                    throw new System.Exception(mes1.Message);
                }
                catch (Exception mes2)
                {
                    throw new Exception(mes2.Message);
                }
                // Reached only after a full pass without an exception, which ends the retry loop.
                break;
            }

            return true;
        }

        /// <summary>
        /// Runs on the whole source folder, not only on files whose titles were checked. Any
        /// exception is swallowed, so this step never prevents the summary from being built.
        /// </summary>
        private void TrataArquivosProcessados()
        {
            try
            {
                // With no processed folder set, files are not moved. Only files whose lowercased
                // path contains "baixa" are deleted.
                if (string.IsNullOrEmpty(textBoxPastaProcessados.Text))
                {
                    //Não tratar os arquivos, apenas limpar 
                    var arquivos = System.IO.Directory.GetFiles(textBoxPastaAProcessar.Text);

                    foreach (var arquivo in arquivos)
                    {
                        if (arquivo.ToLower().Contains("baixa"))
                            System.IO.File.Delete(arquivo);
                    }
                }
                else
                {
                    var arquivos = System.IO.Directory.GetFiles(textBoxPastaAProcessar.Text);
                    foreach (var arquivo in arquivos)
                    {
                        // Every file whose lowercased path contains ".ret" is moved into the
                        // processed folder under a new name.
                        if (arquivo.ToLower().Contains(".ret"))
                        {
                            #region Ajuste do Nome

                            var nome = "Registro_{0}_{1}{2}";
                            // The sequence number is 1 plus the count of files in the processed
                            // folder that match today's "ddMMyy" pattern. For example, with 2 such
                            // files already present, the next file gets "003" and a name like
                            // "Registro_<ddMMyyHHmmss>_003.ret".
                            var c = 1;
                            c += System.IO.Directory.GetFiles(textBoxPastaProcessados.Text, string.Format("*_{0}*_*.*", DateTime.Now.ToString("ddMMyy"))).Length;
                            nome = string.Format(nome, DateTime.Now.ToString("ddMMyyHHmmss"), c.ToString("000"), System.IO.Path.GetExtension(arquivo));
                            nome = System.IO.Path.Combine(textBoxPastaProcessados.Text, nome);


                            #endregion


                            //Processado com sucesso, vamos mover o arquivo para a pasta de processadas...
                            System.IO.File.Move(arquivo, nome);

                        }
                    }
                }

            }
            catch
            {


            }
        }

        /// <summary>
        /// Sets a bar's value and caption as "value / max - content", for example "2 / 3 - Gerando
        /// NFSe...". An empty content clears the caption. The value must lie within the bar's
        /// range, or ProgressBar throws ArgumentOutOfRangeException.
        /// </summary>
        private void RefreshProgressBar(ProgressBar progress, Label labelCaption, Int32 value, string content)
        {
            progress.Value = value;
            labelCaption.Text = string.IsNullOrEmpty(content) ? string.Empty : string.Format("{0} / {1} - {2}", value, progress.Maximum, content);

            // DoEvents repaints the UI before and after a one-second pause. Each call therefore
            // adds a second, so a successful title takes at least five seconds: four calls plus
            // the pause in ConfirmFiles.
            System.Windows.Forms.Application.DoEvents();
            progress.Refresh();
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
            System.Windows.Forms.Application.DoEvents();
        }

        #endregion
    }

}
