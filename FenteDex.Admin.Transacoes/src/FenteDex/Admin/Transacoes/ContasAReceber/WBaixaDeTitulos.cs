/*
 * Runs a three-page wizard that settles one receivable title at a time. Page two lists titles from
 * vw_T003_Titulos_AReceber whose competence date falls up to the chosen year and month. Page three
 * reads the selected grid row by fixed column positions and takes the payment amounts, with
 * UI_CalcularSaldo keeping a running balance. Finish accepts only a zero balance and saves through
 * BaixaDeTitulos_BO inside one transaction, then returns to page two, which reloads the grid. The
 * amounts are exchanged as two-decimal strings in the text boxes and parsed with Convert.ToDecimal
 * wherever they are needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Syncfusion.Windows.Forms.Tools;
using FenteDex.Admin.Bases;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Admin.FrameworkAdmin.Library.ErrorManager;
using FenteDex.Admin.FrameworkAdmin.UI;
using FenteDex.Admin.Security;
using FenteDex.Admin.Transacoes.Properties;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using Janus.Windows.GridEX;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
  /// <summary>
  /// ToolboxItem(false) keeps the form out of the designer toolbox; it is only opened in code with
  /// a Login.
  /// </summary>
  [ToolboxItem(false)]
  public class WBaixaDeTitulos : Form
  {
    /// <summary>
    /// Used only as an argument to SalvarBaixa, so the settlement is recorded against this login.
    /// </summary>
    private readonly Login _login;
    
    /// <summary>
    /// Each GRID_* value is a column position in the root table after RetrieveStructure, so it
    /// follows the view's column order. GRID_IsRenegociacao is also a switch case label in
    /// ColumnClick, so these values must stay compile-time constants.
    /// </summary>
    private const int GRID_Titulo_ID = 0;
    private const int GRID_Cliente_ID = 1;
    private const int GRID_PlanoDeConta_ID = 2;
    private const int GRID_Cliente_CNPJ = 3;
    private const int GRID_Cliente_RazaoSocial = 4;
    private const int GRID_Cliente_NomeFantasia = 5;
    private const int GRID_Titulo_DataDeVecto = 6;
    private const int GRID_Titulo_Valor = 7;
    private const int GRID_Titulo_HistoricoDeLancamento = 8;
    private const int GRID_PlanoDeConta_Descricao = 9;
    private const int GRID_Software_Descricao = 10;
    private const int GRID_Cliente_IE = 11;
    private const int GRID_IsRenegociacao = 12;
    /// <summary>
    /// False until Load has set both combos, so the combo handler ignores the selection changes
    /// that Load itself causes.
    /// </summary>
    private bool _formReady;

    private Wizard wizard1;
    private WizardPage wizardPage1;
    private Label label1;
    private Label label2;
    private Label label3;
    private PictureBox pictureBox1;
    private CheckBox chkEsconderBoasVindas;
    private WizardPage wizardPage2;
    /// <summary>
    /// Page three and SavarBaixa read from this grid's current row, so the title chosen on page two
    /// is carried forward through the grid alone.
    /// </summary>
    private GridEX gridEX1;
    private MultiColumnComboBox cboAno;
    private Label label5;
    private MultiColumnComboBox cboMes;
    private Label label4;
    private WizardPage wizardPage3;
    private Label label8;
    private Label label7;
    private Label label6;
    /// <summary>
    /// The five amount boxes hold text such as "0,00". UI_CalcularSaldo normalizes that text, and
    /// SavarBaixa parses it again when saving.
    /// </summary>
    private TSTextBox txtPagto_ValorDeposito;
    private TSTextBox txtPagto_ValorBanco;
    private TSTextBox txtPagto_ValorJuro;
    private Label label11;
    private TSTextBox txtPagto_ValorDesconto;
    private Label label10;
    private Label label9;
    /// <summary>
    /// Holds the title value as N2 text. The waiver copies this text into the discount box, and the
    /// balance starts from it.
    /// </summary>
    private Label lblPagto_ValorDocumento;
    private Label label12;
    private TSTextBox txtPagto_ValorOutros;
    /// <summary>
    /// Written only by UI_CalcularSaldo and the post-save reset. Finish parses it and requires
    /// exactly zero.
    /// </summary>
    private Label lblPagto_Saldo;
    private Label label13;
    private TSTextBox txtPagto_HistoricoDeBaixa;
    private Label lblPagto_HistoricoDeLancamento;
    private Label label14;
    private ErrorProvider errorProvider1;
    private Label lblPagto_Cliente;
    private Label label15;
    private CheckBox chkIsIsencao;

    public WBaixaDeTitulos(Login login)
    {
      InitializeComponent();
      this._login = login;
      // Instance field initializers run before the constructor body, so _buttonColumnClick already
      // points to the static handler when it is subscribed here.
      gridEX1.ColumnButtonClick+= _buttonColumnClick;
    }

    private readonly ColumnActionEventHandler _buttonColumnClick = ColumnClick;
    /// <summary>
    /// Readonly and never assigned after its initializer, so the FormClosing check always reaches
    /// the confirmation prompt.
    /// </summary>
    private readonly Boolean _wizardFinished=false;
    /// <summary>
    /// Container that owns errorProvider1. Dispose releases it.
    /// </summary>
    private IContainer components = null;


    private void chkIsIsencao_CheckedChanged(object sender, EventArgs e)
    {
      // Unchecked uses the editable text box colour; checked uses the read-only label colour. The
      // same colour is applied to all five payment fields.
      Color oldColor = (chkIsIsencao.Checked == false) ? txtPagto_HistoricoDeBaixa.BackColor : lblPagto_HistoricoDeLancamento.BackColor;

      // Each box is enabled only while the waiver is unchecked, so a waiver locks every payment
      // input.
      txtPagto_ValorDesconto.Enabled = (chkIsIsencao.Checked == false);
      txtPagto_ValorDesconto.BackColor = oldColor;

      txtPagto_ValorJuro.Enabled = (chkIsIsencao.Checked == false);
      txtPagto_ValorJuro.BackColor = oldColor;

      txtPagto_ValorBanco.Enabled = (chkIsIsencao.Checked == false);
      txtPagto_ValorBanco.BackColor = oldColor;

      txtPagto_ValorDeposito.Enabled = (chkIsIsencao.Checked == false);
      txtPagto_ValorDeposito.BackColor = oldColor;

      txtPagto_ValorOutros.Enabled = (chkIsIsencao.Checked == false);
      txtPagto_ValorOutros.BackColor = oldColor;
      
      // reset formas de pagamento saldo p/ 0
      txtPagto_ValorDesconto.Text = "0,00";
      // The reset also runs when the box is unchecked, so leaving a waiver clears the discount it
      // had filled in.
      txtPagto_ValorJuro.Text = "0,00";
      txtPagto_ValorBanco.Text = "0,00";
      txtPagto_ValorDeposito.Text = "0,00";
      txtPagto_ValorOutros.Text = "0,00";

      // A waiver puts the full document value into the discount, which brings the balance to zero
      // and saves the waiver as a full discount.
      if (chkIsIsencao.Checked)
      {
        // quando clicado fica automaticamente com pagto via desconto
        txtPagto_ValorDesconto.Text = lblPagto_ValorDocumento.Text;
      }

      // Example: with a document value of 250,00 and the waiver checked, the discount becomes
      // 250,00 and the balance becomes 0,00. Unchecked, the balance goes back to 250,00.
      UI_CalcularSaldo();
    }

    private void cboCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Load sets both combo values, which raises this event before the form is ready. The flag
      // stops the grid query from running on a half-initialized year/month selection.
      if (_formReady)
        wizardPage2_BeforePageDisplayed(null, null);
    }

    private void txtPagtos_Leave(object sender, EventArgs e)
    {
      // Shared Leave handler for all five amount boxes. Leaving any one of them normalizes every
      // box and refreshes the balance.
      UI_CalcularSaldo();
    }

    private void WBaixaDeTitulos_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Closing asks for confirmation; answering No keeps the form open.
      if (!_wizardFinished)
      {
        // Button2 is the default, so pressing Enter answers No and keeps the wizard open.
        if (MessageBox.Show("Você tem certeza que deseja cancelar o assistente de baixa de título?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
          e.Cancel = true;
      }
    }

    private void WBaixaDeTitulos_Load(object sender, EventArgs e)
    {
      // Reloads the stored settings so the bound "hide welcome page" checkbox shows the saved
      // value before it is tested below.
      Settings.Default.Reload();

      // Year choices come from titles with T003_Tipo "C" and no payment date. The current year is
      // then preselected.
      FillCombo.Anos_Titulos(this.cboAno, c => c.T003_Tipo == "C" && c.T003_DataHora_Pagamento == null);
      Misc.ComboBox_SetValue(this.cboAno, DateTime.Today.Year);
      
      FillCombo.Meses(this.cboMes);
      Misc.ComboBox_SetValue(this.cboMes, DateTime.Now.Month);

      
      // When the user chose to hide the welcome page, the wizard opens directly on title
      // selection.
      if (chkEsconderBoasVindas.Checked)
        this.wizard1.SelectedPage = this.wizardPage2;

      // Set last, so later combo changes reload the grid.
      _formReady = true;
    }

    /// <summary>
    /// Also called by the combo handler with null arguments; neither argument is read. It runs each
    /// time page two is shown, including after a successful save, so the grid always reflects the
    /// latest data.
    /// </summary>
    private void wizardPage2_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
    {
      try
      {
        // Titles whose competence date falls on or before the last day of the selected month are
        // listed.
        DateTime dataFinal = datetime.LastDayOfMonth(new DateTime(
          Int32.Parse(cboAno.SelectedValue.ToString()),
          Int32.Parse(cboMes.SelectedValue.ToString()), 1));

        // A fresh context per load; the rows are copied into a list before it is disposed.
        using (var db = new DBModel_TechAdmin())
        {
          // Only the competence date filters here, and rows are sorted by company name for
          // display.
          var rv = db.vw_T003_Titulos_AReceber
              .Where(c => c.T003_Data_Competencia <= dataFinal)
              .OrderBy(c => c.C003_RazaoSocial);

          gridEX1.DataSource = rv.ToList();

          // With no rows, the method returns before formatting, because the index-based column
          // setup below needs the retrieved structure.
          if (rv.Any() == false)
            return;
        }

        // Builds the grid columns from the bound list. The index lookups below fail if this step
        // is skipped.
        gridEX1.RetrieveStructure();
        gridEX1.Refresh();

        // Format the grid
        gridEX1.AllowEdit = InheritableBoolean.False;
        

        // The indexes here and the GRID_* constants must follow the column order of
        // vw_T003_Titulos_AReceber. GetValue and the button handler read cells by these positions.
        GridEXColumn colTitulo_ID = gridEX1.RootTable.Columns[GRID_Titulo_ID];
        // Title, client and chart-of-account IDs are hidden but still bound, so GetValue and
        // ColumnClick can read them.
        gridEX1.RootTable.Columns[GRID_Cliente_ID].Visible =
          gridEX1.RootTable.Columns[GRID_PlanoDeConta_ID].Visible = colTitulo_ID.Visible = false;

        gridEX1.RootTable.Columns[GRID_Cliente_CNPJ].Caption = "CNPJ";
        gridEX1.RootTable.Columns[GRID_Cliente_RazaoSocial].Caption = "Razão Social";
        gridEX1.RootTable.Columns[GRID_Cliente_NomeFantasia].Caption = "Nome Fantasia";

        gridEX1.RootTable.Columns[GRID_Titulo_DataDeVecto].Caption = "Data de Vecto";
        gridEX1.RootTable.Columns[GRID_Titulo_DataDeVecto].FormatString = "dd/MM/yyyy";
        gridEX1.RootTable.Columns[GRID_Titulo_Valor].Caption = "Valor";
        gridEX1.RootTable.Columns[GRID_Titulo_Valor].FormatString = "#,###.00";
        gridEX1.RootTable.Columns[GRID_Titulo_Valor].TextAlignment = gridEX1.RootTable.Columns[GRID_Titulo_Valor].HeaderAlignment = TextAlignment.Far;
        // Hidden here but copied into the launch-history label on page three.
        gridEX1.RootTable.Columns[GRID_Titulo_HistoricoDeLancamento].Visible = false;

        gridEX1.RootTable.Columns[GRID_PlanoDeConta_Descricao].Caption = "P.C.";
        gridEX1.RootTable.Columns[GRID_Software_Descricao].Caption = "Produto";
        // Hidden here but shown as the third line of the client label on page three.
        gridEX1.RootTable.Columns[GRID_Cliente_IE].Visible = false;
        gridEX1.RootTable.Columns[GRID_IsRenegociacao].Caption = "Renegociação";
        gridEX1.RootTable.Columns[GRID_IsRenegociacao].ButtonStyle = ButtonStyle.TextButton;
        gridEX1.RootTable.Columns[GRID_IsRenegociacao].ButtonText = "Detalhar";
        gridEX1.RootTable.Columns[GRID_IsRenegociacao].ButtonToolTipText = "Detalha os titulos que estão vinculados a esse titulo.";

        // Looked up by name, since this column has no GRID_* constant.
        gridEX1.RootTable.Columns["T003_IsRenovacaoContratual"].Caption = "Renovação Contratual";
        gridEX1.RootTable.Columns["T003_IsRenovacaoContratual"].ColumnType = ColumnType.CheckBox;

        // show filter selectors
        for (int i = 0; i < gridEX1.RootTable.Columns.Count; i++)
        {
          // Only visible columns get a drop-down filter, so the hidden ID columns cannot be
          // filtered.
          if (gridEX1.RootTable.Columns[i].Visible)
            gridEX1.RootTable.Columns[i].FilterEditType = FilterEditType.DropDownList;
        }

        
        // Runs last so widths fit the final captions and formats.
        gridEX1.AutoSizeColumns();
      }
      catch (Exception ex)
      {
        // Parse, query and formatting errors all end up here. The grid keeps whatever data source
        // and formatting were applied before the failure.
        using (ErrorManager error = new ErrorManager(ex))
        {
          error.ShowError();
        }
      }
    }
    /// <summary>
    /// Static because it is assigned in a field initializer, which cannot reference instance
    /// members. It reads the grid from sender.
    /// </summary>
    private static void ColumnClick(object sender, ColumnActionEventArgs e)
    {
      // The sender is the grid that raised the event, which lets the static handler work without
      // instance state.
      GridEX grid = (GridEX)sender;

      int i = e.Column.Index;

      // Only the renegotiation button column acts. A click in any other column does nothing.
      switch (i)
      {
        case GRID_IsRenegociacao:
          // Cell 0 is the title ID (GRID_Titulo_ID).
          var id_titulo = grid.CurrentRow.Cells[GRID_Titulo_ID].Value;

          using (var db = new DBModel_TechAdmin())
          {
            // Find looks up the primary key using the raw cell value from the hidden ID column.
            T003_Titulos t = db.T003_Titulos.Find(id_titulo);

            // Details are shown only for an existing title flagged as a renegotiation. Any other
            // case shows a message.
            if (t != null && t.T003_IsRenegociacao)
            {
              // ToList runs while the context is still open, so the dialog receives a materialized
              // list.
              var detalhar = new DetalhesTitulosRenovacao(
                t.T003_Titulos2.ToList());
              detalhar.ShowDialog();
            }
            else
            {
              MessageBox.Show("Titulo não é uma renegociação",
                "Operação cancelada!", MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
            }
          }

          break;
      }
    }


    private void wizardPage2_NextButtonClick(object sender, CancelEventArgs e)
    {
      // Clears markers from an earlier attempt so only the current failure is shown.
      errorProvider1.Clear();
      // Cancel defaults to true, so the page advances only when the grid has rows and a title row
      // is current.
      e.Cancel = true;

      // GetValue reads the current row. It returns null when no title row is current, which blocks
      // advancing.
      if (gridEX1.RowCount == 0)
        errorProvider1.SetError(gridEX1, "Nenhum título disponível para baixa!");
      else if (gridEX1.GetValue(GRID_Titulo_ID) == null)
        errorProvider1.SetError(gridEX1, "Selecione um título a ser dado baixa!");
      else
        e.Cancel = false;
    }

    private void wizardPage3_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
    {
      // Shows razão social, CNPJ and IE on separate lines, read from the current row.
      lblPagto_Cliente.Text = gridEX1.GetValue(GRID_Cliente_RazaoSocial) + Environment.NewLine +
                              gridEX1.GetValue(GRID_Cliente_CNPJ) + Environment.NewLine +
                              gridEX1.GetValue(GRID_Cliente_IE);

      // Formatted with two decimals so the balance calculation and the waiver copy parse it like
      // the input fields.
      lblPagto_ValorDocumento.Text = string.Format("{0:N2}", Convert.ToDecimal(gridEX1.GetValue(GRID_Titulo_Valor).ToString()));
      lblPagto_HistoricoDeLancamento.Text = gridEX1.GetValue(GRID_Titulo_HistoricoDeLancamento).ToString();

      // CheckedChanged does not fire if the box is already unchecked. The handler is called
      // directly so every newly selected title starts with all values reset and the balance
      // recomputed.
      chkIsIsencao.Checked = false;
      chkIsIsencao_CheckedChanged(sender, e);
    }

    // MAIN
    private void wizardPage3_FinishButtonClick(object sender, CancelEventArgs e)
    {
      // Clears an earlier balance or history error before validating again.
      errorProvider1.Clear();

      // The settlement is accepted only when the balance is exactly zero. A waiver also requires a
      // non-blank reason.
      if (Convert.ToDecimal(lblPagto_Saldo.Text) == 0)
      {
        // Trim makes a whitespace-only history count as blank for a waiver.
        if (chkIsIsencao.Checked && String.IsNullOrEmpty(txtPagto_HistoricoDeBaixa.Text.Trim()))
        {
          e.Cancel = true; //avisa que o wizard ainda não esta completado
          errorProvider1.SetError(txtPagto_HistoricoDeBaixa, String.Format("Você precisa informar um historico de baixa, no qual ocorreu o motivo da isenção!"));
        }
        else
        {
          // No is the default button, so an accidental Enter does not save.
          if (MessageBox.Show("Você confirma a baixa de título?", "Atenção", MessageBoxButtons.YesNo,
            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
          {
            // Save last operation
            Settings.Default.Save();

            if (SavarBaixa())
            {
              // Cancel stays true even on success, so the wizard does not close and another title
              // can be settled. Going back to page 2 reloads the grid through its
              // BeforePageDisplayed handler.
              e.Cancel = true; //avisa que o wizard ainda não esta completado

              // Cleanup
              txtPagto_HistoricoDeBaixa.Text = lblPagto_HistoricoDeLancamento.Text = String.Empty;
              // Puts the fields back to their designer defaults so the next title starts clean.
              txtPagto_ValorBanco.Text = txtPagto_ValorDeposito.Text = txtPagto_ValorDesconto.Text = txtPagto_ValorJuro.Text = txtPagto_ValorOutros.Text =
                lblPagto_ValorDocumento.Text = lblPagto_Saldo.Text = "0,00";

              //Go back to the title selection page. Have some data already in.
              this.wizard1.SelectedPage = this.wizardPage2;
            }
          }
          else
          {
            // Declining the confirmation keeps page three open with the entered values.
            e.Cancel = true; //avisa que o wizard ainda não esta completado
          }
        }
      }
      else
      {
        // Example: document 100,00 with bank 90,00 leaves 10,00, so finishing is refused until the
        // amounts account for it.
        e.Cancel = true; //avisa que o wizard ainda não esta completado
        errorProvider1.SetError(lblPagto_Saldo, String.Format("Você precisa informar as formas de pagamento, desconto concedido e juro cobrado!"));
      }
    }

    /// <summary>
    /// Recomputes the balance from the five inputs: document − bank − deposit − discount − others +
    /// interest. A non-numeric entry is reset to 0,00. An entry with no comma is read as cents, so
    /// "12345" becomes 123,45. Example: document 100,00, interest 10,00, discount 5,00, bank 105,00
    /// gives 0,00.
    /// </summary>
    private void UI_CalcularSaldo()
    {
      /*
         Valor do documento ( + )           
             Desconto concedido ( - )           
             Juro cobrado ( + )                 
             Pagto via outros ( - )             
             Pagto no banco ( - )               
             Pagto via depósito ( - )           
      */

      if (!txtPagto_ValorBanco.Text.IsNumeric()) txtPagto_ValorBanco.Text = "0,00";
      else if (txtPagto_ValorBanco.Text.IndexOf(",") == -1) txtPagto_ValorBanco.Text = String.Format("{0:N2}", Convert.ToDecimal(txtPagto_ValorBanco.Text) / 100);

      // Same rule as the bank box: text without a comma is divided by 100, so "5" becomes 0,05 and
      // "1500" becomes 15,00.
      if (!txtPagto_ValorDeposito.Text.IsNumeric()) txtPagto_ValorDeposito.Text = "0,00";
      else if (txtPagto_ValorDeposito.Text.IndexOf(",") == -1)
      {
        txtPagto_ValorDeposito.Text = String.Format("{0:N2}", Convert.ToDecimal(txtPagto_ValorDeposito.Text) / 100);
      }

      if (!txtPagto_ValorDesconto.Text.IsNumeric()) txtPagto_ValorDesconto.Text = "0,00";
      else if (txtPagto_ValorDesconto.Text.IndexOf(",") == -1)
      {
        txtPagto_ValorDesconto.Text = String.Format("{0:N2}", Convert.ToDecimal(txtPagto_ValorDesconto.Text) / 100);
      }

      if (!txtPagto_ValorJuro.Text.IsNumeric()) txtPagto_ValorJuro.Text = "0,00";
      else if (txtPagto_ValorJuro.Text.IndexOf(",") == -1) txtPagto_ValorJuro.Text = String.Format("{0:N2}", Convert.ToDecimal(txtPagto_ValorJuro.Text) / 100);

      if (!txtPagto_ValorOutros.Text.IsNumeric()) txtPagto_ValorOutros.Text = "0,00";
      else if (txtPagto_ValorOutros.Text.IndexOf(",") == -1) txtPagto_ValorOutros.Text = String.Format("{0:N2}", Convert.ToDecimal(txtPagto_ValorOutros.Text) / 100);

      // Example: document 100,00, bank 50,00, deposit 30,00, discount 5,00, others 0,00 and
      // interest 0,00 give 15,00. Parsing and N2 use the current culture, and the comma tests
      // assume a comma as the decimal separator.
      lblPagto_Saldo.Text = String.Format("{0:N2}",
        Convert.ToDecimal(lblPagto_ValorDocumento.Text) -
        Convert.ToDecimal(txtPagto_ValorBanco.Text) -
        Convert.ToDecimal(txtPagto_ValorDeposito.Text) -
        Convert.ToDecimal(txtPagto_ValorDesconto.Text) -
        Convert.ToDecimal(txtPagto_ValorOutros.Text) +
        Convert.ToDecimal(txtPagto_ValorJuro.Text));
    }

    private bool SavarBaixa()
    {
      // Stays true unless the catch runs, so the caller learns of failure only through this flag.
      bool rv = true;

      // One context and one transaction cover the whole settlement. The transaction is disposed
      // before the context.
      using (var dbContext = new DBModel_TechAdmin())
      using (var trans = dbContext.Database.BeginTransaction())
      {
        try
        {
          decimal ValorDesconto = Convert.ToDecimal(txtPagto_ValorDesconto.Text);
          decimal ValorJuro = Convert.ToDecimal(txtPagto_ValorJuro.Text);
          // Bank, deposit and others are summed as the amount actually received. Discount and
          // interest are kept separate.
          decimal ValorRecebido = Convert.ToDecimal(txtPagto_ValorBanco.Text) + Convert.ToDecimal(txtPagto_ValorDeposito.Text) + Convert.ToDecimal(txtPagto_ValorOutros.Text);
          // When the balance is zero, document = received + discount − interest, so the
          // amortization equals the document value. Example: received 105, interest 10, discount 5
          // gives 100.
          decimal ValorAmortizacao = ValorRecebido - ValorJuro + ValorDesconto;

          // Client and title IDs are read from the grid's current row. The history text joins the
          // current time with the user's note.
          using (BaixaDeTitulos_BO baixa = new BaixaDeTitulos_BO())
          {
            // The context is passed in so the business object's writes join this transaction.
            // Commit is reached only if SalvarBaixa returns without throwing.
            baixa.SalvarBaixa(Convert.ToInt32(gridEX1.GetValue(GRID_Cliente_ID).ToString()), Convert.ToInt32(gridEX1.GetValue(GRID_Titulo_ID).ToString()),
              string.Format("Título baixado manualmente. Baixa processada dia: {0}\nObs Usuario: {1}", DateTime.Now, txtPagto_HistoricoDeBaixa.Text), ValorAmortizacao, ValorJuro, ValorDesconto, dbContext, _login, chkIsIsencao.Checked);
            
            // Commits only after SalvarBaixa returns without throwing. An exception skips this
            // line and goes to the rollback.
            trans.Commit();
          }
        }
        catch (Exception ex)
        {
          // Any failure rolls back the whole settlement, shows the error and returns false, so the
          // finish handler keeps the entered values on screen.
          trans.Rollback();
          rv = false;
          using (ErrorManager error = new ErrorManager(ex))
          {
            error.ShowError();
          }
        }
      }
      // False tells the finish handler to keep page three and its values.
      return rv;
    }

    /// <summary>
    /// Standard dispose pattern: the components container, and with it errorProvider1, is released
    /// only on an explicit dispose.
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
    /// Creates the three wizard pages and wires every handler: page events, combo changes, amount
    /// box Leave, the waiver checkbox, Load and FormClosing. The combo handlers are attached here,
    /// before Load, which is why _formReady exists. The welcome checkbox is bound to a setting with
    /// OnPropertyChanged, so Settings.Default.Save at finish stores its value.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(WBaixaDeTitulos));
      this.wizard1 = new Wizard();
      this.wizardPage1 = new WizardPage();
      this.chkEsconderBoasVindas = new CheckBox();
      this.pictureBox1 = new PictureBox();
      this.label1 = new Label();
      this.label2 = new Label();
      this.label3 = new Label();
      this.wizardPage2 = new WizardPage();
      this.cboAno = new MultiColumnComboBox();
      this.label5 = new Label();
      this.cboMes = new MultiColumnComboBox();
      this.label4 = new Label();
      this.gridEX1 = new GridEX();
      this.wizardPage3 = new WizardPage();
      this.lblPagto_Cliente = new Label();
      this.label15 = new Label();
      this.lblPagto_HistoricoDeLancamento = new Label();
      this.label14 = new Label();
      this.label13 = new Label();
      this.txtPagto_HistoricoDeBaixa = new TSTextBox();
      this.lblPagto_Saldo = new Label();
      this.txtPagto_ValorOutros = new TSTextBox();
      this.label6 = new Label();
      this.lblPagto_ValorDocumento = new Label();
      this.label12 = new Label();
      this.txtPagto_ValorJuro = new TSTextBox();
      this.label11 = new Label();
      this.txtPagto_ValorDesconto = new TSTextBox();
      this.label10 = new Label();
      this.label9 = new Label();
      this.txtPagto_ValorDeposito = new TSTextBox();
      this.label8 = new Label();
      this.txtPagto_ValorBanco = new TSTextBox();
      this.label7 = new Label();
      this.errorProvider1 = new ErrorProvider(this.components);
      this.chkIsIsencao = new CheckBox();
      this.wizard1.SuspendLayout();
      this.wizardPage1.SuspendLayout();
      ((ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.wizardPage2.SuspendLayout();
      ((ISupportInitialize)(this.gridEX1)).BeginInit();
      this.wizardPage3.SuspendLayout();
      ((ISupportInitialize)(this.errorProvider1)).BeginInit();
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
      this.wizard1.FooterStyle.BackColor = SystemColors.Control;
      this.wizard1.FooterStyle.BackColorGradientAngle = 90;
      this.wizard1.FooterStyle.BorderBottomWidth = 1;
      this.wizard1.FooterStyle.BorderColor = SystemColors.Control;
      this.wizard1.FooterStyle.BorderLeftWidth = 1;
      this.wizard1.FooterStyle.BorderRightWidth = 1;
      this.wizard1.FooterStyle.BorderTop = eStyleBorderType.Etched;
      this.wizard1.FooterStyle.BorderTopColor = SystemColors.Control;
      this.wizard1.FooterStyle.BorderTopWidth = 1;
      this.wizard1.FooterStyle.TextAlignment = eStyleTextAlignment.Center;
      this.wizard1.FooterStyle.TextColorSchemePart = eColorSchemePart.PanelText;
      this.wizard1.HeaderImage = ((Image)(resources.GetObject("wizard1.HeaderImage")));
      this.wizard1.HeaderImageSize = new Size(32, 32);
      this.wizard1.HeaderStyle.BackColor = Color.FromArgb(255, 255, 255);
      this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
      this.wizard1.HeaderStyle.BorderBottom = eStyleBorderType.Etched;
      this.wizard1.HeaderStyle.BorderBottomWidth = 1;
      this.wizard1.HeaderStyle.BorderColor = SystemColors.Control;
      this.wizard1.HeaderStyle.BorderLeftWidth = 1;
      this.wizard1.HeaderStyle.BorderRightWidth = 1;
      this.wizard1.HeaderStyle.BorderTopWidth = 1;
      this.wizard1.HeaderStyle.TextAlignment = eStyleTextAlignment.Center;
      this.wizard1.HeaderStyle.TextColorSchemePart = eColorSchemePart.PanelText;
      this.wizard1.HelpButtonText = "Ajuda";
      this.wizard1.HelpButtonVisible = false;
      this.wizard1.Location = new Point(0, 0);
      this.wizard1.Name = "wizard1";
      this.wizard1.NextButtonText = "Próximo >";
      this.wizard1.Size = new Size(1001, 499);
      this.wizard1.TabIndex = 0;
      this.wizard1.WizardPages.AddRange(new WizardPage[] {
        this.wizardPage1,
        this.wizardPage2,
        this.wizardPage3});
      // 
      // wizardPage1
      // 
      this.wizardPage1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      this.wizardPage1.Controls.Add(this.chkEsconderBoasVindas);
      this.wizardPage1.Controls.Add(this.pictureBox1);
      this.wizardPage1.Controls.Add(this.label1);
      this.wizardPage1.Controls.Add(this.label2);
      this.wizardPage1.Controls.Add(this.label3);
      this.wizardPage1.InteriorPage = false;
      this.wizardPage1.Location = new Point(0, 0);
      this.wizardPage1.Name = "wizardPage1";
      this.wizardPage1.Size = new Size(1001, 453);
      this.wizardPage1.Style.BackColor = Color.White;
      this.wizardPage1.Style.BackgroundImagePosition = eStyleBackgroundImage.TopLeft;
      this.wizardPage1.TabIndex = 0;
      // 
      // chkEsconderBoasVindas
      // 
      this.chkEsconderBoasVindas.AutoSize = true;
      this.chkEsconderBoasVindas.BackColor = Color.Transparent;
      this.chkEsconderBoasVindas.Checked = Settings.Default.WBaixaDeTitulos_EsconderBoasVindas;
      this.chkEsconderBoasVindas.DataBindings.Add(new Binding("Checked", Settings.Default, "WBaixaDeTitulos_EsconderBoasVindas", true, DataSourceUpdateMode.OnPropertyChanged));
      this.chkEsconderBoasVindas.Location = new Point(213, 239);
      this.chkEsconderBoasVindas.Name = "chkEsconderBoasVindas";
      this.chkEsconderBoasVindas.Size = new Size(172, 17);
      this.chkEsconderBoasVindas.TabIndex = 2;
      this.chkEsconderBoasVindas.Text = "&Não exibir esta tela novamente";
      this.chkEsconderBoasVindas.UseVisualStyleBackColor = false;
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new Point(3, 3);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new Size(204, 447);
      this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 4;
      this.pictureBox1.TabStop = false;
      // 
      // label1
      // 
      this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      this.label1.BackColor = Color.Transparent;
      this.label1.Font = new Font("Tahoma", 16F);
      this.label1.Location = new Point(210, 18);
      this.label1.Name = "label1";
      this.label1.Size = new Size(777, 66);
      this.label1.TabIndex = 0;
      this.label1.Text = "Bem vindo ao Assistente de Baixa de Título";
      // 
      // label2
      // 
      this.label2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      this.label2.BackColor = Color.Transparent;
      this.label2.Location = new Point(210, 114);
      this.label2.Name = "label2";
      this.label2.Size = new Size(776, 247);
      this.label2.TabIndex = 1;
      this.label2.Text = "Este assistente lhe guiará através do processo de baixa de títulos a receber de entidades de relacionamento do tipo clientes.";
      // 
      // label3
      // 
      this.label3.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this.label3.BackColor = Color.Transparent;
      this.label3.Location = new Point(210, 430);
      this.label3.Name = "label3";
      this.label3.Size = new Size(200, 13);
      this.label3.TabIndex = 3;
      this.label3.Text = "Para continuar, clique em Próximo.";
      // 
      // wizardPage2
      // 
      this.wizardPage2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      this.wizardPage2.AntiAlias = false;
      this.wizardPage2.BackButtonEnabled = eWizardButtonState.True;
      this.wizardPage2.Controls.Add(this.cboAno);
      this.wizardPage2.Controls.Add(this.label5);
      this.wizardPage2.Controls.Add(this.cboMes);
      this.wizardPage2.Controls.Add(this.label4);
      this.wizardPage2.Controls.Add(this.gridEX1);
      this.wizardPage2.Location = new Point(7, 72);
      this.wizardPage2.Name = "wizardPage2";
      this.wizardPage2.PageDescription = "Selecione aqui o título a ser liquidado";
      this.wizardPage2.PageTitle = "Seleção de Títulos";
      this.wizardPage2.Size = new Size(987, 369);
      this.wizardPage2.TabIndex = 0;
      this.wizardPage2.BeforePageDisplayed += new WizardCancelPageChangeEventHandler(this.wizardPage2_BeforePageDisplayed);
      this.wizardPage2.NextButtonClick += new CancelEventHandler(this.wizardPage2_NextButtonClick);
      // 
      // cboAno
      // 
      this.cboAno.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cboAno.Location = new Point(926, 0);
      this.cboAno.Name = "cboAno";
      this.cboAno.Size = new Size(56, 21);
      this.cboAno.TabIndex = 3;
      this.cboAno.SelectedIndexChanged += new EventHandler(this.cboCombo_SelectedIndexChanged);
      // 
      // label5
      // 
      this.label5.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      this.label5.AutoSize = true;
      this.label5.Location = new Point(867, 0);
      this.label5.Name = "label5";
      this.label5.Size = new Size(55, 13);
      this.label5.TabIndex = 2;
      this.label5.Text = "do &ano de";
      // 
      // cboMes
      // 
      this.cboMes.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cboMes.Location = new Point(762, 0);
      this.cboMes.Name = "cboMes";
      this.cboMes.Size = new Size(97, 21);
      this.cboMes.TabIndex = 1;
      this.cboMes.SelectedIndexChanged += new EventHandler(this.cboCombo_SelectedIndexChanged);
      // 
      // label4
      // 
      this.label4.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      this.label4.AutoSize = true;
      this.label4.Location = new Point(564, 0);
      this.label4.Name = "label4";
      this.label4.Size = new Size(194, 13);
      this.label4.TabIndex = 0;
      this.label4.Text = "Somente com competencia até o &mês de";
      // 
      // gridEX1
      // 
      this.gridEX1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      this.gridEX1.BuiltInTextsData = resources.GetString("gridEX1.BuiltInTextsData");
      this.gridEX1.DefaultFilterRowComparison = FilterConditionOperator.Contains;
      this.gridEX1.FilterMode = FilterMode.Automatic;
      this.gridEX1.FilterRowButtonStyle = FilterRowButtonStyle.ConditionOperatorDropDown;
      this.gridEX1.FilterRowUpdateMode = FilterRowUpdateMode.WhenValueChanges;
      this.gridEX1.FocusStyle = FocusStyle.Solid;
      this.gridEX1.GroupByBoxVisible = false;
      this.gridEX1.Location = new Point(12, 27);
      this.gridEX1.Name = "gridEX1";
      this.gridEX1.RecordNavigator = true;
      this.gridEX1.Size = new Size(975, 342);
      this.gridEX1.TabIndex = 4;
      // 
      // wizardPage3
      // 
      this.wizardPage3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      this.wizardPage3.AntiAlias = false;
      this.wizardPage3.Controls.Add(this.chkIsIsencao);
      this.wizardPage3.Controls.Add(this.lblPagto_Cliente);
      this.wizardPage3.Controls.Add(this.label15);
      this.wizardPage3.Controls.Add(this.lblPagto_HistoricoDeLancamento);
      this.wizardPage3.Controls.Add(this.label14);
      this.wizardPage3.Controls.Add(this.label13);
      this.wizardPage3.Controls.Add(this.txtPagto_HistoricoDeBaixa);
      this.wizardPage3.Controls.Add(this.lblPagto_Saldo);
      this.wizardPage3.Controls.Add(this.txtPagto_ValorOutros);
      this.wizardPage3.Controls.Add(this.lblPagto_ValorDocumento);
      this.wizardPage3.Controls.Add(this.label12);
      this.wizardPage3.Controls.Add(this.txtPagto_ValorJuro);
      this.wizardPage3.Controls.Add(this.txtPagto_ValorDesconto);
      this.wizardPage3.Controls.Add(this.label11);
      this.wizardPage3.Controls.Add(this.label10);
      this.wizardPage3.Controls.Add(this.label9);
      this.wizardPage3.Controls.Add(this.txtPagto_ValorDeposito);
      this.wizardPage3.Controls.Add(this.txtPagto_ValorBanco);
      this.wizardPage3.Controls.Add(this.label8);
      this.wizardPage3.Controls.Add(this.label7);
      this.wizardPage3.Controls.Add(this.label6);
      this.wizardPage3.Location = new Point(7, 72);
      this.wizardPage3.Name = "wizardPage3";
      this.wizardPage3.PageDescription = "Informe aqui como foi realizado o pagamento pelo cliente";
      this.wizardPage3.PageTitle = "Definição das formas de pagamento do título";
      this.wizardPage3.Size = new Size(987, 369);
      this.wizardPage3.TabIndex = 0;
      this.wizardPage3.BeforePageDisplayed += new WizardCancelPageChangeEventHandler(this.wizardPage3_BeforePageDisplayed);
      this.wizardPage3.FinishButtonClick += new CancelEventHandler(this.wizardPage3_FinishButtonClick);
      // 
      // lblPagto_Cliente
      // 
      this.lblPagto_Cliente.BorderStyle = BorderStyle.Fixed3D;
      this.lblPagto_Cliente.Location = new Point(380, 25);
      this.lblPagto_Cliente.Name = "lblPagto_Cliente";
      this.lblPagto_Cliente.Size = new Size(384, 47);
      this.lblPagto_Cliente.TabIndex = 16;
      // 
      // label15
      // 
      this.label15.AutoSize = true;
      this.label15.Location = new Point(253, 25);
      this.label15.Name = "label15";
      this.label15.Size = new Size(39, 13);
      this.label15.TabIndex = 15;
      this.label15.Text = "Cliente";
      // 
      // lblPagto_HistoricoDeLancamento
      // 
      this.lblPagto_HistoricoDeLancamento.BorderStyle = BorderStyle.Fixed3D;
      this.lblPagto_HistoricoDeLancamento.Location = new Point(380, 78);
      this.lblPagto_HistoricoDeLancamento.Name = "lblPagto_HistoricoDeLancamento";
      this.lblPagto_HistoricoDeLancamento.Size = new Size(384, 46);
      this.lblPagto_HistoricoDeLancamento.TabIndex = 18;
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new Point(253, 78);
      this.label14.Name = "label14";
      this.label14.Size = new Size(121, 13);
      this.label14.TabIndex = 17;
      this.label14.Text = "Histórico de lançamento";
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new Point(253, 130);
      this.label13.Name = "label13";
      this.label13.Size = new Size(91, 13);
      this.label13.TabIndex = 19;
      this.label13.Text = "&Histórico de baixa";
      // 
      // txtPagto_HistoricoDeBaixa
      // 
      this.txtPagto_HistoricoDeBaixa.AllowBeginEmptys = false;
      this.txtPagto_HistoricoDeBaixa.AllowDecimals = true;
      this.txtPagto_HistoricoDeBaixa.AllowDuplicateEmptys = false;
      this.txtPagto_HistoricoDeBaixa.AllowEndEmptys = false;
      this.txtPagto_HistoricoDeBaixa.AllowNegativeNumbers = false;
      this.txtPagto_HistoricoDeBaixa.AllowSpecialSymbols = true;
      this.txtPagto_HistoricoDeBaixa.AutoEnter = true;
      this.txtPagto_HistoricoDeBaixa.AutoNavigate = true;
      this.txtPagto_HistoricoDeBaixa.AutoSelect = true;
      this.txtPagto_HistoricoDeBaixa.AutoTab = false;
      this.txtPagto_HistoricoDeBaixa.DefaultText = "";
      this.txtPagto_HistoricoDeBaixa.EditMask = "";
      this.txtPagto_HistoricoDeBaixa.FocusForeColor = Color.DarkRed;
      this.txtPagto_HistoricoDeBaixa.FocusLabel = this.label13;
      this.txtPagto_HistoricoDeBaixa.FocusLabelBold = false;
      this.txtPagto_HistoricoDeBaixa.FocusLabelForeColor = Color.Blue;
      this.txtPagto_HistoricoDeBaixa.FocusLabelUnderline = true;
      this.txtPagto_HistoricoDeBaixa.Format = TSTextBox.TSTextBoxFormatType.Text;
      this.txtPagto_HistoricoDeBaixa.Location = new Point(380, 130);
      this.txtPagto_HistoricoDeBaixa.MandatoryFill = false;
      this.txtPagto_HistoricoDeBaixa.MandatoryFillFlag = " (*)";
      this.txtPagto_HistoricoDeBaixa.MandatoryFillMessage = "Este campo não pode ficar vazio!";
      this.txtPagto_HistoricoDeBaixa.Multiline = true;
      this.txtPagto_HistoricoDeBaixa.Name = "txtPagto_HistoricoDeBaixa";
      this.txtPagto_HistoricoDeBaixa.NumbersOfDecimals = ((byte)(2));
      this.txtPagto_HistoricoDeBaixa.Size = new Size(384, 73);
      this.txtPagto_HistoricoDeBaixa.TabIndex = 20;
      this.txtPagto_HistoricoDeBaixa.ValueBounds = TSTextBox.TSTextBoxValueBounds.None;
      this.txtPagto_HistoricoDeBaixa.ValueBoundsMax = "";
      this.txtPagto_HistoricoDeBaixa.ValueBoundsMin = "";
      // 
      // lblPagto_Saldo
      // 
      this.lblPagto_Saldo.BorderStyle = BorderStyle.Fixed3D;
      this.lblPagto_Saldo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.lblPagto_Saldo.Location = new Point(134, 183);
      this.lblPagto_Saldo.Name = "lblPagto_Saldo";
      this.lblPagto_Saldo.Size = new Size(100, 20);
      this.lblPagto_Saldo.TabIndex = 14;
      this.lblPagto_Saldo.Text = "0,00";
      this.lblPagto_Saldo.TextAlign = ContentAlignment.MiddleRight;
      // 
      // txtPagto_ValorOutros
      // 
      this.txtPagto_ValorOutros.AllowBeginEmptys = false;
      this.txtPagto_ValorOutros.AllowDecimals = true;
      this.txtPagto_ValorOutros.AllowDuplicateEmptys = false;
      this.txtPagto_ValorOutros.AllowEndEmptys = false;
      this.txtPagto_ValorOutros.AllowNegativeNumbers = false;
      this.txtPagto_ValorOutros.AllowSpecialSymbols = true;
      this.txtPagto_ValorOutros.AutoEnter = true;
      this.txtPagto_ValorOutros.AutoNavigate = true;
      this.txtPagto_ValorOutros.AutoSelect = true;
      this.txtPagto_ValorOutros.AutoTab = false;
      this.txtPagto_ValorOutros.DefaultText = "0";
      this.txtPagto_ValorOutros.EditMask = "";
      this.txtPagto_ValorOutros.FocusForeColor = Color.DarkRed;
      this.txtPagto_ValorOutros.FocusLabel = this.label6;
      this.txtPagto_ValorOutros.FocusLabelBold = false;
      this.txtPagto_ValorOutros.FocusLabelForeColor = Color.Blue;
      this.txtPagto_ValorOutros.FocusLabelUnderline = true;
      this.txtPagto_ValorOutros.Format = TSTextBox.TSTextBoxFormatType.Decimal;
      this.txtPagto_ValorOutros.Location = new Point(134, 156);
      this.txtPagto_ValorOutros.MandatoryFill = false;
      this.txtPagto_ValorOutros.MandatoryFillFlag = " (*)";
      this.txtPagto_ValorOutros.MandatoryFillMessage = "Este campo não pode ficar vazio!";
      this.txtPagto_ValorOutros.Name = "txtPagto_ValorOutros";
      this.txtPagto_ValorOutros.NumbersOfDecimals = ((byte)(2));
      this.txtPagto_ValorOutros.Size = new Size(100, 20);
      this.txtPagto_ValorOutros.TabIndex = 12;
      this.txtPagto_ValorOutros.Text = "0,00";
      this.txtPagto_ValorOutros.TextAlign = HorizontalAlignment.Right;
      this.txtPagto_ValorOutros.ValueBounds = TSTextBox.TSTextBoxValueBounds.None;
      this.txtPagto_ValorOutros.ValueBoundsMax = "";
      this.txtPagto_ValorOutros.ValueBoundsMin = "";
      this.txtPagto_ValorOutros.Leave += new EventHandler(this.txtPagtos_Leave);
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new Point(6, 156);
      this.label6.Name = "label6";
      this.label6.Size = new Size(102, 13);
      this.label6.TabIndex = 11;
      this.label6.Text = "Pagto via &outros ( - )";
      // 
      // lblPagto_ValorDocumento
      // 
      this.lblPagto_ValorDocumento.BorderStyle = BorderStyle.Fixed3D;
      this.lblPagto_ValorDocumento.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.lblPagto_ValorDocumento.Location = new Point(134, 25);
      this.lblPagto_ValorDocumento.Name = "lblPagto_ValorDocumento";
      this.lblPagto_ValorDocumento.Size = new Size(100, 20);
      this.lblPagto_ValorDocumento.TabIndex = 2;
      this.lblPagto_ValorDocumento.Text = "0,00";
      this.lblPagto_ValorDocumento.TextAlign = ContentAlignment.MiddleRight;
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new Point(6, 25);
      this.label12.Name = "label12";
      this.label12.Size = new Size(123, 13);
      this.label12.TabIndex = 1;
      this.label12.Text = "Valor do documento ( + )";
      // 
      // txtPagto_ValorJuro
      // 
      this.txtPagto_ValorJuro.AllowBeginEmptys = false;
      this.txtPagto_ValorJuro.AllowDecimals = true;
      this.txtPagto_ValorJuro.AllowDuplicateEmptys = false;
      this.txtPagto_ValorJuro.AllowEndEmptys = false;
      this.txtPagto_ValorJuro.AllowNegativeNumbers = false;
      this.txtPagto_ValorJuro.AllowSpecialSymbols = true;
      this.txtPagto_ValorJuro.AutoEnter = true;
      this.txtPagto_ValorJuro.AutoNavigate = true;
      this.txtPagto_ValorJuro.AutoSelect = true;
      this.txtPagto_ValorJuro.AutoTab = false;
      this.txtPagto_ValorJuro.DefaultText = "0";
      this.txtPagto_ValorJuro.EditMask = "";
      this.txtPagto_ValorJuro.FocusForeColor = Color.DarkRed;
      this.txtPagto_ValorJuro.FocusLabel = this.label11;
      this.txtPagto_ValorJuro.FocusLabelBold = false;
      this.txtPagto_ValorJuro.FocusLabelForeColor = Color.Blue;
      this.txtPagto_ValorJuro.FocusLabelUnderline = true;
      this.txtPagto_ValorJuro.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.txtPagto_ValorJuro.Format = TSTextBox.TSTextBoxFormatType.Decimal;
      this.txtPagto_ValorJuro.Location = new Point(134, 78);
      this.txtPagto_ValorJuro.MandatoryFill = false;
      this.txtPagto_ValorJuro.MandatoryFillFlag = " (*)";
      this.txtPagto_ValorJuro.MandatoryFillMessage = "Este campo não pode ficar vazio!";
      this.txtPagto_ValorJuro.Name = "txtPagto_ValorJuro";
      this.txtPagto_ValorJuro.NumbersOfDecimals = ((byte)(2));
      this.txtPagto_ValorJuro.Size = new Size(100, 20);
      this.txtPagto_ValorJuro.TabIndex = 6;
      this.txtPagto_ValorJuro.Text = "0,00";
      this.txtPagto_ValorJuro.TextAlign = HorizontalAlignment.Right;
      this.txtPagto_ValorJuro.ValueBounds = TSTextBox.TSTextBoxValueBounds.None;
      this.txtPagto_ValorJuro.ValueBoundsMax = "";
      this.txtPagto_ValorJuro.ValueBoundsMin = "";
      this.txtPagto_ValorJuro.Leave += new EventHandler(this.txtPagtos_Leave);
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new Point(6, 78);
      this.label11.Name = "label11";
      this.label11.Size = new Size(90, 13);
      this.label11.TabIndex = 5;
      this.label11.Text = "&Juro cobrado ( + )";
      // 
      // txtPagto_ValorDesconto
      // 
      this.txtPagto_ValorDesconto.AllowBeginEmptys = false;
      this.txtPagto_ValorDesconto.AllowDecimals = true;
      this.txtPagto_ValorDesconto.AllowDuplicateEmptys = false;
      this.txtPagto_ValorDesconto.AllowEndEmptys = false;
      this.txtPagto_ValorDesconto.AllowNegativeNumbers = false;
      this.txtPagto_ValorDesconto.AllowSpecialSymbols = true;
      this.txtPagto_ValorDesconto.AutoEnter = true;
      this.txtPagto_ValorDesconto.AutoNavigate = true;
      this.txtPagto_ValorDesconto.AutoSelect = true;
      this.txtPagto_ValorDesconto.AutoTab = false;
      this.txtPagto_ValorDesconto.DefaultText = "0";
      this.txtPagto_ValorDesconto.EditMask = "";
      this.txtPagto_ValorDesconto.FocusForeColor = Color.DarkRed;
      this.txtPagto_ValorDesconto.FocusLabel = this.label10;
      this.txtPagto_ValorDesconto.FocusLabelBold = false;
      this.txtPagto_ValorDesconto.FocusLabelForeColor = Color.Blue;
      this.txtPagto_ValorDesconto.FocusLabelUnderline = true;
      this.txtPagto_ValorDesconto.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.txtPagto_ValorDesconto.Format = TSTextBox.TSTextBoxFormatType.Decimal;
      this.txtPagto_ValorDesconto.Location = new Point(134, 52);
      this.txtPagto_ValorDesconto.MandatoryFill = false;
      this.txtPagto_ValorDesconto.MandatoryFillFlag = " (*)";
      this.txtPagto_ValorDesconto.MandatoryFillMessage = "Este campo não pode ficar vazio!";
      this.txtPagto_ValorDesconto.Name = "txtPagto_ValorDesconto";
      this.txtPagto_ValorDesconto.NumbersOfDecimals = ((byte)(2));
      this.txtPagto_ValorDesconto.Size = new Size(100, 20);
      this.txtPagto_ValorDesconto.TabIndex = 4;
      this.txtPagto_ValorDesconto.Text = "0,00";
      this.txtPagto_ValorDesconto.TextAlign = HorizontalAlignment.Right;
      this.txtPagto_ValorDesconto.ValueBounds = TSTextBox.TSTextBoxValueBounds.None;
      this.txtPagto_ValorDesconto.ValueBoundsMax = "";
      this.txtPagto_ValorDesconto.ValueBoundsMin = "";
      this.txtPagto_ValorDesconto.Leave += new EventHandler(this.txtPagtos_Leave);
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Location = new Point(6, 52);
      this.label10.Name = "label10";
      this.label10.Size = new Size(124, 13);
      this.label10.TabIndex = 3;
      this.label10.Text = "&Desconto concedido ( - )";
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new Point(6, 183);
      this.label9.Name = "label9";
      this.label9.Size = new Size(55, 13);
      this.label9.TabIndex = 13;
      this.label9.Text = "Saldo ( = )";
      // 
      // txtPagto_ValorDeposito
      // 
      this.txtPagto_ValorDeposito.AllowBeginEmptys = false;
      this.txtPagto_ValorDeposito.AllowDecimals = true;
      this.txtPagto_ValorDeposito.AllowDuplicateEmptys = false;
      this.txtPagto_ValorDeposito.AllowEndEmptys = false;
      this.txtPagto_ValorDeposito.AllowNegativeNumbers = false;
      this.txtPagto_ValorDeposito.AllowSpecialSymbols = true;
      this.txtPagto_ValorDeposito.AutoEnter = true;
      this.txtPagto_ValorDeposito.AutoNavigate = true;
      this.txtPagto_ValorDeposito.AutoSelect = true;
      this.txtPagto_ValorDeposito.AutoTab = false;
      this.txtPagto_ValorDeposito.DefaultText = "0";
      this.txtPagto_ValorDeposito.EditMask = "";
      this.txtPagto_ValorDeposito.FocusForeColor = Color.DarkRed;
      this.txtPagto_ValorDeposito.FocusLabel = this.label8;
      this.txtPagto_ValorDeposito.FocusLabelBold = false;
      this.txtPagto_ValorDeposito.FocusLabelForeColor = Color.Blue;
      this.txtPagto_ValorDeposito.FocusLabelUnderline = true;
      this.txtPagto_ValorDeposito.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.txtPagto_ValorDeposito.Format = TSTextBox.TSTextBoxFormatType.Decimal;
      this.txtPagto_ValorDeposito.Location = new Point(134, 130);
      this.txtPagto_ValorDeposito.MandatoryFill = false;
      this.txtPagto_ValorDeposito.MandatoryFillFlag = " (*)";
      this.txtPagto_ValorDeposito.MandatoryFillMessage = "Este campo não pode ficar vazio!";
      this.txtPagto_ValorDeposito.Name = "txtPagto_ValorDeposito";
      this.txtPagto_ValorDeposito.NumbersOfDecimals = ((byte)(2));
      this.txtPagto_ValorDeposito.Size = new Size(100, 20);
      this.txtPagto_ValorDeposito.TabIndex = 10;
      this.txtPagto_ValorDeposito.Text = "0,00";
      this.txtPagto_ValorDeposito.TextAlign = HorizontalAlignment.Right;
      this.txtPagto_ValorDeposito.ValueBounds = TSTextBox.TSTextBoxValueBounds.Between;
      this.txtPagto_ValorDeposito.ValueBoundsMax = "79228162514264337593543950335";
      this.txtPagto_ValorDeposito.ValueBoundsMin = "0";
      this.txtPagto_ValorDeposito.Leave += new EventHandler(this.txtPagtos_Leave);
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new Point(6, 130);
      this.label8.Name = "label8";
      this.label8.Size = new Size(113, 13);
      this.label8.TabIndex = 9;
      this.label8.Text = "Pagto via d&epósito ( - )";
      // 
      // txtPagto_ValorBanco
      // 
      this.txtPagto_ValorBanco.AllowBeginEmptys = false;
      this.txtPagto_ValorBanco.AllowDecimals = true;
      this.txtPagto_ValorBanco.AllowDuplicateEmptys = false;
      this.txtPagto_ValorBanco.AllowEndEmptys = false;
      this.txtPagto_ValorBanco.AllowNegativeNumbers = false;
      this.txtPagto_ValorBanco.AllowSpecialSymbols = true;
      this.txtPagto_ValorBanco.AutoEnter = true;
      this.txtPagto_ValorBanco.AutoNavigate = true;
      this.txtPagto_ValorBanco.AutoSelect = true;
      this.txtPagto_ValorBanco.AutoTab = false;
      this.txtPagto_ValorBanco.DefaultText = "0";
      this.txtPagto_ValorBanco.EditMask = "";
      this.txtPagto_ValorBanco.FocusForeColor = Color.DarkRed;
      this.txtPagto_ValorBanco.FocusLabel = this.label7;
      this.txtPagto_ValorBanco.FocusLabelBold = false;
      this.txtPagto_ValorBanco.FocusLabelForeColor = Color.Blue;
      this.txtPagto_ValorBanco.FocusLabelUnderline = true;
      this.txtPagto_ValorBanco.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.txtPagto_ValorBanco.Format = TSTextBox.TSTextBoxFormatType.Decimal;
      this.txtPagto_ValorBanco.Location = new Point(134, 104);
      this.txtPagto_ValorBanco.MandatoryFill = false;
      this.txtPagto_ValorBanco.MandatoryFillFlag = " (*)";
      this.txtPagto_ValorBanco.MandatoryFillMessage = "Este campo não pode ficar vazio!";
      this.txtPagto_ValorBanco.Name = "txtPagto_ValorBanco";
      this.txtPagto_ValorBanco.NumbersOfDecimals = ((byte)(2));
      this.txtPagto_ValorBanco.Size = new Size(100, 20);
      this.txtPagto_ValorBanco.TabIndex = 8;
      this.txtPagto_ValorBanco.Text = "0,00";
      this.txtPagto_ValorBanco.TextAlign = HorizontalAlignment.Right;
      this.txtPagto_ValorBanco.ValueBounds = TSTextBox.TSTextBoxValueBounds.Between;
      this.txtPagto_ValorBanco.ValueBoundsMax = "79228162514264337593543950335";
      this.txtPagto_ValorBanco.ValueBoundsMin = "0";
      this.txtPagto_ValorBanco.Leave += new EventHandler(this.txtPagtos_Leave);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new Point(6, 104);
      this.label7.Name = "label7";
      this.label7.Size = new Size(101, 13);
      this.label7.TabIndex = 7;
      this.label7.Text = "Pagto no &banco ( - )";
      // 
      // errorProvider1
      // 
      this.errorProvider1.ContainerControl = this;
      // 
      // chkIsIsencao
      // 
      this.chkIsIsencao.AutoSize = true;
      this.chkIsIsencao.Location = new Point(9, 4);
      this.chkIsIsencao.Name = "chkIsIsencao";
      this.chkIsIsencao.Size = new Size(175, 17);
      this.chkIsIsencao.TabIndex = 0;
      this.chkIsIsencao.Text = "Isentar cliente de mensalidade?";
      this.chkIsIsencao.UseVisualStyleBackColor = true;
      this.chkIsIsencao.CheckedChanged += new EventHandler(this.chkIsIsencao_CheckedChanged);
      // 
      // WBaixaDeTitulos
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(1001, 499);
      this.ControlBox = false;
      this.Controls.Add(this.wizard1);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "WBaixaDeTitulos";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Tag = "BaixaEmTitulos";
      this.Text = "Assistente de Baixa de Títulos";
      this.FormClosing += new FormClosingEventHandler(this.WBaixaDeTitulos_FormClosing);
      this.Load += new EventHandler(this.WBaixaDeTitulos_Load);
      this.wizard1.ResumeLayout(false);
      this.wizardPage1.ResumeLayout(false);
      this.wizardPage1.PerformLayout();
      ((ISupportInitialize)(this.pictureBox1)).EndInit();
      this.wizardPage2.ResumeLayout(false);
      this.wizardPage2.PerformLayout();
      ((ISupportInitialize)(this.gridEX1)).EndInit();
      this.wizardPage3.ResumeLayout(false);
      this.wizardPage3.PerformLayout();
      ((ISupportInitialize)(this.errorProvider1)).EndInit();
      this.ResumeLayout(false);
    }

  }
}
