/*
 * Entity Framework 6 database context that exposes the program's tables as typed sets for LINQ
 * queries, inserts and deletes, with the model supplied by an EDMX mapping rather than built from
 * the classes. Either constructor hands a connection string or config name to DbContext; EF then
 * loads the mapping metadata named in that connection string and matches each set's entity class
 * to a conceptual type by name. Callers create a context, read or change entities through the
 * sets, call SaveChanges to write all tracked changes together, and then dispose the context. One
 * instance should not be used from several threads at once.
 */
namespace FenteDex.SynchService.ModelSrv
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    /// <summary>
    /// Change tracking belongs to each instance: entities loaded through one DBModel are unknown to
    /// another, so an entity read in one context must be attached before a second context can save
    /// changes to it. Keeping a context short-lived keeps its tracked set small.
    /// </summary>
    public class DBModel : DbContext
    {
        /// <summary>
        /// The "name=" form makes EF read the connection string called DBModel from the
        /// application's configuration file and throw if it is absent, instead of falling back to a
        /// database named by convention. That entry has to be an EntityClient string whose metadata
        /// part points at the model's csdl, ssdl and msl resources; a plain provider connection
        /// string would make EF build a code-first model and reach the exception in
        /// OnModelCreating.
        /// </summary>
        public DBModel()
            : base("name=DBModel")
        {
        }

        /// <summary>
        /// The name may be "name=X", a bare config entry name or a full connection string, and the
        /// same EntityClient requirement holds. EF treats a bare word that matches no config entry
        /// as a database name for code-first use. For example, passing "Backup" with no such entry
        /// ends in UnintentionalCodeFirstException when the model is first needed, not in this
        /// constructor.
        /// </summary>
        public DBModel(string name)
            : base(name)
        {
        }
    
        /// <summary>
        /// EF calls this only when it must build the model from the classes; with EDMX metadata in
        /// the connection string it is skipped. Throwing here turns a misconfigured connection into
        /// an immediate error instead of a convention-derived model whose table and column names
        /// would not match the database.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Because this throws, Fluent API configuration placed here would never run; mapping
            // changes belong in the EDMX.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// Every set is an auto-property that DbContext fills in its constructor, because EF6
        /// initializes public DbSet properties that have setters; removing a setter would leave
        /// that set null. The properties are virtual so a test double or derived context can
        /// override them. A set only queries or stages changes; nothing reaches the database until
        /// SaveChanges.
        /// </summary>
        public virtual DbSet<Bancos> Bancos { get; set; }
        public virtual DbSet<Boletim_de_Caixa> Boletim_de_Caixa { get; set; }
        public virtual DbSet<Boletim_de_Caixa___Bloqueados> Boletim_de_Caixa___Bloqueados { get; set; }
        public virtual DbSet<Boletim_de_Caixa___Configuracao_Resumo> Boletim_de_Caixa___Configuracao_Resumo { get; set; }
        public virtual DbSet<Bombas> Bombas { get; set; }
        public virtual DbSet<C001_Clientes_DiasDeFaturamento> C001_Clientes_DiasDeFaturamento { get; set; }
        public virtual DbSet<C002_Municipios> C002_Municipios { get; set; }
        public virtual DbSet<C003_UnidadesDeMedida> C003_UnidadesDeMedida { get; set; }
        public virtual DbSet<C004_CartoesIdentFID> C004_CartoesIdentFID { get; set; }
        public virtual DbSet<C005_UF> C005_UF { get; set; }
        public virtual DbSet<C006_BoletoCobranca_Carteiras> C006_BoletoCobranca_Carteiras { get; set; }
        public virtual DbSet<C007_Brindes> C007_Brindes { get; set; }
        public virtual DbSet<C008_Brindes_ProdutosAssociados> C008_Brindes_ProdutosAssociados { get; set; }
        public virtual DbSet<C009_TabelasEFD_PISCOFINS> C009_TabelasEFD_PISCOFINS { get; set; }
        public virtual DbSet<C010_Produtos_TabelaDePara_UnidadesDeMedida> C010_Produtos_TabelaDePara_UnidadesDeMedida { get; set; }
        public virtual DbSet<C011_Clientes_AutorizadosDownloadXML> C011_Clientes_AutorizadosDownloadXML { get; set; }
        public virtual DbSet<C012_ModeloNF_Memoria> C012_ModeloNF_Memoria { get; set; }
        public virtual DbSet<C013_CartoesFidelidade> C013_CartoesFidelidade { get; set; }
        public virtual DbSet<Cargos> Cargos { get; set; }
        /// <summary>
        /// Property and entity class names keep the accented letters and triple underscores of the
        /// model's entity names. EF pairs a class with its conceptual type by class name, so
        /// renaming a class or one of its properties without the same change in the EDMX makes
        /// model loading fail when the context is first used.
        /// </summary>
        public virtual DbSet<Cartões_de_Crédito> Cartões_de_Crédito { get; set; }
        /// <summary>
        /// Other entities reach Clientes rows through navigation properties, such as
        /// Dependentes.Clientes. When lazy loading and proxy creation are on, touching such a
        /// navigation issues a query through this context, which must not yet be disposed.
        /// </summary>
        public virtual DbSet<Clientes> Clientes { get; set; }
        public virtual DbSet<Clientes___Valores_Personalizados> Clientes___Valores_Personalizados { get; set; }
        public virtual DbSet<Códigos_da_Gestão> Códigos_da_Gestão { get; set; }
        public virtual DbSet<Códigos_de_Identificação_TEF> Códigos_de_Identificação_TEF { get; set; }
        public virtual DbSet<Códigos_de_Vendas> Códigos_de_Vendas { get; set; }
        public virtual DbSet<Configurações_do_PDV> Configurações_do_PDV { get; set; }
        public virtual DbSet<Configurações_do_PDV___Automação> Configurações_do_PDV___Automação { get; set; }
        public virtual DbSet<Contas_a_Pagar> Contas_a_Pagar { get; set; }
        public virtual DbSet<Contas_a_Receber> Contas_a_Receber { get; set; }
        public virtual DbSet<Contas_Correntes> Contas_Correntes { get; set; }
        public virtual DbSet<Controle_Bancário> Controle_Bancário { get; set; }
        public virtual DbSet<Créditos> Créditos { get; set; }
        public virtual DbSet<Créditos_Recebidos> Créditos_Recebidos { get; set; }
        public virtual DbSet<CreditosRecebidos_CC> CreditosRecebidos_CC { get; set; }
        public virtual DbSet<CreditosRecebidos_ID> CreditosRecebidos_ID { get; set; }
        public virtual DbSet<Cupons_Nominais> Cupons_Nominais { get; set; }
        /// <summary>
        /// Querying Dependentes does not load the related client. Use Include, or rely on lazy
        /// loading of the virtual navigation.
        /// </summary>
        public virtual DbSet<Dependentes> Dependentes { get; set; }
        /// <summary>
        /// Despesas entities carry both a Plano_Conta string and a Plano_de_Contas navigation; the
        /// mapping, not these classes, decides which property holds the key of the relationship.
        /// </summary>
        public virtual DbSet<Despesas> Despesas { get; set; }
        /// <summary>
        /// Empresa is exposed as a set like the others, so nothing here limits it to one row. Code
        /// that reads settings from it has to pick a row itself, for example with FirstOrDefault,
        /// which returns null on an empty table.
        /// </summary>
        public virtual DbSet<Empresa> Empresa { get; set; }
        public virtual DbSet<Entradas_Combustíveis> Entradas_Combustíveis { get; set; }
        public virtual DbSet<Entradas_Produtos> Entradas_Produtos { get; set; }
        public virtual DbSet<Factory> Factory { get; set; }
        public virtual DbSet<Faturas> Faturas { get; set; }
        public virtual DbSet<Faturas___Ítens> Faturas___Ítens { get; set; }
        public virtual DbSet<Feriados> Feriados { get; set; }
        public virtual DbSet<Fornecedores> Fornecedores { get; set; }
        public virtual DbSet<Funcionários> Funcionários { get; set; }
        public virtual DbSet<Funcionários___Pagamentos> Funcionários___Pagamentos { get; set; }
        public virtual DbSet<Grupos> Grupos { get; set; }
        public virtual DbSet<Grupos___Ticket_Car_Smart> Grupos___Ticket_Car_Smart { get; set; }
        public virtual DbSet<Impressoras_Cheques> Impressoras_Cheques { get; set; }
        public virtual DbSet<Impressoras_Fiscais> Impressoras_Fiscais { get; set; }
        public virtual DbSet<Impressoras_Fiscais___SCHEDULE> Impressoras_Fiscais___SCHEDULE { get; set; }
        public virtual DbSet<Inadimplentes> Inadimplentes { get; set; }
        public virtual DbSet<L001_SangriaSuprimento_MovimentacoesDeCaixa> L001_SangriaSuprimento_MovimentacoesDeCaixa { get; set; }
        public virtual DbSet<L002_CalculosDeValesFretes_ID> L002_CalculosDeValesFretes_ID { get; set; }
        public virtual DbSet<L003_CalculosDeValesFretes_Movimentos> L003_CalculosDeValesFretes_Movimentos { get; set; }
        public virtual DbSet<L004_IntervencoesTecnicasEmBombas> L004_IntervencoesTecnicasEmBombas { get; set; }
        public virtual DbSet<L005_LacresUtilizadosEmBombas> L005_LacresUtilizadosEmBombas { get; set; }
        public virtual DbSet<L006_ObservacoesDeMovimentosDeCaixasDoPDV> L006_ObservacoesDeMovimentosDeCaixasDoPDV { get; set; }
        public virtual DbSet<L007_ObservacoesDeFaturasDeCobranca> L007_ObservacoesDeFaturasDeCobranca { get; set; }
        public virtual DbSet<L008_LMC> L008_LMC { get; set; }
        public virtual DbSet<L009_LMC_EstoqueDeAbertura> L009_LMC_EstoqueDeAbertura { get; set; }
        public virtual DbSet<L010_LMC_EstoqueDeFechamento> L010_LMC_EstoqueDeFechamento { get; set; }
        public virtual DbSet<L011_LMC_VolumeRecebido> L011_LMC_VolumeRecebido { get; set; }
        public virtual DbSet<L012_LMC_Leituras> L012_LMC_Leituras { get; set; }
        public virtual DbSet<L013_LMC_TermoAF> L013_LMC_TermoAF { get; set; }
        public virtual DbSet<L014_LacresRemovidosEmBombas> L014_LacresRemovidosEmBombas { get; set; }
        public virtual DbSet<L015_Inventario_MedidorTanque> L015_Inventario_MedidorTanque { get; set; }
        public virtual DbSet<L016_MedicaoTanquePAFECF> L016_MedicaoTanquePAFECF { get; set; }
        public virtual DbSet<L017_PerdaCombustivelPAFECF> L017_PerdaCombustivelPAFECF { get; set; }
        public virtual DbSet<L018_ConciliacaoEstoque> L018_ConciliacaoEstoque { get; set; }
        public virtual DbSet<L019_ConciliacaoEstoque_Itens> L019_ConciliacaoEstoque_Itens { get; set; }
        public virtual DbSet<L020_ConciliacaoEstoque_Transacoes> L020_ConciliacaoEstoque_Transacoes { get; set; }
        public virtual DbSet<L021_MC_Leituras> L021_MC_Leituras { get; set; }
        public virtual DbSet<L022_MC_Tanques> L022_MC_Tanques { get; set; }
        public virtual DbSet<L023_Descarga_MedidorTanque> L023_Descarga_MedidorTanque { get; set; }
        public virtual DbSet<Lista_Depósitos> Lista_Depósitos { get; set; }
        public virtual DbSet<Lista_Entradas_Combustíveis> Lista_Entradas_Combustíveis { get; set; }
        public virtual DbSet<Lista_Entradas_Produtos> Lista_Entradas_Produtos { get; set; }
        public virtual DbSet<Lista_Recebimentos> Lista_Recebimentos { get; set; }
        public virtual DbSet<ListaRecebimentos_FormasPagto> ListaRecebimentos_FormasPagto { get; set; }
        public virtual DbSet<ListaRecebimentos_FormasPagto_Itens> ListaRecebimentos_FormasPagto_Itens { get; set; }
        public virtual DbSet<Mapa_Resumo> Mapa_Resumo { get; set; }
        public virtual DbSet<Modelo___Boletos_Bancários> Modelo___Boletos_Bancários { get; set; }
        public virtual DbSet<Modelo___Notas_Fiscais> Modelo___Notas_Fiscais { get; set; }
        public virtual DbSet<Movimentações> Movimentações { get; set; }
        public virtual DbSet<Movimentações_em_Cartões_de_Crédito> Movimentações_em_Cartões_de_Crédito { get; set; }
        public virtual DbSet<Movimentações_em_Cheques> Movimentações_em_Cheques { get; set; }
        public virtual DbSet<Movimentações_em_Cheques___Acumulado> Movimentações_em_Cheques___Acumulado { get; set; }
        public virtual DbSet<Movimentações_em_Créditos> Movimentações_em_Créditos { get; set; }
        public virtual DbSet<Movimentações_em_Vendas> Movimentações_em_Vendas { get; set; }
        public virtual DbSet<Movimentações_em_Vendas___Automação> Movimentações_em_Vendas___Automação { get; set; }
        public virtual DbSet<Movimentacoes_CancelamentosNaECF> Movimentacoes_CancelamentosNaECF { get; set; }
        public virtual DbSet<NotasFiscais_Clientes> NotasFiscais_Clientes { get; set; }
        public virtual DbSet<NotasFiscais_Itens> NotasFiscais_Itens { get; set; }
        public virtual DbSet<NotasFiscais_Movimentos> NotasFiscais_Movimentos { get; set; }
        public virtual DbSet<Pagamentos_Créditos> Pagamentos_Créditos { get; set; }
        public virtual DbSet<Plano_de_Contas> Plano_de_Contas { get; set; }
        public virtual DbSet<ProdutosCompostos> ProdutosCompostos { get; set; }
        public virtual DbSet<R001_ProdutosComercializados_CFOP> R001_ProdutosComercializados_CFOP { get; set; }
        public virtual DbSet<R003_C007xT020> R003_C007xT020 { get; set; }
        public virtual DbSet<R004_CtasPagar_IDGestao> R004_CtasPagar_IDGestao { get; set; }
        public virtual DbSet<R005_CtasReceber_IDGestao> R005_CtasReceber_IDGestao { get; set; }
        public virtual DbSet<R006_Creditos_IDGestao> R006_Creditos_IDGestao { get; set; }
        public virtual DbSet<R007_C007_Clientes> R007_C007_Clientes { get; set; }
        public virtual DbSet<R008_C007_FP> R008_C007_FP { get; set; }
        public virtual DbSet<R011_Cartao_TEF> R011_Cartao_TEF { get; set; }
        public virtual DbSet<R012_MedicaoTanquePAFECF_Tanque> R012_MedicaoTanquePAFECF_Tanque { get; set; }
        public virtual DbSet<R014_Biometria> R014_Biometria { get; set; }
        public virtual DbSet<Reajustes> Reajustes { get; set; }
        public virtual DbSet<Remessa_Factory> Remessa_Factory { get; set; }
        public virtual DbSet<S001_LoginInfo> S001_LoginInfo { get; set; }
        public virtual DbSet<S002_HorarioDeLogin> S002_HorarioDeLogin { get; set; }
        public virtual DbSet<S003_Modulos> S003_Modulos { get; set; }
        public virtual DbSet<S004_Recursos> S004_Recursos { get; set; }
        public virtual DbSet<S007_Auditoria> S007_Auditoria { get; set; }
        public virtual DbSet<S008_MotivosDeDevolucaoDeCheques> S008_MotivosDeDevolucaoDeCheques { get; set; }
        public virtual DbSet<S009_MediaDeConsumoPorPlaca> S009_MediaDeConsumoPorPlaca { get; set; }
        public virtual DbSet<S010_CFOP> S010_CFOP { get; set; }
        public virtual DbSet<S011_LoginInfo_Computadores> S011_LoginInfo_Computadores { get; set; }
        public virtual DbSet<S012_RelacaoMD5> S012_RelacaoMD5 { get; set; }
        public virtual DbSet<S023_Movimentacao_Sincronizada> S023_Movimentacao_Sincronizada { get; set; }
        public virtual DbSet<S024_ECF_INI> S024_ECF_INI { get; set; }
        public virtual DbSet<S037_TipoEventos> S037_TipoEventos { get; set; }
        public virtual DbSet<S038_FormasPagto> S038_FormasPagto { get; set; }
        public virtual DbSet<S039_FormasPagto_TipoUso> S039_FormasPagto_TipoUso { get; set; }
        public virtual DbSet<S040_UsersOnLine> S040_UsersOnLine { get; set; }
        public virtual DbSet<S041_IBPTAX> S041_IBPTAX { get; set; }
        public virtual DbSet<S042_RelatoriosPersonalizados> S042_RelatoriosPersonalizados { get; set; }
        public virtual DbSet<S043_Servicos> S043_Servicos { get; set; }
        public virtual DbSet<S044_Servicos_Assemblies> S044_Servicos_Assemblies { get; set; }
        public virtual DbSet<S048_ParametrizacaoCartao> S048_ParametrizacaoCartao { get; set; }
        public virtual DbSet<S049_VersaoLayoutEFD> S049_VersaoLayoutEFD { get; set; }
        public virtual DbSet<S050_ServicosSefaz> S050_ServicosSefaz { get; set; }
        public virtual DbSet<S051_BandeirasCartaoParaNFCe> S051_BandeirasCartaoParaNFCe { get; set; }
        public virtual DbSet<S057_ICMS_AL_OP_Interestaduais> S057_ICMS_AL_OP_Interestaduais { get; set; }
        public virtual DbSet<S058_SN_Aliq> S058_SN_Aliq { get; set; }
        public virtual DbSet<Saldo_dos_Tanques> Saldo_dos_Tanques { get; set; }
        public virtual DbSet<Saldo_em_Estoque___Combustíveis> Saldo_em_Estoque___Combustíveis { get; set; }
        public virtual DbSet<Saldo_em_Estoque___Produtos> Saldo_em_Estoque___Produtos { get; set; }
        public virtual DbSet<SubGrupos> SubGrupos { get; set; }
        public virtual DbSet<SubGrupos___Ticket_Car_Smart> SubGrupos___Ticket_Car_Smart { get; set; }
        public virtual DbSet<T001_MeiosDePagtoUtilizadosNaECF> T001_MeiosDePagtoUtilizadosNaECF { get; set; }
        public virtual DbSet<T002_BufferDaTelaPDV> T002_BufferDaTelaPDV { get; set; }
        public virtual DbSet<T003_LeiturasDiariasDosBicos_IF> T003_LeiturasDiariasDosBicos_IF { get; set; }
        public virtual DbSet<T004_AcrescimosDescontosNoSubTotal> T004_AcrescimosDescontosNoSubTotal { get; set; }
        public virtual DbSet<T005_DocumentosEmitidosNoECF> T005_DocumentosEmitidosNoECF { get; set; }
        public virtual DbSet<T006_CupomNominalPorMovimento> T006_CupomNominalPorMovimento { get; set; }
        public virtual DbSet<T008_Nfe_Solicitacoes> T008_Nfe_Solicitacoes { get; set; }
        public virtual DbSet<T009_Nfe_Retornos> T009_Nfe_Retornos { get; set; }
        public virtual DbSet<T010_NumerosDeNFEmitidas> T010_NumerosDeNFEmitidas { get; set; }
        public virtual DbSet<T011_ImagemDosMeiosDePagtoUtilizados> T011_ImagemDosMeiosDePagtoUtilizados { get; set; }
        public virtual DbSet<T012_ImagemDosMeiosDeTrocoUtilizados> T012_ImagemDosMeiosDeTrocoUtilizados { get; set; }
        public virtual DbSet<T013_NFSaida_Transportadores> T013_NFSaida_Transportadores { get; set; }
        public virtual DbSet<T014_NFSaida_CFReferenciado> T014_NFSaida_CFReferenciado { get; set; }
        public virtual DbSet<T015_NFSaida_NFReferenciada> T015_NFSaida_NFReferenciada { get; set; }
        public virtual DbSet<T016_NFeEntradaCAB> T016_NFeEntradaCAB { get; set; }
        public virtual DbSet<T017_NFeEntradaITEMS> T017_NFeEntradaITEMS { get; set; }
        public virtual DbSet<T018_BoletosEmitidos> T018_BoletosEmitidos { get; set; }
        public virtual DbSet<T019_Pontuacao> T019_Pontuacao { get; set; }
        public virtual DbSet<T020_Resgate> T020_Resgate { get; set; }
        public virtual DbSet<T021_ECF_EstoqueAberturaDoDia> T021_ECF_EstoqueAberturaDoDia { get; set; }
        public virtual DbSet<T022_ECF_EstoqueAberturaDoDia_Itens> T022_ECF_EstoqueAberturaDoDia_Itens { get; set; }
        public virtual DbSet<T027_EventosNFe> T027_EventosNFe { get; set; }
        public virtual DbSet<T029_IDGestao_Eventos> T029_IDGestao_Eventos { get; set; }
        public virtual DbSet<T030_IDGestao_FP> T030_IDGestao_FP { get; set; }
        public virtual DbSet<T031_IDGestao_IDMovimento> T031_IDGestao_IDMovimento { get; set; }
        public virtual DbSet<T032_MC_Eventos> T032_MC_Eventos { get; set; }
        public virtual DbSet<T033_NFeDestinadas> T033_NFeDestinadas { get; set; }
        public virtual DbSet<T034_StatusBico> T034_StatusBico { get; set; }
        public virtual DbSet<T035_ContingenciaOffLine_Ocorrencias> T035_ContingenciaOffLine_Ocorrencias { get; set; }
        public virtual DbSet<T036_Ticket> T036_Ticket { get; set; }
        public virtual DbSet<TabelaReguaMedicao> TabelaReguaMedicao { get; set; }
        public virtual DbSet<TabelaReguaMedicao_Valores> TabelaReguaMedicao_Valores { get; set; }
        public virtual DbSet<Tanques> Tanques { get; set; }
        public virtual DbSet<Terceiros> Terceiros { get; set; }
        public virtual DbSet<Terceiros___Abastecimentos> Terceiros___Abastecimentos { get; set; }
        public virtual DbSet<Terceiros___Estoque> Terceiros___Estoque { get; set; }
        public virtual DbSet<Turnos> Turnos { get; set; }
        /// <summary>
        /// These sets follow the same pattern, and their position in the list has no effect, since
        /// EF identifies each set by its entity type.
        /// </summary>
        public virtual DbSet<Configurações_do_BeltaDex> Configurações_do_BeltaDex { get; set; }
        public virtual DbSet<Produtos_do_Último_Cupom> Produtos_do_Último_Cupom { get; set; }
        public virtual DbSet<Saldo_Inicial_do_Caixa_Atual> Saldo_Inicial_do_Caixa_Atual { get; set; }
        public virtual DbSet<T007_DuplicataDeVendaMercantil> T007_DuplicataDeVendaMercantil { get; set; }
        /// <summary>
        /// Queries built over Produtos or any other set send nothing to the database until they are
        /// enumerated, for example by ToList, First or a foreach.
        /// </summary>
        public virtual DbSet<Produtos> Produtos { get; set; }
    }
}
