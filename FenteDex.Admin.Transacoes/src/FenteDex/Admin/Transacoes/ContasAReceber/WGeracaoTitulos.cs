/*
 * Runs a wizard form that creates receivable titles for one competence month, either as monthly
 * fees or, in December, as contract renewal fees. The Next button sets a default month and then
 * fills the grid; FillGrid combines standalone clients and holding groups into DadosTitulo rows;
 * Finish writes the checked rows in one transaction. SaveT003 skips any client that already has a
 * matching title, then picks one of four layouts from the two Individualizar flags. Each method
 * reads the shared mode from clCompetencia and cbRenovacao, so the month chosen on the date page
 * governs both the grid query and the saving.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FenteDex.Admin.ContextModel.TechAdmin;
using System.Data.Entity;
using FenteDex.Admin.FrameworkAdmin;
using FenteDex.Admin.Security;
using System.Collections.Generic;
using System.Linq;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{

    public partial class WGeracaoTitulos : Form
    {
        readonly Login _login;
        /// <summary>
        /// Set only after SaveChanges ends, so the closing handler lets the form's own Close
        /// through without asking for confirmation.
        /// </summary>
        private bool _close;
        /// <summary>
        /// The grid's data source, created once and cleared and refilled in place by each FillGrid
        /// call.
        /// </summary>
        readonly List<DadosTitulo> _clientes;

        public WGeracaoTitulos(Login login)
        {
            InitializeComponent();

            _login = login;
            _clientes = new List<DadosTitulo>();
        }

        /// <summary>
        /// Re-read on every access from the grid's checked rows, so FinishButtonClick and
        /// SaveChanges each see the check state at that moment; each DataRow casts to DadosTitulo
        /// because the grid is bound to _clientes.
        /// </summary>
        private List<DadosTitulo> TitulosSelecionados => gridEX1.GetCheckedRows().Select(x => x.DataRow).ToList().Cast<DadosTitulo>().ToList();

        /// <summary>
        /// The checkbox keeps its Checked state while hidden, so the December test here is what
        /// turns renewal mode off when another month is picked.
        /// </summary>
        private bool IsRenovacaoContratual => cbRenovacao.Checked && clCompetencia.Value.Month == 12;

        private void wizard1_NextButtonClick(object sender, CancelEventArgs e)
        {
            // Wizard pages are ordered welcome, date, grid, so index 0 is the welcome page and
            // index 1 is the date page.
            switch (WzGeracaoTitulos.SelectedPageIndex)
            {
                case 0:
                    // Defaults the competence to two months ahead; the value change also raises
                    // clCompetencia_ValueChanged, which sets the checkbox's visibility.
                    clCompetencia.Value = DateTime.Now.AddMonths(2);
                    break;
                case 1:
                    // The grid is rebuilt from the database each time the user moves on from the
                    // date page, so returning and changing the month gives a fresh list.
                    FillGrid();
                    break;
            }
        }

        private void WzGeracaoTitulos_FinishButtonClick(object sender, CancelEventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // Cursor was set to wait above; only the success path in SaveChanges sets it back to
            // default.
            if (!TitulosSelecionados.Any())
            {
                MessageBox.Show(@"Nenhum cliente selecionado, por favor selecione um cliente.", @"Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (MessageBox.Show(@"Tem certeza que deseja proceguir ?", @"Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                // Cancelling the event keeps the wizard open so the user can change the selection.
                e.Cancel = true;
            }
            else
                SaveChanges();
        }

        private void clCompetencia_ValueChanged(object sender, EventArgs e)
        {
            // Renewal titles are only offered for December competences.
            cbRenovacao.Visible = clCompetencia.Value.Month == 12;
        }

        private void WGeracaoTitulos_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close not started by SaveChanges asks first; answering No cancels the close.
            if (!_close)
                e.Cancel = MessageBox.Show(this, @"Tem certeza que deseja fechar o assistente? " + Environment.NewLine + " TODO PROCESSO SERÁ PERDIDO.", "Cancelar toda operação?",
                                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No;
        }

        private void FillGrid()
        {
            // Normalises the picker value to day 1 and derives the month's last day, e.g. March
            // gives 1 March, plus one month minus one day gives 31 March; clients whose first
            // charge is after that day are left out.
            var competencia = new DateTime(clCompetencia.Value.Year, clCompetencia.Value.Month, 01);
            var datalimite = competencia.AddMonths(1).AddDays(-1);

            using (var oDb = new DBModel_TechAdmin())
            {
                // Renewal titles use the other-income plan of accounts and monthly titles use the
                // fee plan, so the existing-title check searches only the plan this mode writes
                // to.
                string PCMensalidade = (IsRenovacaoContratual ? AdminDefault.C012_OutrasEntradas.C012_PC : AdminDefault.C012_Mensalidades.C012_PC);

                // IDs of clients already linked to a title in this plan, competence month and year
                // and renewal flag; these clients are removed from r6 below so they don't show up
                // again.
                List<int> titulosGerados =
                    oDb.R014_TitulosXClienteXSoftware.
                    Where(a =>
                        a.T003_Titulos.C012_PlanosDeContas.C012_PC == PCMensalidade &&
                        a.T003_Titulos.T003_Data_Competencia.Month == clCompetencia.Value.Month &&
                        a.T003_Titulos.T003_Data_Competencia.Year == clCompetencia.Value.Year &&
                        a.T003_Titulos.T003_IsRenovacaoContratual == IsRenovacaoContratual).
                    Select(a => a.C003_ID).ToList();

                // Holding records that have a matriz set; only these form holding groups.
                List<C015_Holding> c15 = oDb.C015_Holding.Where(a => a.C003_ID_Matriz != null).ToList();
                // Active clients that aren't archived.
                List<C003_EntidadesDeRelacionamentos> c3 = oDb.C003_EntidadesDeRelacionamentos.Where(a => !a.C003_IsDesativado && a.C003_IsCliente && !a.C003_IsArquivoMorto).ToList();
                // Financial rows that are flagged for billing, have a positive percentage, have
                // started being charged by the month's end and have no title yet.
                List<R006_SobreFinanceiro> r6 = oDb.R006_SobreFinanceiro.Where(a => a.R006_IsIncluirNaCobranca &&
                                                                                    a.R006_IndexadorPercentual > 0 &&
                                                                                    a.R006_DataPrimeiraCobranca <= datalimite &&
                                                                                    !titulosGerados.Contains(a.C003_ID)).ToList();

                // Entity IDs of every member of a holding with a matriz; the two fill methods
                // split on this list, so each client goes either into the standalone list or into
                // a holding group.
                List<int> clientesHolding = (from c15c3 in (from c15a in c15
                                                            join c3a in oDb.C003_EntidadesDeRelacionamentos on c15a.C015_Id equals c3a.C015_ID
                                                            select new { c15 = c15a, c3 = c3a })
                                             where c15c3.c15.C003_ID_Matriz != null
                                             select c15c3.c3.C003_ID).ToList();

                // Standalone rows come first, then holding rows.
                _clientes.Clear();
                _clientes.AddRange(FillGrid_Clientes(clientesHolding, c3, r6));
                _clientes.AddRange(FillGrid_Holding(clientesHolding, c15, c3, r6));
                gridEX1.DataSource = _clientes;
            }
        }

        /// <summary>
        /// Builds one DadosTitulo per standalone client (the first parameter holds holding member
        /// IDs to exclude), with the client as its sole, default DadosCliente and one DadosSoftware
        /// per financial row whose software fits the mode.
        /// </summary>
        private List<DadosTitulo> FillGrid_Clientes(List<int> IdsC015, List<C003_EntidadesDeRelacionamentos> C003, List<R006_SobreFinanceiro> R006)
        {
            // Renewal mode only bills system software; monthly mode bills every software.
            IEnumerable<int> Softwares = (IsRenovacaoContratual ?
                AdminDefault.C006_SoftwaresSistema.Select(a => a.C006_ID) :
                AdminDefault.C006_SoftwaresAll.Select(a => a.C006_ID));

            int IdPC = (IsRenovacaoContratual ? AdminDefault.C012_OutrasEntradas.C012_ID : AdminDefault.C012_Mensalidades.C012_ID);

            // Inner join, so a client with no remaining financial row in R006 produces no grid
            // row.
            var listaClientes = from c3r6 in (from c3a in C003
                                              join c6a in R006 on c3a.C003_ID equals c6a.C003_ID
                                              select new { c3 = c3a, r6 = c6a })
                                                where !IdsC015.Contains(c3r6.c3.C003_ID)
                                                select c3r6;

            // Renewal fees only apply to rows flagged for the fee whose contract was signed in a
            // month before the competence month.
            if (IsRenovacaoContratual)
                listaClientes = listaClientes.Where(a => a.r6.R006_IsCobrarTaxaRenovacaoContratual &&
                                    (a.r6.R006_DataAssinaturaDoContrato.Year < clCompetencia.Value.Year || (a.r6.R006_DataAssinaturaDoContrato.Year == clCompetencia.Value.Year && a.r6.R006_DataAssinaturaDoContrato.Month < clCompetencia.Value.Month)));

            // Grouping by the client's fields yields one row per client; city and state come from
            // its first non-billing address, so each client needs one, or FirstOrDefault returns
            // null and the navigation throws.
            var dados = listaClientes.GroupBy(g => new { g.c3.C003_ID, g.c3.C003_CNPJ_CPF, g.c3.C003_RazaoSocial, g.c3.C003_Nome, g.c3.C003_IE,
                                                        C001_Nome = g.c3.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(a => !a.R001_IsEnderecoCobranca).C002_Enderecos.C001_Municipios.C001_Nome,
                                                        S001_Sigla = g.c3.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(a => !a.R001_IsEnderecoCobranca).C002_Enderecos.C001_Municipios.S001_Sigla, C012_ID = IdPC, g.c3.C003_IndividualizarProdutos });
            
            var clientes = (from s in dados
                            select new DadosTitulo()
                            {
                                C003_ID = s.Key.C003_ID,
                                C003_CNPJ_CPF = s.Key.C003_CNPJ_CPF,
                                C003_RazaoSocial = s.Key.C003_RazaoSocial,
                                C003_Nome = s.Key.C003_Nome,
                                C003_IE = s.Key.C003_IE,
                                C001_Nome = s.Key.C001_Nome,
                                S001_Sigla = s.Key.S001_Sigla,
                                C012_ID = s.Key.C012_ID,
                                IndividualizarProdutos = s.Key.C003_IndividualizarProdutos,
                                IndividualizarHolding = true,
                                Cliente = new List<DadosCliente>
                                {
                                    new DadosCliente()
                                    {
                                       IsClientePadrao = true,
                                       C003_ID = s.Key.C003_ID,
                                       C003_CNPJ_CPF = s.Key.C003_CNPJ_CPF,
                                       C003_RazaoSocial = s.Key.C003_RazaoSocial,
                                       C003_Nome = s.Key.C003_Nome,
                                       C003_IE = s.Key.C003_IE,
                                       C001_Nome = s.Key.C001_Nome,
                                       S001_Sigla = s.Key.S001_Sigla,
                                    }
                                },
                                Software = (from a in s where Softwares.Contains(a.r6.C006_ID)
                                            select new DadosSoftware
                                            {
                                                C003_ID = a.r6.C003_ID,
                                                C006_ID = a.r6.C006_ID,
                                                R006_IsCobrarTaxaRenovacaoContratual = a.r6.R006_IsCobrarTaxaRenovacaoContratual,
                                                R006_IsGeraNFSe = a.r6.R006_IsEmitirNF,
                                                R006_DataAssinaturaDoContrato = a.r6.R006_DataAssinaturaDoContrato,
                                                R006_DiaParaCobranca = a.r6.R006_DiaParaCobranca,
                                                ValorCalculo = (((decimal)(!IsRenovacaoContratual ? 12 : (a.r6.R006_DataAssinaturaDoContrato.Year < DateTime.Now.Year ? 12 : 12 - a.r6.R006_DataAssinaturaDoContrato.Month)))
                                                               * Math.Round(((decimal)a.r6.R006_IndexadorQuantidade * ((decimal)a.r6.R006_IndexadorPercentual / 100 * a.r6.C007_IndexadoresFinanceiros.C007_Valor)), 0)) / 12M,
                                            }).ToList()
                            }).ToList();

            return clientes;
        }

        /// <summary>
        /// Builds one DadosTitulo per holding matriz, listing the members found in this month's
        /// rows as DadosCliente entries and their financial rows as DadosSoftware entries.
        /// </summary>
        private List<DadosTitulo> FillGrid_Holding(List<int> IdsC015, List<C015_Holding> C015, List<C003_EntidadesDeRelacionamentos> C003, List<R006_SobreFinanceiro> R006)
        {
            List<int> Softwares = (IsRenovacaoContratual ?
                AdminDefault.C006_SoftwaresSistema.Select(a => a.C006_ID).ToList() :
                AdminDefault.C006_SoftwaresAll.Select(a => a.C006_ID).ToList());

            int IdPC = (IsRenovacaoContratual ? AdminDefault.C012_OutrasEntradas.C012_ID : AdminDefault.C012_Mensalidades.C012_ID);

            // Joins clients to their financial rows and then to their holding, keeping only
            // holding members.
            var listaClientes =
                from t in
                    (from c3r6 in (from c3a in C003
                                   join c6a in R006 on c3a.C003_ID equals c6a.C003_ID
                                   select new { c3 = c3a, r6 = c6a })
                     join c15a in C015 on c3r6.c3.C015_ID equals c15a.C015_Id
                     select new { c3 = c3r6.c3, c15 = c15a, c3r6.r6 })
                where IdsC015.Contains(t.c3.C003_ID)
                select t;

            if (IsRenovacaoContratual)
                listaClientes = listaClientes.Where(a => a.r6.R006_IsCobrarTaxaRenovacaoContratual &&
                                    (a.r6.R006_DataAssinaturaDoContrato.Year < clCompetencia.Value.Year || (a.r6.R006_DataAssinaturaDoContrato.Year == clCompetencia.Value.Year && a.r6.R006_DataAssinaturaDoContrato.Month < clCompetencia.Value.Month)));

            // Grouping uses the matriz's fields rather than each member's, so every member of one
            // holding falls into the same title row; address lookup needs the matriz to have a
            // non-billing address.
            var dados = listaClientes.GroupBy(g => new { g.c15.C003_Matriz.C003_ID, g.c15.C003_Matriz.C003_CNPJ_CPF, g.c15.C003_Matriz.C003_RazaoSocial, g.c15.C003_Matriz.C003_Nome, g.c15.C003_Matriz.C003_IE,
                                                        C001_Nome = g.c15.C003_Matriz.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(a => !a.R001_IsEnderecoCobranca).C002_Enderecos.C001_Municipios.C001_Nome,
                                                        S001_Sigla = g.c15.C003_Matriz.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(a => !a.R001_IsEnderecoCobranca).C002_Enderecos.C001_Municipios.S001_Sigla, C012_ID = IdPC, g.c15.C015_IndividualizarProdutos});

            var clientes = (from s in dados
                            select new DadosTitulo()
                            {
                                C003_ID = s.Key.C003_ID,
                                C003_CNPJ_CPF = s.Key.C003_CNPJ_CPF,
                                C003_RazaoSocial = s.Key.C003_RazaoSocial,
                                C003_Nome = s.Key.C003_Nome,
                                C003_IE = s.Key.C003_IE,
                                C001_Nome = s.Key.C001_Nome,
                                S001_Sigla = s.Key.S001_Sigla,
                                C012_ID = s.Key.C012_ID,
                                IndividualizarProdutos = s.Key.C015_IndividualizarProdutos,
                                IndividualizarHolding = false,
                                Cliente = (from cli in s
                                           select new DadosCliente()
                                           {
                                               // The matriz entry is the default client.
                                               IsClientePadrao = cli.c3.C003_ID == s.Key.C003_ID,
                                               C003_ID = cli.c3.C003_ID,
                                               C003_CNPJ_CPF = cli.c3.C003_CNPJ_CPF,
                                               C003_RazaoSocial = cli.c3.C003_RazaoSocial,
                                               C003_Nome = cli.c3.C003_Nome,
                                               C003_IE = cli.c3.C003_IE,
                                               C001_Nome = cli.c3.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(a => !a.R001_IsEnderecoCobranca).C002_Enderecos.C001_Municipios.C001_Nome,
                                               S001_Sigla = cli.c3.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(a => !a.R001_IsEnderecoCobranca).C002_Enderecos.C001_Municipios.S001_Sigla,
                                           }).ToList(),
                                Software = (from a in
                                               (from a in s
                                                where Softwares.Contains(a.r6.C006_ID)
                                                select a.r6)
                                            group a by a into r6
                                            select new DadosSoftware
                                            {
                                                C003_ID = r6.Key.C003_ID,
                                                C006_ID = r6.Key.C006_ID,
                                                R006_IsCobrarTaxaRenovacaoContratual = r6.Key.R006_IsCobrarTaxaRenovacaoContratual,
                                                R006_IsGeraNFSe = r6.Key.R006_IsEmitirNF,
                                                R006_DataAssinaturaDoContrato = r6.Key.R006_DataAssinaturaDoContrato,
                                                R006_DiaParaCobranca = r6.Key.R006_DiaParaCobranca,
                                                ValorCalculo = (((decimal)(!IsRenovacaoContratual ? 12 : (r6.Key.R006_DataAssinaturaDoContrato.Year < DateTime.Now.Year ? 12 : 12 - r6.Key.R006_DataAssinaturaDoContrato.Month)))
                                                               * Math.Round(((decimal)r6.Key.R006_IndexadorQuantidade * ((decimal)r6.Key.R006_IndexadorPercentual / 100 * r6.Key.C007_IndexadoresFinanceiros.C007_Valor)), 0)) / 12M,
                                            }).ToList()
                            }).ToList();

            return clientes;
        }

        private void SaveChanges()
        {
            // One context and one transaction cover all selected rows, so any failure rolls back
            // every title created in this run.
            using (var oDb = new DBModel_TechAdmin())
            {
                using (var transaction = oDb.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (var cliente in TitulosSelecionados)
                            SaveT003(oDb, cliente);

                        // Titles and their links are added to the context by the SaveT003 options
                        // and written to the database here, in one batch.
                        oDb.SaveChanges();
                        transaction.Commit();

                        Cursor = Cursors.Default;
                        MessageBox.Show(@"Títulos gerados com sucesso!", "Operação Concluida!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        // After rollback the error is shown and the method still goes on to close
                        // the form.
                        transaction.Rollback();
                        using (FenteDex.Admin.FrameworkAdmin.Library.ErrorManager.ErrorManager err = new FrameworkAdmin.Library.ErrorManager.ErrorManager(ex))
                        {
                            err.ShowError();
                        }
                    }
                }
            }

            // Set before Close so the closing handler skips its confirmation.
            _close = true;
            Close();
        }

        /// <summary>
        /// Saves one grid row unless a title for this client, plan, competence month and renewal
        /// flag already exists, then picks a layout from the two flags.
        /// </summary>
        private void SaveT003(DBModel_TechAdmin oDb, DadosTitulo cliente)
        {
            string PCMensalidade = (IsRenovacaoContratual ? AdminDefault.C012_OutrasEntradas.C012_PC : AdminDefault.C012_Mensalidades.C012_PC);

            // Matches titles linked to this client's ID in the mode's plan; for holding rows that
            // ID is the matriz's.
            var query = oDb.T003_Titulos.Where(a =>
                a.R014_TitulosXClienteXSoftware.FirstOrDefault(b => b.T003_Titulos.C012_PlanosDeContas.C012_PC == PCMensalidade && b.C003_ID == cliente.C003_ID) != null &&
                a.T003_Data_Competencia.Year == clCompetencia.Value.Year && a.T003_Data_Competencia.Month == clCompetencia.Value.Month &&
                a.T003_IsRenovacaoContratual == IsRenovacaoContratual);

            if (!query.Any())
            {
                // Standalone with separate products gives option 1, holding with separate products
                // option 2, standalone without gives option 3, holding without gives option 4.
                if (cliente.IndividualizarProdutos && cliente.IndividualizarHolding) SaveT003_Opcao1(oDb, cliente);
                else if (cliente.IndividualizarProdutos && !cliente.IndividualizarHolding) SaveT003_Opcao2(oDb, cliente);
                else if (!cliente.IndividualizarProdutos && cliente.IndividualizarHolding) SaveT003_Opcao3(oDb, cliente);
                else if (!cliente.IndividualizarProdutos && !cliente.IndividualizarHolding) SaveT003_Opcao4(oDb, cliente);

            }
        }

        private decimal GetTrunkValueTitle(decimal valorCalculado, DateTime? dtAssinaturaContrato = null)
        {
            // Half-up rounding of the whole value: the cast to long drops the fraction, which then
            // picks adding one, e.g. 10.49 gives 10 and 10.5 gives 11.
            decimal Valor_X = (valorCalculado - (long)valorCalculado);

            decimal Valor_Final_Unitario = Valor_X >= 0.5M ? 1 : 0;

            return (long)valorCalculado + Valor_Final_Unitario;
        }

        private string GetStrHistorico(int IdOpcao, DateTime DtVecto)
        {
            // Renewal histories name the year; monthly histories format the date with the "Y"
            // year-month pattern of the current culture.
            if (IsRenovacaoContratual)
                return String.Format("Assistente de titulos Auto [Opção {0}]. Cobrança relativa a taxa de renovação contratual de {1}.", IdOpcao, DtVecto.Year);
            else
                return String.Format("Assistente de titulos Auto [Opção {0}]. Cobrança relativa ao mês {1:Y}.", IdOpcao, DtVecto);
        }

        /// <summary>
        /// Prefers the SF_BeltaDex entry and otherwise takes the first. It returns null for an
        /// empty list, so callers need at least one software.
        /// </summary>
        private DadosSoftware GetSoftwareBase(List<DadosSoftware> dados)
        {
            if (dados.Any(a => a.C006_ID == AdminDefault.SF_BeltaDex))
                return dados.FirstOrDefault(a => a.C006_ID == AdminDefault.SF_BeltaDex);
            else
                return dados.FirstOrDefault();
        }

        /// <summary>
        /// One title per software and per client entry, each with a single link carrying the same
        /// rounded value as the title.
        /// </summary>
        private void SaveT003_Opcao1(DBModel_TechAdmin oDb, DadosTitulo titulo)
        {
            foreach (DadosSoftware software in titulo.Software)
            {
                // Renewal titles fall due on day 20; monthly titles use the contract's billing
                // day, and a day past the month's length makes the DateTime constructor throw,
                // which SaveChanges catches and rolls back.
                DateTime dataCobranca = (IsRenovacaoContratual ? new DateTime(clCompetencia.Value.Year, clCompetencia.Value.Month, 20) :
                                                      new DateTime(clCompetencia.Value.Year, clCompetencia.Value.Month, software.R006_DiaParaCobranca));

                // In renewal mode only softwares flagged for the fee get a title.
                bool geraTitulo = (IsRenovacaoContratual ? software.R006_IsCobrarTaxaRenovacaoContratual : true);

                if (geraTitulo)
                {
                    foreach (DadosCliente cliente in titulo.Cliente)
                    {
                        var t3 = oDb.T003_Titulos.Add(new T003_Titulos()
                        {
                            C012_ID = titulo.C012_ID,
                            T003_Data_Vencimento = dataCobranca,
                            T003_DataVectoBoleto = dataCobranca,
                            T003_Data_Competencia = dataCobranca,
                            T003_DataHora_Movimento = DateTime.Now.Date,
                            T003_HistoricoDeLancamento = GetStrHistorico(1, dataCobranca),
                            T003_Tipo = "C",
                            T003_ValorDocumento = GetTrunkValueTitle(software.Valor, software.R006_DataAssinaturaDoContrato),
                            T003_IsRenovacaoContratual = IsRenovacaoContratual,
                            T003_IsGerarNFSe = software.R006_IsGeraNFSe,
                        });

                        oDb.R014_TitulosXClienteXSoftware.Add(new R014_TitulosXClienteXSoftware
                        {
                            C003_ID = cliente.C003_ID,
                            C006_ID = software.C006_ID,
                            R014_Valor = (double)GetTrunkValueTitle(software.Valor, software.R006_DataAssinaturaDoContrato),
                            T003_Titulos = t3,
                            R014_IsClientePadrao = cliente.IsClientePadrao,
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Merges the holding's rows by software: fee flag and NFSe are true if any row has them,
        /// billing day and signing date take the earliest, and value is the sum. Example: members
        /// at 40.4 and 60.3 for one software give a title of 101 and links of 40 and 60.
        /// </summary>
        private void SaveT003_Opcao2(DBModel_TechAdmin oDb, DadosTitulo titulo) /*[Um titulo por software]*/
        {
            var Sof = (from s in
                          (from a in titulo.Software group a by a.C006_ID into s
                          select new { C006_ID = s.Key,
                                       R006_IsCobrarTaxaRenovacaoContratual = s.Any(a => a.R006_IsCobrarTaxaRenovacaoContratual),
                                       R006_DiaParaCobranca = s.Min(a => a.R006_DiaParaCobranca),
                                       R006_DataAssinaturaDoContrato = s.Min(a => a.R006_DataAssinaturaDoContrato),
                                       R006_IsGeraNFSe = s.Any(a => a.R006_IsGeraNFSe),
                                       Valor = s.Sum(a => a.Valor) })
                        select s);

            // Each merged software becomes one title shared by the members that have it.
            foreach (var soft in Sof)
            {
                DateTime dataCobranca = (IsRenovacaoContratual ? new DateTime(clCompetencia.Value.Year, clCompetencia.Value.Month, 20) :
                                                        new DateTime(clCompetencia.Value.Year, clCompetencia.Value.Month, soft.R006_DiaParaCobranca));

                bool geraTitulo = (IsRenovacaoContratual ? soft.R006_IsCobrarTaxaRenovacaoContratual : true);

                if (geraTitulo)
                {
                    var t = oDb.T003_Titulos.Add(new T003_Titulos()
                    {
                        C012_ID = titulo.C012_ID,
                        T003_Data_Vencimento = dataCobranca,
                        T003_DataVectoBoleto = dataCobranca,
                        T003_Data_Competencia = dataCobranca,
                        T003_DataHora_Movimento = DateTime.Now.Date,
                        T003_HistoricoDeLancamento = GetStrHistorico(2, dataCobranca),
                        T003_Tipo = "C",
                        T003_ValorDocumento = GetTrunkValueTitle(soft.Valor, soft.R006_DataAssinaturaDoContrato),
                        T003_IsRenovacaoContratual = IsRenovacaoContratual,
                        T003_IsGerarNFSe = soft.R006_IsGeraNFSe,
                    });

                    // Links each member's own rows for this software to the shared title, each
                    // with its own rounded value.
                    foreach (DadosCliente cliente in titulo.Cliente)
                        foreach (DadosSoftware software in titulo.Software.Where(a => a.C003_ID == cliente.C003_ID && a.C006_ID == soft.C006_ID))
                            oDb.R014_TitulosXClienteXSoftware.Add(new R014_TitulosXClienteXSoftware
                            {
                                C003_ID = cliente.C003_ID,
                                C006_ID = soft.C006_ID,
                                R014_Valor = (double)GetTrunkValueTitle(software.Valor, soft.R006_DataAssinaturaDoContrato),
                                T003_Titulos = t,
                                R014_IsClientePadrao = cliente.IsClientePadrao,
                            });

                }
            }
        }

        /// <summary>
        /// One title for the whole standalone client, dated and flagged from the base software
        /// chosen by GetSoftwareBase.
        /// </summary>
        private void SaveT003_Opcao3(DBModel_TechAdmin oDb, DadosTitulo titulo) /*[Todos Softwares e um único cliente]*/
        {
            DadosSoftware softwareBase = GetSoftwareBase(titulo.Software);

            // No software left in the mode means nothing is saved for this row.
            if (softwareBase == null)
                return;

            DateTime dataCobranca = (IsRenovacaoContratual ? new DateTime(clCompetencia.Value.Year, clCompetencia.Value.Month, 20) :
                                                      new DateTime(clCompetencia.Value.Year, clCompetencia.Value.Month, softwareBase.R006_DiaParaCobranca));

            bool geraTitulo = (IsRenovacaoContratual ? softwareBase.R006_IsCobrarTaxaRenovacaoContratual : true);

            if (geraTitulo)
            {
                var t = oDb.T003_Titulos.Add(new T003_Titulos()
                {
                    C012_ID = titulo.C012_ID,
                    T003_Data_Vencimento = dataCobranca,
                    T003_DataVectoBoleto = dataCobranca,
                    T003_Data_Competencia = dataCobranca,
                    T003_DataHora_Movimento = DateTime.Now.Date,
                    T003_HistoricoDeLancamento = GetStrHistorico(3, dataCobranca),
                    T003_Tipo = "C",
                    T003_ValorDocumento = GetTrunkValueTitle(titulo.Valor, softwareBase.R006_DataAssinaturaDoContrato),
                    T003_IsRenovacaoContratual = IsRenovacaoContratual,
                    T003_IsGerarNFSe = titulo.Software.Any(a => a.R006_IsGeraNFSe),
                });

                // One link per software, all pointing to the single title.
                foreach (DadosSoftware software in titulo.Software)
                    oDb.R014_TitulosXClienteXSoftware.Add(new R014_TitulosXClienteXSoftware
                    {
                        C003_ID = titulo.C003_ID,
                        C006_ID = software.C006_ID,
                        R014_Valor = (double)GetTrunkValueTitle(software.Valor, software.R006_DataAssinaturaDoContrato),
                        T003_Titulos = t,
                        R014_IsClientePadrao = titulo.IsClientePadrao,
                    });
            }
        }

        /// <summary>
        /// One title for the whole holding, with links split by member and software.
        /// </summary>
        private void SaveT003_Opcao4(DBModel_TechAdmin oDb, DadosTitulo titulo)
        {
            DadosSoftware softwareBase = GetSoftwareBase(titulo.Software);

            if (softwareBase == null)
                return;

            DateTime dataCobranca = (IsRenovacaoContratual ? new DateTime(clCompetencia.Value.Year, clCompetencia.Value.Month, 20) :
                                                       new DateTime(clCompetencia.Value.Year, clCompetencia.Value.Month, softwareBase.R006_DiaParaCobranca));

            bool geraTitulo = (IsRenovacaoContratual ? softwareBase.R006_IsCobrarTaxaRenovacaoContratual : true);

            if (geraTitulo)
            {
                var t = oDb.T003_Titulos.Add(new T003_Titulos()
                {
                    C012_ID = titulo.C012_ID,
                    T003_Data_Vencimento = dataCobranca,
                    T003_DataVectoBoleto = dataCobranca,
                    T003_Data_Competencia = dataCobranca,
                    T003_DataHora_Movimento = DateTime.Now.Date,
                    T003_HistoricoDeLancamento = GetStrHistorico(4, dataCobranca),
                    T003_Tipo = "C",
                    T003_ValorDocumento = GetTrunkValueTitle(titulo.Valor, softwareBase.R006_DataAssinaturaDoContrato),
                    T003_IsRenovacaoContratual = IsRenovacaoContratual,
                    T003_IsGerarNFSe = titulo.Software.Any(a => a.R006_IsGeraNFSe),
                });

                foreach (DadosCliente cliente in titulo.Cliente)
                {
                    // Sums the member's rows by software, so a member gets one link per software
                    // it has.
                    var soft = (from s in
                                    (from a in titulo.Software
                                     where a.C003_ID == cliente.C003_ID
                                     group a by a.C006_ID into s
                                     select new { C006_ID = s.Key, Valor = s.Sum(a => a.Valor) })
                                select s);

                    foreach (var software in soft)
                    {
                        oDb.R014_TitulosXClienteXSoftware.Add(new R014_TitulosXClienteXSoftware
                        {
                            C003_ID = cliente.C003_ID,
                            C006_ID = software.C006_ID,
                            R014_Valor = (double)GetTrunkValueTitle(software.Valor, softwareBase.R006_DataAssinaturaDoContrato),
                            T003_Titulos = t,
                            R014_IsClientePadrao = cliente.IsClientePadrao,
                        });
                    }
                }
            }
        }
    }
}
