/*
 * Settles open receivable titles from bank files in a chosen folder through a five-page wizard.
 * Text files whose path contains "baixa" are split on semicolons at column positions set by the
 * user and kept in Settings.Default. The .ret files are read by BoletoAdmin against the account
 * picked in cbContaBancaria. Either way, each record becomes a Titulo_Arquivo in _titulos, which
 * is rebuilt whenever the Lista page is shown, bound to the grid and matched to a client id and a
 * title id. On Finish the selected entries are settled through BaixaDeTitulos_BO inside one
 * database transaction, and the "baixa" files are moved or deleted only after that commit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FenteDex.Admin.Bases;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Admin.FrameworkAdmin.Library.ErrorManager;
using FenteDex.Admin.Security;
using FenteDex.Admin.Transacoes.Properties;
using FenteDex.Framework.BoletoStandard;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    /// <summary>
    /// Five-page wizard: Info, Arquivo, Parametros, Lista, Resumo. Parametros is only shown when
    /// checkBoxParametros is checked; otherwise the Arquivo and Lista handlers jump past it in both
    /// directions.
    /// </summary>
    public class WBaixaDeTitulos_Auto : Form
    {
        /// <summary>
        /// Set once at construction and passed to every SalvarBaixa call in the Finish handler.
        /// </summary>
        private readonly Login _login;
        /// <summary>
        /// Stays null until the Lista page is first shown. TitulosSelecionados and the Lista and
        /// Resumo handlers rely on LeArquivoRetorno having assigned it. Duplicates are kept out
        /// only as far as Titulo_Arquivo's own equality treats two entries as equal.
        /// </summary>
        private List<Titulo_Arquivo> _titulos;

        #region Grid
        /// <summary>
        /// Column order of the title grid, from the selection box at index 0 to the payment date at
        /// index 10.
        /// </summary>
        private const int GRID_Selecionado = 0;
        private const int GRID_Cliente_ID = 1;
        private const int GRID_Cliente_Nome = 2;
        private const int GRID_Cidade = 3;
        private const int GRID_UF = 4;
        private const int GRID_Valor = 5;
        private const int GRID_Desconto = 6;
        private const int GRID_Juros = 7;
        private const int GRID_Numero = 8;
        private const int GRID_Vencimento = 9;
        private const int GRID_Pagamento = 10;
        #endregion

        /// <summary>
        /// The login is kept for the settlement step. The folder text boxes are filled later, in
        /// Load.
        /// </summary>
        public WBaixaDeTitulos_Auto(Login login)
        {
            InitializeComponent();
    
            _login = login;

            Settings.Default.UpdateSettings();
        }

        /// <summary>
        /// Recomputed with a new list on each access.
        /// </summary>
        private List<Titulo_Arquivo> TitulosSelecionados
        {
            // Throws NullReferenceException if read before the Lista page has filled _titulos.
            // Each read scans the whole list again.
            get { return _titulos.FindAll(IsSelecionado); }
        }

        /// <summary>
        /// Both folder text boxes are disabled in the designer, so these two paths are the only
        /// folders the wizard reads from and moves files to.
        /// </summary>
        private void WBaixaDeTitulos_Auto_Load(object sender, EventArgs e)
        {
            // The processed-files box may stay empty. TrataArquivosProcessados then deletes the
            // "baixa" files instead of moving them.
            textBoxPastaAProcessar.Text = TitulosAdmin.Get_Path(TitulosAdmin.EnumPath.baixados, true);
            textBoxPastaProcessados.Text = TitulosAdmin.Get_Path(TitulosAdmin.EnumPath.processados, true);

            // Bound to the saved setting, so a user who ticked it starts on the folder page.
            if (chkEsconderBoasVindas.Checked)
                wizard1.SelectedPage = wizardPage_Arquivo;
        }

        /// <summary>
        /// Only opens the folder in the shell so the user can inspect it. It does not change which
        /// folder is processed.
        /// </summary>
        private void buttonSelecaoArquivo_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxPastaAProcessar.Text))
                if (Directory.Exists(textBoxPastaAProcessar.Text))
                    Process.Start(textBoxPastaAProcessar.Text);
        }

        /// <summary>
        /// Same as the button above, but for the destination folder. An empty box or a missing
        /// directory does nothing.
        /// </summary>
        private void buttonSelecaoPastaProcessados_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxPastaProcessados.Text))
                if (Directory.Exists(textBoxPastaProcessados.Text))
                    Process.Start(textBoxPastaProcessados.Text);
        }

        private void gridEX_Titulos_EditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
        {
            // The grid row wraps the same object held in _titulos. GetIdsInternos writes
            // Selecionado and the ids straight into the list entry that is used at Finish.
            Titulo_Arquivo titulo = gridEX_Titulos.CurrentRow.DataRow as Titulo_Arquivo;
            // Re-runs the database match for the row on every edit. Editing is blocked, and the
            // row unselected, while no open title matches.
            var msg = GetIdsInternos(ref titulo);

            // Cancelling the edit keeps the selection cell from being ticked for a row that has no
            // matching open title.
            e.Cancel = !string.IsNullOrEmpty(msg);

            if (e.Cancel)
                MessageBox.Show(msg, "Tech Admin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The tests run on the lowercased full path, not just the extension. A "baixa" folder name
        /// therefore admits every text file in it, and a name such as "x.txt.old" also counts as
        /// text. The ".txt" test comes first, so a name containing both markers is read as text
        /// only.
        /// </summary>
        private void LeArquivoRetorno()
        {
            // Rebuilt on every entry to the Lista page, so selections and grid edits are lost when
            // going back and forward.
            _titulos = new List<Titulo_Arquivo>();

            // This exception type is not in the Lista page's catch filter, so it leaves that
            // handler.
            if (!Directory.Exists(textBoxPastaAProcessar.Text))
                throw new FileNotFoundException("Arquivo selecionado/informado não encontrado.");

            // Entries from all files go into the one _titulos list, in the order GetFiles returns
            // the files.
            var arquivos = Directory.GetFiles(textBoxPastaAProcessar.Text);
            foreach (var arq in arquivos)
            {
                if (arq.ToLower().Contains(".txt"))
                {
                    if (!arq.ToLower().Contains("baixa"))
                        //Se for automático, somente o(s) arquivo(s) que contenha a palavra "baixa" serão processado(s).
                        continue;

                    LeArquivoRetorno_Txt(arq);
                }
                else if (arq.ToLower().Contains(".ret"))
                    LeArquivoRetorno_Ret(arq);
            }

            // The grid is bound once, after every file has been read.
            FillGrid();
        }

        private void LeArquivoRetorno_Txt(string arquivo)
        {
            // Physical line counter, 1-based, advanced for empty and non-empty lines alike.
            int posLinha = 1;
            var linhas = File.ReadAllLines(arquivo);

            foreach (string linha in linhas)
            {
                if (string.IsNullOrEmpty(linha))
                {
                    posLinha++;
                    continue;
                }

                // The first line of the file is taken as a header. Empty lines are skipped but
                // still counted, so an empty first line makes the next line data.
                if (posLinha > 1)
                {
                    // Positions are 1-based and can go up to 47 (the NumericUpDown maximum). A
                    // line with fewer columns throws IndexOutOfRangeException, which the Lista
                    // page catches.
                    string[] colunas = linha.Split(';');

                    // ValorPago goes through decimal.Parse with the current culture and no
                    // rounding. Any non-numeric amount throws FormatException, which the Lista
                    // page catches.
                    Titulo_Arquivo titulo = new Titulo_Arquivo
                    { // -1 porque as propriedades são gravadas a partir de 0 e o usuário deve visualizar a partir de 1
                        CodigoCliente = colunas[Settings.Default.Posicao_CodigoCliente - 1].Trim(),
                        NomeCliente = colunas[Settings.Default.Posicao_NomeCliente - 1].Trim(),
                        Cidade = colunas[Settings.Default.Posicao_Cidade - 1].Trim(),
                        Uf = colunas[Settings.Default.Posicao_UF - 1].Trim(),
                        Valor = FormataValor(colunas[Settings.Default.Posicao_Valor - 1]),
                        Desconto = FormataValor(colunas[Settings.Default.Posicao_Desconto - 1]),
                        Juros = FormataValor(colunas[Settings.Default.Posicao_Juros - 1]),
                        ValorPago = decimal.Parse(colunas[Settings.Default.Posicao_ValorPago - 1]),
                        Numero = colunas[Settings.Default.Posicao_Numero - 1].Trim(),
                    };

                    // Shared by both date parses below. A failed TryParse sets it to
                    // DateTime.MinValue, but it is only assigned to the title on success.
                    DateTime data;

                    // Vencimento is required and throws InvalidCastException, which the Lista page
                    // catches. Pagamento below is optional and stays unset when unparsable.
                    if (DateTime.TryParse(colunas[Settings.Default.Posicao_Vencimento - 1].Trim(), out data))
                        titulo.Vencimento = data;
                    else
                        throw new InvalidCastException("Data de Vencimento inválida!");

                    if (DateTime.TryParse(colunas[Settings.Default.Posicao_Pagamento - 1], out data))
                        titulo.Pagagamento = data;

                    //calcula a diferença
                    decimal diferenca = titulo.ValorPago - titulo.Valor;

                    if (diferenca < 0) //se o valor pago é menor que o valor original, concedeu desconto
                        titulo.Desconto = -diferenca;
                    else if (diferenca > 0) //se o valor pago é maior que o valor original, cobrou juro
                        titulo.Juros = diferenca;

                    // CodigoCliente must be digits only, or long.Parse throws. It is left-padded
                    // to 14 digits before ToCpfCnpj, e.g. "12345678901" becomes "00012345678901".
                    // GetIdsInternos compares this string for equality with C003_CNPJ_CPF.
                    titulo.CodigoCliente = long.Parse(titulo.CodigoCliente).ToString("00000000000000").ToCpfCnpj();
                    // The returned message is dropped here; unmatched lines still load, only
                    // unselected.
                    GetIdsInternos(ref titulo);

                    // Unmatched lines are still added, so they show in the grid with Selecionado
                    // false.
                    if (!_titulos.Contains(titulo))
                        _titulos.Add(titulo);
                }

                posLinha++;
            }
        }

        /// <summary>
        /// Opens one context for the account lookup and for every title lookup of this file. A
        /// missing account throws a plain Exception, which the Lista page's filter does not catch.
        /// </summary>
        private void LeArquivoRetorno_Ret(string arquivo)
        {
            using (DBModel_TechAdmin cnn = new DBModel_TechAdmin())
            {
                // Every .ret file in the folder is read against this one account. SelectedValue
                // must be set before the Lista page is shown.
                int idConta = int.Parse(cbContaBancaria.SelectedValue.ToString());

                C035_ContasBancarias conta = cnn.C035_ContasBancarias.FirstOrDefault(a => a.C035_ID == idConta);

                if (conta == null)
                    throw new Exception("Conta não existente!");

                // The parser receives the whole account entity, so the file layout follows that
                // account.
                var boletoAdmin = new BoletoAdmin();
                var listaDeBoletos = boletoAdmin.LerArquivoRetorno(conta, arquivo);

                foreach (Boleto boleto in listaDeBoletos)
                {
                    // Only movement code "06" entries are taken as settled.
                    if (boleto.CodigoMovimentoRetorno != 06.ToString("00"))
                        //verifica se é um título baixado pelo boleto
                        continue;

                    // NumeroDocumento must parse as a long; it is matched directly to T003_ID.
                    long numeroDoc;
                    if (!long.TryParse(boleto.NumeroDocumento, out numeroDoc)) continue;

                    // Only titles already processed and still unpaid qualify. The rest are skipped
                    // and end up in the "Já processados" count.
                    var titulo = cnn.T003_Titulos.FirstOrDefault(a => a.T003_ID == numeroDoc &&
                                                                      a.T003_DataProcessamento != null &&
                                                                      a.T003_DataHora_Pagamento == null);

                    // A boleto whose number matches no open, processed title adds nothing, but it
                    // is still counted in the summary below.
                    if (titulo == null)
                        continue;

                    // Display fields come from the client and address linked to the database
                    // title, not from the file.
                    var entidade = titulo.Get_ClientePadrao();
                    var enderecoPrincipal = entidade.Get_EnderecoPadrao();

                    // These entries skip GetIdsInternos and arrive already selected, with their
                    // ids set. Multa and juros are merged into Juros. For example, document
                    // 100.00, multa 2.00, juros 0.50 and desconto 0 give ValorPago 102.50.
                    var titulo_arquivo = new Titulo_Arquivo
                        {
                            Selecionado = true,
                            C003Id = entidade.C003_ID,
                            T003Id = titulo.T003_ID,
                            CodigoCliente = entidade.C003_CNPJ_CPF,
                            NomeCliente = entidade.C003_RazaoSocial,
                            Cidade = enderecoPrincipal.C001_Municipios.C001_Nome,
                            Uf = enderecoPrincipal.C001_Municipios.S001_Sigla,
                            Valor = titulo.T003_ValorDocumento,
                            Desconto = boleto.ValorDesconto,
                            Juros = boleto.ValorMulta + boleto.ValorJuros,
                            ValorPago = titulo.T003_ValorDocumento + boleto.ValorMulta + boleto.ValorJuros - boleto.ValorDesconto,
                            Numero = boleto.NossoNumero,
                            Vencimento = boleto.DataVencimento,
                            Pagagamento = boleto.DataCredito,
                        };

                    if (!_titulos.Contains(titulo_arquivo))
                        _titulos.Add(titulo_arquivo);
                }

                // One summary box appears per .ret file. The first line counts every entry in the
                // file, whatever its movement code.
                var msg = new StringBuilder();
                msg.AppendLine(string.Format("Foram encontrados {0} titulos no arquivo!", listaDeBoletos.Count));
                msg.AppendLine("Segue o Resumo do Status:");
                msg.AppendLine(string.Format("     * A processar agora: {0}", _titulos.Count));
                // _titulos holds entries from every file read so far in this pass, not just this
                // one. This count is therefore only per file when a single file is read.
                msg.AppendLine(string.Format("     * Já processados...: {0}", listaDeBoletos.Count(a => a.CodigoMovimentoRetorno == 06.ToString("00")) - _titulos.Count));
                // Entries with movement code "09" are reported as cancelled and never loaded.
                msg.AppendLine(string.Format("     * Tit.Cancelados...: {0}", listaDeBoletos.Count(a => a.CodigoMovimentoRetorno == 09.ToString("00"))));
                // Counts everything that is neither "06" nor "09". The four lines therefore
                // account for each entry only when a single file is read.
                msg.AppendLine(string.Format("     * Outro Status.....: {0}", listaDeBoletos.Count(a => !(new string[] { 09.ToString("00"), 06.ToString("00") }).Contains(a.CodigoMovimentoRetorno))));

                MessageBox.Show(msg.ToString(), "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The list object itself is the data source. Rows reflect later changes to the same
        /// entries, but a new _titulos needs another FillGrid.
        /// </summary>
        private void FillGrid()
        {
            gridEX_Titulos.DataSource = _titulos;
            gridEX_Titulos.Refresh();
        }

        /// <summary>
        /// Runs only after the settlement commit. Its own catch keeps a file error from reaching
        /// the Finish handler, so the wizard still closes.
        /// </summary>
        private void TrataArquivosProcessados()
        {
            try
            {
                // With no destination folder, files whose path contains "baixa" are deleted
                // instead of moved. Files without it, .ret included, stay in the source folder
                // either way.
                if (string.IsNullOrEmpty(textBoxPastaProcessados.Text))
                {
                    // Only files directly in the source folder are seen, and subfolders are not
                    // searched. A failure partway leaves the files handled so far deleted and the
                    // rest in place.
                    var arquivos = Directory.GetFiles(textBoxPastaAProcessar.Text);

                    foreach (var arq in arquivos)
                        if (arq.ToLower().Contains("baixa"))
                        {
                            File.SetAttributes(arq, FileAttributes.Normal); //remove o attribute readonly, para exclusão
                            File.Delete(arq);
                        }
                }
                else
                {
                    var arquivos = Directory.GetFiles(textBoxPastaAProcessar.Text);

                    foreach (var arq in arquivos)
                        if (arq.ToLower().Contains("baixa"))
                        {
                            // The three slots take the day as ddMMyyyy, a three-digit sequence and
                            // the original extension.
                            var arquivo = @"Baixa_{0}_{1}{2}";
                            int sequencia = 1;
                            // The count is redone for each file, so each move raises the next
                            // number. With two files already named for today, the next is
                            // Baixa_<ddMMyyyy>_003 plus the original extension.
                            sequencia += Directory.GetFiles(textBoxPastaProcessados.Text, string.Format("*_{0}_*.*", DateTime.Now.ToString("ddMMyyyy"))).Length;

                            // GetExtension keeps the dot, so "baixa.txt" becomes
                            // Baixa_<day>_001.txt on the first move of the day.
                            arquivo = string.Format(arquivo, DateTime.Now.ToString("ddMMyyyy"), sequencia.ToString("000"), Path.GetExtension(arq));
                            arquivo = Path.Combine(textBoxPastaProcessados.Text, arquivo);

                            // Clearing read-only first lets File.Move succeed on a protected
                            // source file.
                            File.SetAttributes(arq, FileAttributes.Normal); //remove o attribute readonly, para mover
                            File.Move(arq, arquivo);
                            File.SetAttributes(arquivo, FileAttributes.Normal); //remove o attribute readonly, novo arquivo n/ca grav/caso seja atraves do sistema
                        }
                }
            }
            catch (Exception ex)
            {
                // The full exception text is logged. The user only sees a request to move the file
                // by hand.
                Misc.GravarLog(ex.FullMessage(), EventLogEntryType.Error);
                MessageBox.Show("Não foi possivel mover o arquivo de baixa. Mova manualmente.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// A position of 0 means unset; reading with it would index column -1.
        /// </summary>
        private bool isParametrizado()
        {
            // Stops at the first zero found. All eleven positions must be nonzero for the text
            // layout to count as set.
            if (Settings.Default.Posicao_Cidade.Equals(0)) return false;
            if (Settings.Default.Posicao_CodigoCliente.Equals(0)) return false;
            if (Settings.Default.Posicao_Desconto.Equals(0)) return false;
            if (Settings.Default.Posicao_Juros.Equals(0)) return false;
            if (Settings.Default.Posicao_NomeCliente.Equals(0)) return false;
            if (Settings.Default.Posicao_Numero.Equals(0)) return false;
            if (Settings.Default.Posicao_Pagamento.Equals(0)) return false;
            if (Settings.Default.Posicao_UF.Equals(0)) return false;
            if (Settings.Default.Posicao_Valor.Equals(0)) return false;
            if (Settings.Default.Posicao_ValorPago.Equals(0)) return false;
            if (Settings.Default.Posicao_Vencimento.Equals(0)) return false;

            return true;
        }

        /// <summary>
        /// Rounds to two places through a formatted string in the current culture. E.g. 1234.567
        /// becomes "1,234.57" (en-US) and parses back as 1234.57.
        /// </summary>
        private static decimal FormataValor(string valor)
        {
            // The grouping separators added by the format are accepted by the second
            // decimal.Parse, which allows thousands separators. Non-numeric input throws
            // FormatException at the first parse.
            string n = decimal.Parse(valor.Trim()).ToString("#,##0.00");
            return decimal.Parse(n);
        }

        /// <summary>
        /// Returns an empty string when a client and an unsettled title both match. Otherwise it
        /// returns the reasons. Selecionado is set from that result on every call, but C003Id and
        /// T003Id are only written on success, so a failed re-check keeps any ids set before.
        /// </summary>
        private static string GetIdsInternos(ref Titulo_Arquivo titulo)
        {
            // Reasons are appended one per line, so an empty builder means a full match.
            var msg = new StringBuilder();
            // A ref parameter cannot be captured in a lambda, so the queries below read this local
            // copy of the same reference.
            Titulo_Arquivo codigoCliente = titulo;

            using (DBModel_TechAdmin cnn = new DBModel_TechAdmin())
            {
                // The stored CNPJ/CPF string must match exactly. The text path formats the code
                // with ToCpfCnpj before this call, and the grid edit passes whatever the row
                // already holds.
                var c003 = cnn.C003_EntidadesDeRelacionamentos.FirstOrDefault(c => c.C003_CNPJ_CPF == codigoCliente.CodigoCliente);

                if (c003 == null)
                    msg.Append(string.Format("Cliente não encontrado: {0}-{1}.\n", titulo.CodigoCliente, titulo.NomeCliente));
                else
                {
                    // Matching is by linked client, exact Vencimento (time part included) and
                    // exact Valor. Two open titles of one client with the same date and value give
                    // whichever FirstOrDefault returns.
                    var t003 = cnn.T003_Titulos.FirstOrDefault(c => c.R014_TitulosXClienteXSoftware.FirstOrDefault(a => a.C003_ID == c003.C003_ID) != null &&
                                                                    c.T003_Data_Vencimento == codigoCliente.Vencimento &&
                                                                    c.T003_ValorDocumento == codigoCliente.Valor);
                    // A missing title is reported with the date and value that were searched for,
                    // so mismatches in either field can be traced.
                    if (t003 == null)
                        msg.Append(string.Format("Título não encontrado: Cliente:{0}-{1} | Vencimento:{2} | Valor:{3}.\n", titulo.CodigoCliente, titulo.NomeCliente, titulo.Vencimento, titulo.Valor));
                    else if (t003.T003_ValorPagamento != 0)
                        msg.Append(string.Format("Título já baixado. Baixa processada dia:{0} no valor de:R$ {1}.\n", t003.T003_DataHora_Pagamento, t003.T003_ValorPagamento.ToString("#,##0.00")));
                    else
                    {
                        // The ids are written only here, on a full match.
                        titulo.C003Id = c003.C003_ID;
                        titulo.T003Id = t003.T003_ID;
                    }
                }
            }

            // Selection follows the result, so a failing re-check on edit also clears the tick.
            titulo.Selecionado = msg.Length <= 0;
            return msg.ToString();
        }

        /// <summary>
        /// Predicate for the FindAll in TitulosSelecionados.
        /// </summary>
        private static bool IsSelecionado(Titulo_Arquivo titulos)
        {
            return titulos.Selecionado;
        }

        private void wizardPage_Arquivo_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            using (new DBModel_TechAdmin())
            {
                // Unparameterised: the box is forced on and locked, so the user must pass through
                // Parametros. Parameterised: it starts off and the Parametros page is skipped.
                checkBoxParametros.Checked = !isParametrizado();
                // Runs each time the page is shown, so a user's earlier choice on this box is
                // reset when returning to this page.
                checkBoxParametros.Enabled = isParametrizado();

                // Refilled on every display. The .ret reader takes the account id from this
                // combo's SelectedValue.
                FillCombo.ContaBancaria(cbContaBancaria);
            }
        }

        private void wizardPage_Arquivo_NextButtonClick(object sender, CancelEventArgs e)
        {
            // Empty folder text cancels before any directory is listed. The && guards below keep
            // GetFiles from being called on an empty path.
            e.Cancel = string.IsNullOrEmpty(textBoxPastaAProcessar.Text);

            // The three flags are .ret files present, .txt files present, and any file whose name
            // contains "baixa".
            bool existeArqui1 = !e.Cancel && Directory.GetFiles(textBoxPastaAProcessar.Text, "*.ret").Length != 0;
            bool existeArqui2 = !e.Cancel && Directory.GetFiles(textBoxPastaAProcessar.Text, "*.txt").Length != 0;
            bool existeArqui3 = !e.Cancel && Directory.GetFiles(textBoxPastaAProcessar.Text, "*baixa*").Length != 0;

            if (e.Cancel)
            {
                MessageBox.Show("É necessário selecionar o diretório onde o(s) arquivo(s) de baixa está(ão)!", "FenteDex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!(existeArqui1 || existeArqui2) || (!existeArqui1 && existeArqui2 && !existeArqui3))
            {
                e.Cancel = true;
                MessageBox.Show("Não existem arquivos de baixa na pasta selecionada!", "FenteDex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Cancelling stops the default move to Parametros; the page is set by hand
                // instead.
                if (!checkBoxParametros.Checked)
                {
                    e.Cancel = true;
                    wizard1.SelectedPage = wizardPage_Lista;
                }
            }
        }

        /// <summary>
        /// The saved positions are loaded into the boxes. A saved number above the box maximum of
        /// 47 makes the Value setter throw.
        /// </summary>
        private void wizardPage_Parametros_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            numericUpDownCidade_Pos.Value = Settings.Default.Posicao_Cidade;
            numericUpDownIdCliente_Pos.Value = Settings.Default.Posicao_CodigoCliente;
            numericUpDownDesconto_Pos.Value = Settings.Default.Posicao_Desconto;
            numericUpDownJuro_Pos.Value = Settings.Default.Posicao_Juros;
            numericUpDownNomeCliente_Pos.Value = Settings.Default.Posicao_NomeCliente;
            numericUpDownNumero_Pos.Value = Settings.Default.Posicao_Numero;
            numericUpDownPagto_Pos.Value = Settings.Default.Posicao_Pagamento;
            numericUpDownUF_Pos.Value = Settings.Default.Posicao_UF;
            numericUpDownValor_Pos.Value = Settings.Default.Posicao_Valor;
            numericUpDownValorPago_Pos.Value = Settings.Default.Posicao_ValorPago;
            numericUpDownVenc_Pos.Value = Settings.Default.Posicao_Vencimento;
        }

        private void wizardPage_Parametros_NextButtonClick(object sender, CancelEventArgs e)
        {
            // The decimal values are cast to int. Boxes accept 0 to 47, and 0 is what
            // isParametrizado rejects.
            Settings.Default.Posicao_Cidade = (int)numericUpDownCidade_Pos.Value;
            Settings.Default.Posicao_CodigoCliente = (int)numericUpDownIdCliente_Pos.Value;
            Settings.Default.Posicao_Desconto = (int)numericUpDownDesconto_Pos.Value;
            Settings.Default.Posicao_Juros = (int)numericUpDownJuro_Pos.Value;
            Settings.Default.Posicao_NomeCliente = (int)numericUpDownNomeCliente_Pos.Value;
            Settings.Default.Posicao_Numero = (int)numericUpDownNumero_Pos.Value;
            Settings.Default.Posicao_Pagamento = (int)numericUpDownPagto_Pos.Value;
            Settings.Default.Posicao_UF = (int)numericUpDownUF_Pos.Value;
            Settings.Default.Posicao_Valor = (int)numericUpDownValor_Pos.Value;
            Settings.Default.Posicao_ValorPago = (int)numericUpDownValorPago_Pos.Value;
            Settings.Default.Posicao_Vencimento = (int)numericUpDownVenc_Pos.Value;

            // Saved before validation, so zero positions are persisted even when the page refuses
            // to advance.
            Settings.Default.Save();

            // Stays on Parametros until all eleven positions are nonzero.
            e.Cancel = !isParametrizado();
        }

        /// <summary>
        /// Only the three parsing exception types in the filter keep the wizard on the earlier page
        /// with a message. Any other exception leaves this handler.
        /// </summary>
        private void wizardPage_Lista_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            try
            {
                LeArquivoRetorno();

                // An empty result, for example when every boleto was skipped, also blocks the move
                // to Lista.
                if (_titulos.Count == 0)
                {
                    e.Cancel = true;
                    MessageBox.Show("Não foram encontrados registros para baixa no(s) arquivo(s) da pasta selecionada.", "FenteDex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex) when (ex is IndexOutOfRangeException || ex is InvalidCastException || ex is FormatException)
            {
                e.Cancel = true;
                MessageBox.Show("Falha ao ler o arquivo, ele pode estar corrompido ou em outro formato, caso necessário defina novamente as parametrizações do arquivo.",
                                "Operação cancelada.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void wizardPage_Lista_NextButtonClick(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the user on Lista until at least one row is ticked.
            e.Cancel = TitulosSelecionados.Count.Equals(0);
            if (e.Cancel)
            {
                MessageBox.Show("Nenhum título foi selecionado para baixa!", "Tech Admin [Baixa de Títulos]", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                string msg = "Você selecionou {0} para efetuar a baixa, totalizando: R$ {1}";

                // The total sums ValorPago, while the settlement call uses Valor, Juros and
                // Desconto separately.
                decimal totalSelecionado = 0;
                foreach (Titulo_Arquivo titulo in TitulosSelecionados)
                    totalSelecionado += titulo.ValorPago;

                if (TitulosSelecionados.Count.Equals(_titulos.Count))
                    msg = string.Format(msg, string.Format("todos os títulos({0})", _titulos.Count), totalSelecionado.ToString("#,##0.00"));
                else
                    msg = string.Format(msg, string.Format("{0} de {1} títulos", TitulosSelecionados.Count, _titulos.Count), totalSelecionado.ToString("#,##0.00"));

                // The label sits on the Resumo page, so it is set here, just before that page
                // appears.
                labelInfo_Concluir.Text = msg;
            }
        }

        private void wizardPage_Lista_BackButtonClick(object sender, CancelEventArgs e)
        {
            // When Parametros is in the path, the wizard's default Back step leads there.
            if (checkBoxParametros.Checked)
                return;
            
            // Mirrors the forward skip: without Parametros, Back goes straight to Arquivo.
            e.Cancel = true;
            wizard1.SelectedPage = wizardPage_Arquivo;
        }

        /// <summary>
        /// Answering No leaves the wizard on Resumo with nothing written.
        /// </summary>
        private void wizardPage_Resumo_FinishButtonClick(object sender, CancelEventArgs e)
        {
            if (MessageBox.Show("Confirma o processado dos títulos selecionados?", "FenteDex", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                using (DBModel_TechAdmin cnn = new DBModel_TechAdmin())
                using (var db = cnn.Database.BeginTransaction())
                {
                    try
                    {
                        // All settlements go through cnn, so they share one transaction. The
                        // document's original Valor is passed, with Juros and Desconto separately.
                        foreach (Titulo_Arquivo titulo in TitulosSelecionados)
                        {
                            // Queried by the T003Id stored during matching. Each title returned
                            // gets its own settlement.
                            List<T003_Titulos> titulos = cnn.T003_Titulos.Where(a => a.T003_ID == titulo.T003Id).ToList();

                            foreach (var tipoTitulo in titulos)
                            {
                                // The client id passed on comes from the database title, not from
                                // the file row.
                                var cliente = tipoTitulo.Get_ClientePadrao();
                                // A new business object is created and disposed per title. Passing
                                // cnn makes it write within the open transaction.
                                using (var ts = new BaixaDeTitulos_BO())
                                {
                                    ts.SalvarBaixa(cliente.C003_ID, tipoTitulo.T003_ID, string.Format("Título baixado automáticamente. Baixa processada dia:{0}", DateTime.Now), titulo.Valor, titulo.Juros, titulo.Desconto, cnn, _login, false);
                                }
                            }
                        }

                        // Commit happens before the file moves. A move failure cannot undo the
                        // settlements, and any exception before this line rolls them all back.
                        db.Commit();

                        MessageBox.Show("Baixa processada com sucesso!", "FenteDex", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        TrataArquivosProcessados();
                        // Persists the welcome-screen checkbox, which is bound to Settings with
                        // OnPropertyChanged.
                        Settings.Default.Save();
                        // The wizard closes only on success; after a rollback it stays open on
                        // Resumo.
                        Close();
                    }
                    catch (Exception ex)
                    {
                        // The error is shown through ErrorManager and the form stays open, so the
                        // user can retry or cancel.
                        db.Rollback();
                        using (var em = new ErrorManager(ex))
                            em.ShowError();
                    }
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container disposed by Dispose below.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the five pages. Their order in WizardPages sets the default Next and Back
        /// sequence.
        /// </summary>
        private Wizard wizard1;
        private WizardPage wizardPage_Info;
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
        /// Bound to _titulos by FillGrid. Its EditingCell event triggers the re-match per row.
        /// </summary>
        private Janus.Windows.GridEX.GridEX gridEX_Titulos;
        private WizardPage wizardPage_Parametros;
        private Label labelInfo_Campos;
        private Label label5;
        private Label label4;
        private Label labelCampo_IdCliente;
        private Label labelInfo_Tamanho;
        private Label labelInfo_Posicao;
        private NumericUpDown numericUpDownUF_Tam;
        private NumericUpDown numericUpDownUF_Pos;
        private Label labelCampo_EstadoCliente;
        private NumericUpDown numericUpDownCidade_Tam;
        private NumericUpDown numericUpDownCidade_Pos;
        private Label labelCampo_CidadeCliente;
        private NumericUpDown numericUpDownNomeCliente_Tam;
        private NumericUpDown numericUpDownNomeCliente_Pos;
        private Label labelCampo_NomeCliente;
        private NumericUpDown numericUpDownIdCliente_Tam;
        private NumericUpDown numericUpDownIdCliente_Pos;
        private NumericUpDown numericUpDownValor_Tam;
        private NumericUpDown numericUpDownValor_Pos;
        private Label labelCampo_ValorDocumento;
        private NumericUpDown numericUpDownNumero_Tam;
        private NumericUpDown numericUpDownNumero_Pos;
        private Label labelCampo_NumeroTitulo;
        private NumericUpDown numericUpDownJuro_Tam;
        private NumericUpDown numericUpDownJuro_Pos;
        private Label labelCampo_Juros;
        private NumericUpDown numericUpDownDesconto_Tam;
        private NumericUpDown numericUpDownDesconto_Pos;
        private Label labelCampo_Desconto;
        private NumericUpDown numericUpDownPagto_Tam;
        private NumericUpDown numericUpDownPagto_Pos;
        private Label labelCampo_PagtoTitulo;
        private NumericUpDown numericUpDownVenc_Tam;
        private NumericUpDown numericUpDownVenc_Pos;
        private Label labelCampo_VencTitulo;
        /// <summary>
        /// Decides whether the Arquivo Next and Lista Back steps pass through Parametros.
        /// </summary>
        private CheckBox checkBoxParametros;
        private FolderBrowserDialog folderBrowserDialog;
        private Button buttonSelecaoPastaProcessados;
        private TextBox textBoxPastaProcessados;
        private Label label_PastaProcessados;
        private NumericUpDown numericUpDownValorPago_Tam;
        private NumericUpDown numericUpDownValorPago_Pos;
        private Label labelCampo_ValorPago;
        private Label labelInfo_Concluir;
        /// <summary>
        /// Filled by FillCombo.ContaBancaria. Its value picks the account used to read every .ret
        /// file.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.MultiColumnComboBox cbContaBancaria;
        private Label label6;

        /// <summary>
        /// Disposes the designer container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the page order Info, Arquivo, Parametros, Lista, Resumo and hooks every page event
        /// used above. It binds the welcome checkbox to its setting with OnPropertyChanged, caps
        /// each position box at 47, hides the size boxes, and disables both folder text boxes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WBaixaDeTitulos_Auto));
            Janus.Windows.GridEX.GridEXLayout gridEX_Titulos_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.wizard1 = new DevComponents.DotNetBar.Wizard();
            this.wizardPage_Info = new DevComponents.DotNetBar.WizardPage();
            this.chkEsconderBoasVindas = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.wizardPage_Arquivo = new DevComponents.DotNetBar.WizardPage();
            this.buttonSelecaoPastaProcessados = new System.Windows.Forms.Button();
            this.textBoxPastaProcessados = new System.Windows.Forms.TextBox();
            this.label_PastaProcessados = new System.Windows.Forms.Label();
            this.checkBoxParametros = new System.Windows.Forms.CheckBox();
            this.buttonSelecaoArquivo = new System.Windows.Forms.Button();
            this.textBoxPastaAProcessar = new System.Windows.Forms.TextBox();
            this.labelArquivo = new System.Windows.Forms.Label();
            this.wizardPage_Parametros = new DevComponents.DotNetBar.WizardPage();
            this.numericUpDownValorPago_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownValorPago_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_ValorPago = new System.Windows.Forms.Label();
            this.numericUpDownPagto_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownPagto_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_PagtoTitulo = new System.Windows.Forms.Label();
            this.numericUpDownVenc_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownVenc_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_VencTitulo = new System.Windows.Forms.Label();
            this.numericUpDownNumero_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownNumero_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_NumeroTitulo = new System.Windows.Forms.Label();
            this.numericUpDownJuro_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownJuro_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_Juros = new System.Windows.Forms.Label();
            this.numericUpDownDesconto_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownDesconto_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_Desconto = new System.Windows.Forms.Label();
            this.numericUpDownValor_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownValor_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_ValorDocumento = new System.Windows.Forms.Label();
            this.numericUpDownUF_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownUF_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_EstadoCliente = new System.Windows.Forms.Label();
            this.numericUpDownCidade_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownCidade_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_CidadeCliente = new System.Windows.Forms.Label();
            this.numericUpDownNomeCliente_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownNomeCliente_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_NomeCliente = new System.Windows.Forms.Label();
            this.numericUpDownIdCliente_Tam = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownIdCliente_Pos = new System.Windows.Forms.NumericUpDown();
            this.labelCampo_IdCliente = new System.Windows.Forms.Label();
            this.labelInfo_Tamanho = new System.Windows.Forms.Label();
            this.labelInfo_Posicao = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelInfo_Campos = new System.Windows.Forms.Label();
            this.wizardPage_Lista = new DevComponents.DotNetBar.WizardPage();
            this.gridEX_Titulos = new Janus.Windows.GridEX.GridEX();
            this.wizardPage_Resumo = new DevComponents.DotNetBar.WizardPage();
            this.labelInfo_Concluir = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.cbContaBancaria = new Syncfusion.Windows.Forms.Tools.MultiColumnComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.wizard1.SuspendLayout();
            this.wizardPage_Info.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.wizardPage_Arquivo.SuspendLayout();
            this.wizardPage_Parametros.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValorPago_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValorPago_Pos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPagto_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPagto_Pos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVenc_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVenc_Pos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumero_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumero_Pos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownJuro_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownJuro_Pos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDesconto_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDesconto_Pos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValor_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValor_Pos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUF_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUF_Pos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCidade_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCidade_Pos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNomeCliente_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNomeCliente_Pos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIdCliente_Tam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIdCliente_Pos)).BeginInit();
            this.wizardPage_Lista.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX_Titulos)).BeginInit();
            this.wizardPage_Resumo.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard1
            // 
            this.wizard1.BackButtonText = "< Anterior";
            this.wizard1.CancelButtonText = "Cancelar";
            this.wizard1.Cursor = System.Windows.Forms.Cursors.Default;
            this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard1.FinishButtonTabIndex = 3;
            this.wizard1.FinishButtonText = "Concluir";
            this.wizard1.LicenseKey = "<DOTNETBAR_LICENSE_KEY>";
            this.wizard1.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BackColorGradientAngle = 90;
            this.wizard1.FooterStyle.BorderBottomWidth = 1;
            this.wizard1.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderLeftWidth = 1;
            this.wizard1.FooterStyle.BorderRightWidth = 1;
            this.wizard1.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderTopWidth = 1;
            this.wizard1.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.wizard1.HeaderImage = ((System.Drawing.Image)(resources.GetObject("wizard1.HeaderImage")));
            this.wizard1.HeaderImageSize = new System.Drawing.Size(32, 32);
            this.wizard1.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
            this.wizard1.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.HeaderStyle.BorderBottomWidth = 1;
            this.wizard1.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.HeaderStyle.BorderLeftWidth = 1;
            this.wizard1.HeaderStyle.BorderRightWidth = 1;
            this.wizard1.HeaderStyle.BorderTopWidth = 1;
            this.wizard1.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.wizard1.HelpButtonText = "Ajuda";
            this.wizard1.HelpButtonVisible = false;
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.NextButtonText = "Próximo >";
            this.wizard1.Size = new System.Drawing.Size(781, 435);
            this.wizard1.TabIndex = 1;
            this.wizard1.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.wizardPage_Info,
            this.wizardPage_Arquivo,
            this.wizardPage_Parametros,
            this.wizardPage_Lista,
            this.wizardPage_Resumo});
            // 
            // wizardPage_Info
            // 
            this.wizardPage_Info.AllowDrop = true;
            this.wizardPage_Info.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage_Info.Controls.Add(this.chkEsconderBoasVindas);
            this.wizardPage_Info.Controls.Add(this.pictureBox1);
            this.wizardPage_Info.Controls.Add(this.label1);
            this.wizardPage_Info.Controls.Add(this.label2);
            this.wizardPage_Info.Controls.Add(this.label3);
            this.wizardPage_Info.InteriorPage = false;
            this.wizardPage_Info.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_Info.Name = "wizardPage_Info";
            this.wizardPage_Info.Size = new System.Drawing.Size(781, 389);
            this.wizardPage_Info.Style.BackColor = System.Drawing.Color.White;
            this.wizardPage_Info.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.wizardPage_Info.TabIndex = 0;
            // 
            // chkEsconderBoasVindas
            // 
            this.chkEsconderBoasVindas.AutoSize = true;
            this.chkEsconderBoasVindas.BackColor = System.Drawing.Color.Transparent;
            this.chkEsconderBoasVindas.Checked = Settings.Default.WBaixaDeTitulos_EsconderBoasVindas;
            this.chkEsconderBoasVindas.DataBindings.Add(new System.Windows.Forms.Binding("Checked", Settings.Default, "WBaixaDeTitulos_EsconderBoasVindas", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkEsconderBoasVindas.Location = new System.Drawing.Point(213, 239);
            this.chkEsconderBoasVindas.Name = "chkEsconderBoasVindas";
            this.chkEsconderBoasVindas.Size = new System.Drawing.Size(172, 17);
            this.chkEsconderBoasVindas.TabIndex = 2;
            this.chkEsconderBoasVindas.Text = "&Não exibir esta tela novamente";
            this.chkEsconderBoasVindas.UseVisualStyleBackColor = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(201, 386);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F);
            this.label1.Location = new System.Drawing.Point(210, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(557, 66);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bem vindo ao Assistente de Baixa de Título";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(210, 114);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(556, 183);
            this.label2.TabIndex = 1;
            this.label2.Text = "Este assistente lhe guiará através do processo de baixa de títulos a receber de entidades de relacionamento do tipo clientes.";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(210, 366);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(200, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Para continuar, clique em Próximo.";
            // 
            // wizardPage_Arquivo
            // 
            this.wizardPage_Arquivo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage_Arquivo.AntiAlias = false;
            this.wizardPage_Arquivo.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.wizardPage_Arquivo.Controls.Add(this.cbContaBancaria);
            this.wizardPage_Arquivo.Controls.Add(this.label6);
            this.wizardPage_Arquivo.Controls.Add(this.buttonSelecaoPastaProcessados);
            this.wizardPage_Arquivo.Controls.Add(this.textBoxPastaProcessados);
            this.wizardPage_Arquivo.Controls.Add(this.label_PastaProcessados);
            this.wizardPage_Arquivo.Controls.Add(this.checkBoxParametros);
            this.wizardPage_Arquivo.Controls.Add(this.buttonSelecaoArquivo);
            this.wizardPage_Arquivo.Controls.Add(this.textBoxPastaAProcessar);
            this.wizardPage_Arquivo.Controls.Add(this.labelArquivo);
            this.wizardPage_Arquivo.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Arquivo.Name = "wizardPage_Arquivo";
            this.wizardPage_Arquivo.PageDescription = "Selecione a pasta onde o(s) arquivo(s) de baixa está(ão)";
            this.wizardPage_Arquivo.PageTitle = "Localização de arquivo(s)";
            this.wizardPage_Arquivo.Size = new System.Drawing.Size(767, 305);
            this.wizardPage_Arquivo.TabIndex = 0;
            this.wizardPage_Arquivo.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizardPage_Arquivo_BeforePageDisplayed);
            this.wizardPage_Arquivo.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage_Arquivo_NextButtonClick);
            // 
            // buttonSelecaoPastaProcessados
            // 
            this.buttonSelecaoPastaProcessados.Location = new System.Drawing.Point(533, 106);
            this.buttonSelecaoPastaProcessados.Name = "buttonSelecaoPastaProcessados";
            this.buttonSelecaoPastaProcessados.Size = new System.Drawing.Size(24, 20);
            this.buttonSelecaoPastaProcessados.TabIndex = 5;
            this.buttonSelecaoPastaProcessados.Text = "...";
            this.buttonSelecaoPastaProcessados.UseVisualStyleBackColor = true;
            this.buttonSelecaoPastaProcessados.Click += new System.EventHandler(this.buttonSelecaoPastaProcessados_Click);
            // 
            // textBoxPastaProcessados
            // 
            this.textBoxPastaProcessados.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPastaProcessados.Enabled = false;
            this.textBoxPastaProcessados.Location = new System.Drawing.Point(69, 106);
            this.textBoxPastaProcessados.Name = "textBoxPastaProcessados";
            this.textBoxPastaProcessados.Size = new System.Drawing.Size(458, 20);
            this.textBoxPastaProcessados.TabIndex = 4;
            // 
            // label_PastaProcessados
            // 
            this.label_PastaProcessados.AutoSize = true;
            this.label_PastaProcessados.Location = new System.Drawing.Point(67, 91);
            this.label_PastaProcessados.Name = "label_PastaProcessados";
            this.label_PastaProcessados.Size = new System.Drawing.Size(271, 13);
            this.label_PastaProcessados.TabIndex = 3;
            this.label_PastaProcessados.Text = "Pasta para armazenar arquivo(s) de baixa processados.¹";
            // 
            // checkBoxParametros
            // 
            this.checkBoxParametros.AutoSize = true;
            this.checkBoxParametros.Location = new System.Drawing.Point(488, 256);
            this.checkBoxParametros.Name = "checkBoxParametros";
            this.checkBoxParametros.Size = new System.Drawing.Size(274, 17);
            this.checkBoxParametros.TabIndex = 8;
            this.checkBoxParametros.Text = "Parametrizar posicionamento dos campos no arquivo";
            this.checkBoxParametros.UseVisualStyleBackColor = true;
            // 
            // buttonSelecaoArquivo
            // 
            this.buttonSelecaoArquivo.Location = new System.Drawing.Point(532, 56);
            this.buttonSelecaoArquivo.Name = "buttonSelecaoArquivo";
            this.buttonSelecaoArquivo.Size = new System.Drawing.Size(24, 20);
            this.buttonSelecaoArquivo.TabIndex = 2;
            this.buttonSelecaoArquivo.Text = "...";
            this.buttonSelecaoArquivo.UseVisualStyleBackColor = true;
            this.buttonSelecaoArquivo.Click += new System.EventHandler(this.buttonSelecaoArquivo_Click);
            // 
            // textBoxPastaAProcessar
            // 
            this.textBoxPastaAProcessar.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPastaAProcessar.Enabled = false;
            this.textBoxPastaAProcessar.Location = new System.Drawing.Point(68, 56);
            this.textBoxPastaAProcessar.Name = "textBoxPastaAProcessar";
            this.textBoxPastaAProcessar.Size = new System.Drawing.Size(458, 20);
            this.textBoxPastaAProcessar.TabIndex = 1;
            // 
            // labelArquivo
            // 
            this.labelArquivo.AutoSize = true;
            this.labelArquivo.Location = new System.Drawing.Point(66, 41);
            this.labelArquivo.Name = "labelArquivo";
            this.labelArquivo.Size = new System.Drawing.Size(214, 13);
            this.labelArquivo.TabIndex = 0;
            this.labelArquivo.Text = "Pasta com o(s) arquivo(s) para efeutar baixa";
            // 
            // wizardPage_Parametros
            // 
            this.wizardPage_Parametros.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage_Parametros.AntiAlias = false;
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownValorPago_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownValorPago_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_ValorPago);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownPagto_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownPagto_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_PagtoTitulo);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownVenc_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownVenc_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_VencTitulo);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownNumero_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownNumero_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_NumeroTitulo);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownJuro_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownJuro_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_Juros);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownDesconto_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownDesconto_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_Desconto);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownValor_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownValor_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_ValorDocumento);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownUF_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownUF_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_EstadoCliente);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownCidade_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownCidade_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_CidadeCliente);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownNomeCliente_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownNomeCliente_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_NomeCliente);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownIdCliente_Tam);
            this.wizardPage_Parametros.Controls.Add(this.numericUpDownIdCliente_Pos);
            this.wizardPage_Parametros.Controls.Add(this.labelCampo_IdCliente);
            this.wizardPage_Parametros.Controls.Add(this.labelInfo_Tamanho);
            this.wizardPage_Parametros.Controls.Add(this.labelInfo_Posicao);
            this.wizardPage_Parametros.Controls.Add(this.label5);
            this.wizardPage_Parametros.Controls.Add(this.label4);
            this.wizardPage_Parametros.Controls.Add(this.labelInfo_Campos);
            this.wizardPage_Parametros.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Parametros.Name = "wizardPage_Parametros";
            this.wizardPage_Parametros.PageDescription = "Informe os parametros de leitura do arquivo";
            this.wizardPage_Parametros.PageTitle = "Parametrização de campos";
            this.wizardPage_Parametros.Size = new System.Drawing.Size(767, 305);
            this.wizardPage_Parametros.TabIndex = 8;
            this.wizardPage_Parametros.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizardPage_Parametros_BeforePageDisplayed);
            this.wizardPage_Parametros.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage_Parametros_NextButtonClick);
            // 
            // numericUpDownValorPago_Tam
            // 
            this.numericUpDownValorPago_Tam.Location = new System.Drawing.Point(429, 206);
            this.numericUpDownValorPago_Tam.Name = "numericUpDownValorPago_Tam";
            this.numericUpDownValorPago_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownValorPago_Tam.TabIndex = 28;
            this.numericUpDownValorPago_Tam.Visible = false;
            // 
            // numericUpDownValorPago_Pos
            // 
            this.numericUpDownValorPago_Pos.Location = new System.Drawing.Point(335, 206);
            this.numericUpDownValorPago_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownValorPago_Pos.Name = "numericUpDownValorPago_Pos";
            this.numericUpDownValorPago_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownValorPago_Pos.TabIndex = 27;
            // 
            // labelCampo_ValorPago
            // 
            this.labelCampo_ValorPago.AutoSize = true;
            this.labelCampo_ValorPago.Location = new System.Drawing.Point(38, 208);
            this.labelCampo_ValorPago.Name = "labelCampo_ValorPago";
            this.labelCampo_ValorPago.Size = new System.Drawing.Size(74, 13);
            this.labelCampo_ValorPago.TabIndex = 26;
            this.labelCampo_ValorPago.Text = "Valor Pago (=)";
            // 
            // numericUpDownPagto_Tam
            // 
            this.numericUpDownPagto_Tam.Location = new System.Drawing.Point(429, 284);
            this.numericUpDownPagto_Tam.Name = "numericUpDownPagto_Tam";
            this.numericUpDownPagto_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownPagto_Tam.TabIndex = 37;
            this.numericUpDownPagto_Tam.Visible = false;
            // 
            // numericUpDownPagto_Pos
            // 
            this.numericUpDownPagto_Pos.Location = new System.Drawing.Point(335, 284);
            this.numericUpDownPagto_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownPagto_Pos.Name = "numericUpDownPagto_Pos";
            this.numericUpDownPagto_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownPagto_Pos.TabIndex = 36;
            // 
            // labelCampo_PagtoTitulo
            // 
            this.labelCampo_PagtoTitulo.AutoSize = true;
            this.labelCampo_PagtoTitulo.Location = new System.Drawing.Point(38, 286);
            this.labelCampo_PagtoTitulo.Name = "labelCampo_PagtoTitulo";
            this.labelCampo_PagtoTitulo.Size = new System.Drawing.Size(134, 13);
            this.labelCampo_PagtoTitulo.TabIndex = 35;
            this.labelCampo_PagtoTitulo.Text = "Pagamento do Documento";
            // 
            // numericUpDownVenc_Tam
            // 
            this.numericUpDownVenc_Tam.Location = new System.Drawing.Point(429, 258);
            this.numericUpDownVenc_Tam.Name = "numericUpDownVenc_Tam";
            this.numericUpDownVenc_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownVenc_Tam.TabIndex = 34;
            this.numericUpDownVenc_Tam.Visible = false;
            // 
            // numericUpDownVenc_Pos
            // 
            this.numericUpDownVenc_Pos.Location = new System.Drawing.Point(335, 258);
            this.numericUpDownVenc_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownVenc_Pos.Name = "numericUpDownVenc_Pos";
            this.numericUpDownVenc_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownVenc_Pos.TabIndex = 33;
            // 
            // labelCampo_VencTitulo
            // 
            this.labelCampo_VencTitulo.AutoSize = true;
            this.labelCampo_VencTitulo.Location = new System.Drawing.Point(38, 260);
            this.labelCampo_VencTitulo.Name = "labelCampo_VencTitulo";
            this.labelCampo_VencTitulo.Size = new System.Drawing.Size(136, 13);
            this.labelCampo_VencTitulo.TabIndex = 32;
            this.labelCampo_VencTitulo.Text = "Vencimento do Documento";
            // 
            // numericUpDownNumero_Tam
            // 
            this.numericUpDownNumero_Tam.Location = new System.Drawing.Point(429, 232);
            this.numericUpDownNumero_Tam.Name = "numericUpDownNumero_Tam";
            this.numericUpDownNumero_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownNumero_Tam.TabIndex = 31;
            this.numericUpDownNumero_Tam.Visible = false;
            // 
            // numericUpDownNumero_Pos
            // 
            this.numericUpDownNumero_Pos.Location = new System.Drawing.Point(335, 232);
            this.numericUpDownNumero_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownNumero_Pos.Name = "numericUpDownNumero_Pos";
            this.numericUpDownNumero_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownNumero_Pos.TabIndex = 30;
            // 
            // labelCampo_NumeroTitulo
            // 
            this.labelCampo_NumeroTitulo.AutoSize = true;
            this.labelCampo_NumeroTitulo.Location = new System.Drawing.Point(38, 234);
            this.labelCampo_NumeroTitulo.Name = "labelCampo_NumeroTitulo";
            this.labelCampo_NumeroTitulo.Size = new System.Drawing.Size(117, 13);
            this.labelCampo_NumeroTitulo.TabIndex = 29;
            this.labelCampo_NumeroTitulo.Text = "Numero do Documento";
            // 
            // numericUpDownJuro_Tam
            // 
            this.numericUpDownJuro_Tam.Location = new System.Drawing.Point(429, 180);
            this.numericUpDownJuro_Tam.Name = "numericUpDownJuro_Tam";
            this.numericUpDownJuro_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownJuro_Tam.TabIndex = 25;
            this.numericUpDownJuro_Tam.Visible = false;
            // 
            // numericUpDownJuro_Pos
            // 
            this.numericUpDownJuro_Pos.Location = new System.Drawing.Point(335, 180);
            this.numericUpDownJuro_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownJuro_Pos.Name = "numericUpDownJuro_Pos";
            this.numericUpDownJuro_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownJuro_Pos.TabIndex = 24;
            // 
            // labelCampo_Juros
            // 
            this.labelCampo_Juros.AutoSize = true;
            this.labelCampo_Juros.Location = new System.Drawing.Point(38, 182);
            this.labelCampo_Juros.Name = "labelCampo_Juros";
            this.labelCampo_Juros.Size = new System.Drawing.Size(90, 13);
            this.labelCampo_Juros.TabIndex = 23;
            this.labelCampo_Juros.Text = "&Juro cobrado ( + )";
            // 
            // numericUpDownDesconto_Tam
            // 
            this.numericUpDownDesconto_Tam.Location = new System.Drawing.Point(429, 154);
            this.numericUpDownDesconto_Tam.Name = "numericUpDownDesconto_Tam";
            this.numericUpDownDesconto_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownDesconto_Tam.TabIndex = 22;
            this.numericUpDownDesconto_Tam.Visible = false;
            // 
            // numericUpDownDesconto_Pos
            // 
            this.numericUpDownDesconto_Pos.Location = new System.Drawing.Point(335, 154);
            this.numericUpDownDesconto_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownDesconto_Pos.Name = "numericUpDownDesconto_Pos";
            this.numericUpDownDesconto_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownDesconto_Pos.TabIndex = 21;
            // 
            // labelCampo_Desconto
            // 
            this.labelCampo_Desconto.AutoSize = true;
            this.labelCampo_Desconto.Location = new System.Drawing.Point(38, 156);
            this.labelCampo_Desconto.Name = "labelCampo_Desconto";
            this.labelCampo_Desconto.Size = new System.Drawing.Size(124, 13);
            this.labelCampo_Desconto.TabIndex = 20;
            this.labelCampo_Desconto.Text = "Desconto concedido ( - )";
            // 
            // numericUpDownValor_Tam
            // 
            this.numericUpDownValor_Tam.Location = new System.Drawing.Point(429, 128);
            this.numericUpDownValor_Tam.Name = "numericUpDownValor_Tam";
            this.numericUpDownValor_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownValor_Tam.TabIndex = 19;
            this.numericUpDownValor_Tam.Visible = false;
            // 
            // numericUpDownValor_Pos
            // 
            this.numericUpDownValor_Pos.Location = new System.Drawing.Point(335, 128);
            this.numericUpDownValor_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownValor_Pos.Name = "numericUpDownValor_Pos";
            this.numericUpDownValor_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownValor_Pos.TabIndex = 18;
            // 
            // labelCampo_ValorDocumento
            // 
            this.labelCampo_ValorDocumento.AutoSize = true;
            this.labelCampo_ValorDocumento.Location = new System.Drawing.Point(38, 130);
            this.labelCampo_ValorDocumento.Name = "labelCampo_ValorDocumento";
            this.labelCampo_ValorDocumento.Size = new System.Drawing.Size(123, 13);
            this.labelCampo_ValorDocumento.TabIndex = 17;
            this.labelCampo_ValorDocumento.Text = "Valor do documento ( + )";
            // 
            // numericUpDownUF_Tam
            // 
            this.numericUpDownUF_Tam.Location = new System.Drawing.Point(429, 102);
            this.numericUpDownUF_Tam.Name = "numericUpDownUF_Tam";
            this.numericUpDownUF_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownUF_Tam.TabIndex = 16;
            this.numericUpDownUF_Tam.Visible = false;
            // 
            // numericUpDownUF_Pos
            // 
            this.numericUpDownUF_Pos.Location = new System.Drawing.Point(335, 102);
            this.numericUpDownUF_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownUF_Pos.Name = "numericUpDownUF_Pos";
            this.numericUpDownUF_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownUF_Pos.TabIndex = 15;
            // 
            // labelCampo_EstadoCliente
            // 
            this.labelCampo_EstadoCliente.AutoSize = true;
            this.labelCampo_EstadoCliente.Location = new System.Drawing.Point(38, 104);
            this.labelCampo_EstadoCliente.Name = "labelCampo_EstadoCliente";
            this.labelCampo_EstadoCliente.Size = new System.Drawing.Size(90, 13);
            this.labelCampo_EstadoCliente.TabIndex = 14;
            this.labelCampo_EstadoCliente.Text = "Estado do Cliente";
            // 
            // numericUpDownCidade_Tam
            // 
            this.numericUpDownCidade_Tam.Location = new System.Drawing.Point(429, 76);
            this.numericUpDownCidade_Tam.Name = "numericUpDownCidade_Tam";
            this.numericUpDownCidade_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownCidade_Tam.TabIndex = 13;
            this.numericUpDownCidade_Tam.Visible = false;
            // 
            // numericUpDownCidade_Pos
            // 
            this.numericUpDownCidade_Pos.Location = new System.Drawing.Point(335, 76);
            this.numericUpDownCidade_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownCidade_Pos.Name = "numericUpDownCidade_Pos";
            this.numericUpDownCidade_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownCidade_Pos.TabIndex = 12;
            // 
            // labelCampo_CidadeCliente
            // 
            this.labelCampo_CidadeCliente.AutoSize = true;
            this.labelCampo_CidadeCliente.Location = new System.Drawing.Point(38, 78);
            this.labelCampo_CidadeCliente.Name = "labelCampo_CidadeCliente";
            this.labelCampo_CidadeCliente.Size = new System.Drawing.Size(90, 13);
            this.labelCampo_CidadeCliente.TabIndex = 11;
            this.labelCampo_CidadeCliente.Text = "Cidade do Cliente";
            // 
            // numericUpDownNomeCliente_Tam
            // 
            this.numericUpDownNomeCliente_Tam.Location = new System.Drawing.Point(429, 50);
            this.numericUpDownNomeCliente_Tam.Name = "numericUpDownNomeCliente_Tam";
            this.numericUpDownNomeCliente_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownNomeCliente_Tam.TabIndex = 10;
            this.numericUpDownNomeCliente_Tam.Visible = false;
            // 
            // numericUpDownNomeCliente_Pos
            // 
            this.numericUpDownNomeCliente_Pos.Location = new System.Drawing.Point(335, 50);
            this.numericUpDownNomeCliente_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownNomeCliente_Pos.Name = "numericUpDownNomeCliente_Pos";
            this.numericUpDownNomeCliente_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownNomeCliente_Pos.TabIndex = 9;
            // 
            // labelCampo_NomeCliente
            // 
            this.labelCampo_NomeCliente.AutoSize = true;
            this.labelCampo_NomeCliente.Location = new System.Drawing.Point(38, 52);
            this.labelCampo_NomeCliente.Name = "labelCampo_NomeCliente";
            this.labelCampo_NomeCliente.Size = new System.Drawing.Size(85, 13);
            this.labelCampo_NomeCliente.TabIndex = 8;
            this.labelCampo_NomeCliente.Text = "Nome do Cliente";
            // 
            // numericUpDownIdCliente_Tam
            // 
            this.numericUpDownIdCliente_Tam.Location = new System.Drawing.Point(429, 24);
            this.numericUpDownIdCliente_Tam.Name = "numericUpDownIdCliente_Tam";
            this.numericUpDownIdCliente_Tam.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownIdCliente_Tam.TabIndex = 7;
            this.numericUpDownIdCliente_Tam.Visible = false;
            // 
            // numericUpDownIdCliente_Pos
            // 
            this.numericUpDownIdCliente_Pos.Location = new System.Drawing.Point(335, 24);
            this.numericUpDownIdCliente_Pos.Maximum = new decimal(new int[] {
            47,
            0,
            0,
            0});
            this.numericUpDownIdCliente_Pos.Name = "numericUpDownIdCliente_Pos";
            this.numericUpDownIdCliente_Pos.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownIdCliente_Pos.TabIndex = 6;
            // 
            // labelCampo_IdCliente
            // 
            this.labelCampo_IdCliente.AutoSize = true;
            this.labelCampo_IdCliente.Location = new System.Drawing.Point(38, 26);
            this.labelCampo_IdCliente.Name = "labelCampo_IdCliente";
            this.labelCampo_IdCliente.Size = new System.Drawing.Size(118, 13);
            this.labelCampo_IdCliente.TabIndex = 5;
            this.labelCampo_IdCliente.Text = "Identificação do Cliente";
            // 
            // labelInfo_Tamanho
            // 
            this.labelInfo_Tamanho.AutoSize = true;
            this.labelInfo_Tamanho.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfo_Tamanho.Location = new System.Drawing.Point(428, 0);
            this.labelInfo_Tamanho.Name = "labelInfo_Tamanho";
            this.labelInfo_Tamanho.Size = new System.Drawing.Size(59, 13);
            this.labelInfo_Tamanho.TabIndex = 3;
            this.labelInfo_Tamanho.Text = "Tamanho";
            this.labelInfo_Tamanho.Visible = false;
            // 
            // labelInfo_Posicao
            // 
            this.labelInfo_Posicao.AutoSize = true;
            this.labelInfo_Posicao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfo_Posicao.Location = new System.Drawing.Point(337, 0);
            this.labelInfo_Posicao.Name = "labelInfo_Posicao";
            this.labelInfo_Posicao.Size = new System.Drawing.Size(52, 13);
            this.labelInfo_Posicao.TabIndex = 2;
            this.labelInfo_Posicao.Text = "Posição";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(17, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(726, 1);
            this.label5.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label4.Location = new System.Drawing.Point(19, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(724, 1);
            this.label4.TabIndex = 1;
            // 
            // labelInfo_Campos
            // 
            this.labelInfo_Campos.AutoSize = true;
            this.labelInfo_Campos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfo_Campos.Location = new System.Drawing.Point(38, 0);
            this.labelInfo_Campos.Name = "labelInfo_Campos";
            this.labelInfo_Campos.Size = new System.Drawing.Size(51, 13);
            this.labelInfo_Campos.TabIndex = 0;
            this.labelInfo_Campos.Text = "Campos";
            // 
            // wizardPage_Lista
            // 
            this.wizardPage_Lista.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage_Lista.AntiAlias = false;
            this.wizardPage_Lista.Controls.Add(this.gridEX_Titulos);
            this.wizardPage_Lista.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Lista.Name = "wizardPage_Lista";
            this.wizardPage_Lista.PageDescription = "Confirme o(s) título(s) a ser(em) baixado(s)";
            this.wizardPage_Lista.PageTitle = "Títulos listados";
            this.wizardPage_Lista.Size = new System.Drawing.Size(767, 305);
            this.wizardPage_Lista.TabIndex = 7;
            this.wizardPage_Lista.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizardPage_Lista_BeforePageDisplayed);
            this.wizardPage_Lista.BackButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage_Lista_BackButtonClick);
            this.wizardPage_Lista.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage_Lista_NextButtonClick);
            // 
            // gridEX_Titulos
            // 
            this.gridEX_Titulos.AlternatingColors = true;
            this.gridEX_Titulos.BuiltInTextsData = resources.GetString("gridEX_Titulos.BuiltInTextsData");
            this.gridEX_Titulos.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            gridEX_Titulos_DesignTimeLayout.LayoutString = resources.GetString("gridEX_Titulos_DesignTimeLayout.LayoutString");
            this.gridEX_Titulos.DesignTimeLayout = gridEX_Titulos_DesignTimeLayout;
            this.gridEX_Titulos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEX_Titulos.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.gridEX_Titulos.FilterRowButtonStyle = Janus.Windows.GridEX.FilterRowButtonStyle.ConditionOperatorDropDown;
            this.gridEX_Titulos.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridEX_Titulos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.gridEX_Titulos.GroupByBoxVisible = false;
            this.gridEX_Titulos.Location = new System.Drawing.Point(0, 0);
            this.gridEX_Titulos.Name = "gridEX_Titulos";
            this.gridEX_Titulos.RecordNavigator = true;
            this.gridEX_Titulos.Size = new System.Drawing.Size(767, 305);
            this.gridEX_Titulos.TabIndex = 5;
            this.gridEX_Titulos.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.gridEX_Titulos.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gridEX_Titulos_EditingCell);
            // 
            // wizardPage_Resumo
            // 
            this.wizardPage_Resumo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage_Resumo.AntiAlias = false;
            this.wizardPage_Resumo.Controls.Add(this.labelInfo_Concluir);
            this.wizardPage_Resumo.Location = new System.Drawing.Point(7, 72);
            this.wizardPage_Resumo.Name = "wizardPage_Resumo";
            this.wizardPage_Resumo.PageDescription = "Clique em CONCLUIR para processar a baixa do(s) título(s) ou em CANCELAR para fechar o assistente e cancelar o processo.";
            this.wizardPage_Resumo.PageTitle = "Processar a baixa";
            this.wizardPage_Resumo.Size = new System.Drawing.Size(767, 305);
            this.wizardPage_Resumo.TabIndex = 0;
            this.wizardPage_Resumo.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage_Resumo_FinishButtonClick);
            // 
            // labelInfo_Concluir
            // 
            this.labelInfo_Concluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfo_Concluir.Location = new System.Drawing.Point(88, 88);
            this.labelInfo_Concluir.Name = "labelInfo_Concluir";
            this.labelInfo_Concluir.Size = new System.Drawing.Size(588, 96);
            this.labelInfo_Concluir.TabIndex = 0;
            this.labelInfo_Concluir.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbContaBancaria
            // 
            this.cbContaBancaria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbContaBancaria.Location = new System.Drawing.Point(70, 156);
            this.cbContaBancaria.Name = "cbContaBancaria";
            this.cbContaBancaria.Size = new System.Drawing.Size(457, 21);
            this.cbContaBancaria.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(67, 140);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(305, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Conta bancária (Default), caso cliente não tenha parametrizado";
            // 
            // WBaixaDeTitulos_Auto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 435);
            this.ControlBox = false;
            this.Controls.Add(this.wizard1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "WBaixaDeTitulos_Auto";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "BaixaEmTitulos_Auto";
            this.Text = "Assistente de Baixa de Títulos";
            this.Load += new System.EventHandler(this.WBaixaDeTitulos_Auto_Load);
            this.wizard1.ResumeLayout(false);
            this.wizardPage_Info.ResumeLayout(false);
            this.wizardPage_Info.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.wizardPage_Arquivo.ResumeLayout(false);
            this.wizardPage_Arquivo.PerformLayout();
            this.wizardPage_Parametros.ResumeLayout(false);
            this.wizardPage_Parametros.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValorPago_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValorPago_Pos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPagto_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPagto_Pos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVenc_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVenc_Pos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumero_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumero_Pos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownJuro_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownJuro_Pos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDesconto_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDesconto_Pos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValor_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValor_Pos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUF_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUF_Pos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCidade_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCidade_Pos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNomeCliente_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNomeCliente_Pos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIdCliente_Tam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIdCliente_Pos)).EndInit();
            this.wizardPage_Lista.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX_Titulos)).EndInit();
            this.wizardPage_Resumo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
