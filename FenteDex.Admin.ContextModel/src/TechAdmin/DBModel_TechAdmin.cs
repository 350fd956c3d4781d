/*
 * Exposes an Entity Framework 6 database context for the TechAdmin schema: one DbSet per mapped
 * table or view, plus the model wiring that maps each type. A caller either builds it from the
 * configuration entry DBModel_TechAdmin or passes its own connection string. Both constructors
 * turn off database initialization, so the schema must already exist. On first use of the context
 * type, EF calls OnModelCreating once. It runs the shared extension setup, then registers one
 * configuration object per entity group. EF caches the resulting model for the rest of the
 * process.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using FenteDex.Admin.ContextModel.TechAdmin.Extensions;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
	/// <summary>
	/// Each instance owns one connection and one change tracker, so instances are meant to be
	/// short-lived and not shared across threads. The table-mapping rules live only in the
	/// configuration classes registered in OnModelCreating.
	/// </summary>
	public class DBModel_TechAdmin : System.Data.Entity.DbContext
	{
		#region Construtores de Classe		
		/// <summary>
		/// The "name=" prefix makes EF6 look for a connectionStrings entry called DBModel_TechAdmin
		/// in the application config. If no such entry exists, EF throws instead of falling back to
		/// a database named by convention.
		/// </summary>
		public DBModel_TechAdmin() : base("name=DBModel_TechAdmin")
		{
			// Passing null as the initializer stops EF from creating, checking or migrating the
			// database when the context is first used. The setting is static and applies per
			// context type. Calling it here, before any query, ensures it is in place whichever
			// constructor runs first.
			Database.SetInitializer<DBModel_TechAdmin>(null);
		}

		/// <summary>
		/// EF6 treats the argument as either a connection string name or a full connection string.
		/// This lets callers point one context type at several databases with the same schema,
		/// because the cached model does not depend on the connection.
		/// </summary>
		public DBModel_TechAdmin(string connectionString) : base(connectionString)
		{
			// Repeated for the same reason as in the parameterless constructor. A context built
			// only through this overload must also skip the initializer, or EF would try its
			// default create-if-missing behaviour against the supplied database.
			Database.SetInitializer<DBModel_TechAdmin>(null);
		}
        #endregion

        #region Propriedades de Tabelas
        /// <summary>
        /// EF6 finds every public DbSet property with a setter and fills it when the context is
        /// constructed, so these never need manual assignment. They are virtual so a test double
        /// can override them. The property name is the set name callers use in LINQ queries, so
        /// renaming one breaks every query that uses it.
        /// </summary>
        public virtual DbSet<A001_Arquivos> A001_Arquivos { get; set; }
		public virtual DbSet<AX001_RamosAtividade> AX001_RamosAtividade { get; set; }
		public virtual DbSet<C001_Municipios> C001_Municipios { get; set; }
		public virtual DbSet<C002_Enderecos> C002_Enderecos { get; set; }
		public virtual DbSet<C003_EntidadesDeRelacionamentos> C003_EntidadesDeRelacionamentos { get; set; }
        public virtual DbSet<C004_GruposDeRelacionamento> C004_GruposDeRelacionamento { get; set; }
        public virtual DbSet<C005_SobreResponsaveis> C005_SobreResponsaveis { get; set; }
		public virtual DbSet<C006_SoftwaresComercializados> C006_SoftwaresComercializados { get; set; }
		public virtual DbSet<C007_IndexadoresFinanceiros> C007_IndexadoresFinanceiros { get; set; }
		public virtual DbSet<C009_SobreLogin> C009_SobreLogin { get; set; }
		public virtual DbSet<C010_SobreFuncionarios> C010_SobreFuncionarios { get; set; }
		public virtual DbSet<C011_ErrorManager> C011_ErrorManager { get; set; }
		public virtual DbSet<C012_PlanosDeContas> C012_PlanosDeContas { get; set; }
		public virtual DbSet<C013_WSSugestoes> C013_WSSugestoes { get; set; }
		public virtual DbSet<C014_Empresa> C014_Empresa { get; set; }
		public virtual DbSet<C015_Holding> C015_Holding { get; set; }

        /// <summary>
        /// Each set here only makes its type queryable through the context. How the type maps to
        /// columns, keys and relationships is decided by the matching configuration registered in
        /// OnModelCreating.
        /// </summary>
        public virtual DbSet<C016_SobrePortaleEntidades> C016_SobrePortaleEntidades { get; set; }
        public virtual DbSet<C017_Cargos> C017_Cargos { get; set; }
        public virtual DbSet<C018_UnidadeMedida> C018_UnidadeMedida { get; set; }
        public virtual DbSet<C019_Produtos> C019_Produtos { get; set; }
        public virtual DbSet<C020_ServidoresBackupCloud> C020_ServidoresBackupCloud { get; set; }

        /// <summary>
        /// The sets from here through C039 form one contiguous block. Each has a matching
        /// CxxxConfiguration added further down in the same order, which makes it easy to check
        /// that every set is mapped.
        /// </summary>
        public virtual DbSet<C021_Veiculos> C021_Veiculos { get; set; }
        public virtual DbSet<C022_Abastecimentos> C022_Abastecimentos { get; set; }
        public virtual DbSet<C023_Vistorias> C023_Vistorias { get; set; }
        public virtual DbSet<C024_Revisoes> C024_Revisoes { get; set; }
        public virtual DbSet<C025_Multas> C025_Multas { get; set; }
        public virtual DbSet<C026_ControleVeiculos> C026_ControleVeiculos { get; set; }
        public virtual DbSet<C027_BandeirasPostos> C027_BandeirasPostos { get; set; }
        public virtual DbSet<C028_CampanhasMarketing> C028_CampanhasMarketing { get; set; }
        public virtual DbSet<C029_ListasMarketing> C029_ListasMarketing { get; set; }
        public virtual DbSet<C030_EmailsMarketing> C030_EmailsMarketing { get; set; }
        public virtual DbSet<C031_MensagensMarketing> C031_MensagensMarketing { get; set; }
        public virtual DbSet<C032_MovimentoMarketing> C032_MovimentoMarketing { get; set; }
        public virtual DbSet<C033_BaseConhecimento> C033_BaseConhecimento { get; set; }
        public virtual DbSet<C034_Bancos> C034_Bancos { get; set; }
        public virtual DbSet<C035_ContasBancarias> C035_ContasBancarias { get; set; }
        public virtual DbSet<C036_CarteirasBanco> C036_CarteirasBanco { get; set; }
        public virtual DbSet<C037_Feriados> C037_Feriados { get; set; }
        /// <summary>
        /// Property names here and in a few other places do not match their type names exactly, for
        /// example an added trailing "s". Queries must use the property name as written, not the
        /// type name.
        /// </summary>
        public virtual DbSet<C038_ContatoResponsavel> C038_ContatoResponsavels { get; set; }
        public virtual DbSet<C039_ModelosDeVeiculos> C039_ModelosDeVeiculos { get; set; }

        /// <summary>
        /// Sets in this block are reached through C041_Conexaos and C042_RecursosTpPlus, whose
        /// spelling differs from their types. Code that refers to these sets by name must use those
        /// exact spellings.
        /// </summary>
        public virtual DbSet<C041_Conexao> C041_Conexaos { get; set; }
        public virtual DbSet<C042_RecursosTPPlus> C042_RecursosTpPlus { get; set; }
        public virtual DbSet<C043_RecursoLocalizadoTPPlus> C043_RecursoLocalizadoTPPlus { get; set; }
        public virtual DbSet<C044_RecursosTPPlusVersionamento> C044_RecursosTPPlusVersionamento { get; set; }
        public virtual DbSet<C045_RecursosTechAdmin> C045_RecursosTechAdmin { get; set; }
        public virtual DbSet<C046_PerfisDeUsuarios> C046_PerfisDeUsuarios { get; set; }


        /// <summary>
        /// The sets from here on keep the same pattern. A new table needs both a DbSet here and a
        /// configuration registered in OnModelCreating, or its mapping falls back to EF conventions
        /// alone.
        /// </summary>
        public virtual DbSet<L001_EntityHostAddress> L001_EntityHostAddress { get; set; }
        public virtual DbSet<L004_DownloadQueue> L004_DownloadQueue { get; set; }
        public virtual DbSet<L005_ReleaseTelemetry> L005_ReleaseTelemetry { get; set; }
		/// <summary>
		/// These sets link other entities, as the type names show. Their keys and relationships are
		/// defined entirely in the R-series configurations, so adding or removing a relationship
		/// means editing the matching configuration as well as this list.
		/// </summary>
		public virtual DbSet<R001_Enderecos_EntidadesDeRelacimentos> R001_Enderecos_EntidadesDeRelacimentos { get; set; }
        public virtual DbSet<R002_C025_A001> R002_C025_A001 { get; set; }
        public virtual DbSet<R003_SobreResponsaveis_EntidadesDeRelacionamentos> R003_SobreResponsaveis_EntidadesDeRelacionamentos { get; set; }
		public virtual DbSet<R004_EntidadesDeRelacionamentos_SoftwaresComercializados> R004_EntidadesDeRelacionamentos_SoftwaresComercializados { get; set; }
		public virtual DbSet<R006_SobreFinanceiro> R006_SobreFinanceiro { get; set; }
		public virtual DbSet<R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes> R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes { get; set; }
        public virtual DbSet<R008_ER_SC_Modules> R008_ER_SC_Modules { get; set; }
        public virtual DbSet<R010_C021_A001> R010_C021_A001 { get; set; }
        public virtual DbSet<R014_TitulosXClienteXSoftware> R014_TitulosXClienteXSoftware { get; set; }
        public virtual DbSet<R015_T003xT017> R015_T003xT017 { get; set; }
        public virtual DbSet<R016_C042xAX001> R016_C042xAX001 { get; set; }
        public virtual DbSet<R019_C046xC045> R019_C046xC045 { get; set; }

        /// <summary>
        /// As with every set here, EF6 needs each of these types to have a key. That key comes from
        /// the registered configuration, from attributes on the type, or from the Id naming
        /// convention. A type with no key makes model building fail on first use of the context.
        /// </summary>
        public virtual DbSet<S001_UnidadesFederativas> S001_UnidadesFederativas { get; set; }
		public virtual DbSet<S002_Auditoria> S002_Auditoria { get; set; }
		public virtual DbSet<S003_WSLicenseAuditoria> S003_WSLicenseAuditoria { get; set; }
        public virtual DbSet<S004_Releases> S004_Releases { get; set; }
		public virtual DbSet<S005_Releases_Anexos> S005_Releases_Anexos { get; set; }
		public virtual DbSet<S006_Releases_Excecoes> S006_Releases_Excecoes { get; set; }
		public virtual DbSet<S010_ReleasesChuncks> S010_ReleasesChuncks { get; set; }
		public virtual DbSet<S012_CartaoIdentifid> S012_CartaoIdentifid { get; set; }
        public virtual DbSet<S013_CartaoIdentifid_Malote> S013_CartaoIdentifid_Malote { get; set; }
        public virtual DbSet<S014_CoresVeiculos> S014_CoresVeiculos { get; set; }
        public virtual DbSet<S015_TiposDeCombustiveisVeiculos> S015_TiposDeCombustiveisVeiculos { get; set; }
        public virtual DbSet<S016_Sistema_Status> S016_Sistema_Status { get; set; }
        public virtual DbSet<S017_Backup_Restore_Status> S017_Backup_Restore_Status { get; set; }
        public virtual DbSet<S018_Backup_Restore_Clientes> S018_Backup_Restore_Clientes { get; set; }
        public virtual DbSet<S019_Anexos> S019_Anexos { get; set; }
        public virtual DbSet<S020_ServicosSefaz> S020_ServicosSefaz { get; set; }
        public virtual DbSet<S021_ANP_Produtos> S021_ANP_Produtos { get; set; }
        public virtual DbSet<S022_RelatorioGalonamento> S022_RelatorioGalonamento { get; set; }
        public virtual DbSet<S023_Equipamento> S023_Equipamentos { get; set; }
        public virtual DbSet<S024_RelatorioPreco> S024_RelatorioPreco { get; set; }
        public virtual DbSet<S025_TiposDeMultas> S025_TiposDeMultas { get; set; }
        public virtual DbSet<S026_FabricantesDeVeiculos> S026_FabricantesDeVeiculos { get; set; }


        /// <summary>
        /// The T-series sets are registered in OnModelCreating in the same numeric order they
        /// appear here.
        /// </summary>
        public virtual DbSet<T003_Titulos> T003_Titulos { get; set; }
		public virtual DbSet<T004_AtivacoesDeProdutos> T004_AtivacoesDeProdutos { get; set; }
		public virtual DbSet<T005_DispositivoSolicitacao> T005_DispositivoSolicitacao { get; set; }
		public virtual DbSet<T006_DispositivoAutorizado> T006_DispositivoAutorizado { get; set; }
		public virtual DbSet<T007_AtendimentosSuporte> T007_AtendimentosSuporte { get; set; }
		public virtual DbSet<T008_Sms_EnviadosRecebidos> T008_Sms_EnviadosRecebidos { get; set; }
		public virtual DbSet<T009_Extrato_Sms> T009_Extrato_Sms { get; set; }
		public virtual DbSet<T010_AtendimentoObservacoes> T010_AtendimentoObservacoes { get; set; }
		public virtual DbSet<T011_AtendimentosFeedBack> T011_AtendimentosFeedBack { get; set; }
		public virtual DbSet<T012_TecnicoFeedBack> T012_TecnicoFeedBack { get; set; }
		public virtual DbSet<T013_SolicitacoesDesenvolvimento> T013_SolicitacoesDesenvolvimento { get; set; }
		public virtual DbSet<T014_SobreDesenvolvimento> T014_SobreDesenvolvimento { get; set; }
		public virtual DbSet<T015_SolicitacoesAnexo> T015_SolicitacoesAnexo { get; set; }
		public virtual DbSet<T016_EmailsTitulos> T016_EmailsTitulos { get; set; }
		public virtual DbSet<T017_NotaFiscalServicoEletronica> T017_NotaFiscalServicoEletronica { get; set; }
		public virtual DbSet<T018_Faturamento> T018_Faturamento { get; set; }
		public virtual DbSet<T019_Faturamento_Produtos> T019_Faturamento_Produtos { get; set; }
        public virtual DbSet<T020_Ligacoes> T020_Ligacoes { get; set; }




        /// <summary>
        /// These sets are named as views and are used like any other entity set for queries. EF6
        /// still needs a key for each of them, and no configuration for them is added in
        /// OnModelCreating. Their mapping therefore relies on conventions and attributes, plus
        /// whatever the extension setup applies.
        /// </summary>
        public virtual DbSet<vw_C003_EntidadesDeRelacionamentos_Clientes> vw_C003_EntidadesDeRelacionamentos_Clientes { get; set; }
		public virtual DbSet<vw_C003_EntidadesDeRelacionamentos_Fornecedores> vw_C003_EntidadesDeRelacionamentos_Fornecedores { get; set; }
		public virtual DbSet<vw_C003_EntidadesDeRelacionamentos_Funcionarios> vw_C003_EntidadesDeRelacionamentos_Funcionarios { get; set; }
		public virtual DbSet<vw_C003_EntidadesDeRelacionamentos_Parceiros> vw_C003_EntidadesDeRelacionamentos_Parceiros { get; set; }
		public virtual DbSet<vw_rpt_ClientesAniversariantes> vw_rpt_ClientesAniversariantes { get; set; }
		public virtual DbSet<vw_rpt_ClientesDadosParaContato> vw_rpt_ClientesDadosParaContato { get; set; }
		public virtual DbSet<vw_rpt_ClientesParaDescontoTitulo> vw_rpt_ClientesParaDescontoTitulo { get; set; }
        public virtual DbSet<vw_rpt_ClientesParaListaCobrancaBancaria> vw_rpt_ClientesParaListaCobrancaBancaria { get; set; }
        public virtual DbSet<vw_rpt_ClientesParaTaxaDeRenovacaoAnual> vw_rpt_ClientesParaTaxaDeRenovacaoAnual { get; set; }
		public virtual DbSet<vw_rpt_ClientesQueExigemEmissaoNFServicos> vw_rpt_ClientesQueExigemEmissaoNFServicos { get; set; }
		public virtual DbSet<vw_rpt_ClientesSoftwaresUtilizados> vw_rpt_ClientesSoftwaresUtilizados { get; set; }
		public virtual DbSet<vw_rpt_Etiquetas> vw_rpt_Etiquetas { get; set; }
		public virtual DbSet<vw_rpt_TransacoesContasAReceberMovimentacoes> vw_rpt_TransacoesContasAReceberMovimentacoes { get; set; }
		public virtual DbSet<vw_T003_Titulos_AReceber> vw_T003_Titulos_AReceber { get; set; }
        #endregion
        /// <summary>
        /// EF6 calls this only once per context type per process, the first time a context is used,
        /// and then caches the model. Changes made here take effect only after a restart. Because
        /// the model is cached, it cannot depend on instance state such as the connection string
        /// passed to the constructor.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
			// An extension method from the imported Extensions namespace, called on the builder
			// before any per-entity configuration is added. Its effect on conventions is shared by
			// all mappings below.
			modelBuilder.OnModelCreatingBasicStandard();			
			// Each Add hands EF a configuration object for one entity type. EF collects all of
			// them before building the model, so a type without a registration here is mapped only
			// by conventions and attributes.
			modelBuilder.Configurations.Add(new A001Configuration());
			modelBuilder.Configurations.Add(new AX001Configuration());
			modelBuilder.Configurations.Add(new C001Configuration());
			modelBuilder.Configurations.Add(new C002Configuration());
			modelBuilder.Configurations.Add(new C003Configuration());
			modelBuilder.Configurations.Add(new C004Configuration());
			modelBuilder.Configurations.Add(new C005Configuration());
			modelBuilder.Configurations.Add(new C006Configuration());
			modelBuilder.Configurations.Add(new C007Configuration());
			modelBuilder.Configurations.Add(new C009Configuration());
			modelBuilder.Configurations.Add(new C010Configuration());
			modelBuilder.Configurations.Add(new C011Configuration());
			modelBuilder.Configurations.Add(new C012Configuration());
			modelBuilder.Configurations.Add(new C013Configuration());
            modelBuilder.Configurations.Add(new C014Configuration());
            modelBuilder.Configurations.Add(new C015Configuration());

            modelBuilder.Configurations.Add(new C016Configuration());
            modelBuilder.Configurations.Add(new C017Configuration());
            modelBuilder.Configurations.Add(new C018Configuration());
            modelBuilder.Configurations.Add(new C019Configuration());
            modelBuilder.Configurations.Add(new C020Configuration());


            modelBuilder.Configurations.Add(new C021Configuration());
            modelBuilder.Configurations.Add(new C022Configuration());
            modelBuilder.Configurations.Add(new C023Configuration());
            modelBuilder.Configurations.Add(new C024Configuration());
            modelBuilder.Configurations.Add(new C025Configuration());
            modelBuilder.Configurations.Add(new C026Configuration());
            modelBuilder.Configurations.Add(new C027Configuration());
            modelBuilder.Configurations.Add(new C028Configuration());
            modelBuilder.Configurations.Add(new C029Configuration());
            modelBuilder.Configurations.Add(new C030Configuration());
            modelBuilder.Configurations.Add(new C031Configuration());
            modelBuilder.Configurations.Add(new C032Configuration());
            modelBuilder.Configurations.Add(new C033Configuration());
            modelBuilder.Configurations.Add(new C034Configuration());
            modelBuilder.Configurations.Add(new C035Configuration());
            modelBuilder.Configurations.Add(new C036Configuration());
            modelBuilder.Configurations.Add(new C037Configuration());
            modelBuilder.Configurations.Add(new C038Configuration());
            modelBuilder.Configurations.Add(new C039Configuration());

            modelBuilder.Configurations.Add(new C041Configuration());
            modelBuilder.Configurations.Add(new C042Configuration());
            modelBuilder.Configurations.Add(new C043Configuration());
            modelBuilder.Configurations.Add(new C044Configuration());
            modelBuilder.Configurations.Add(new C045Configuration());
            modelBuilder.Configurations.Add(new C046Configuration());

            // These two S-series configurations sit ahead of the other S ones. Because EF builds
            // the model only after every registration is collected, their place in this list has
            // no effect on the result.
            modelBuilder.Configurations.Add(new S025Configuration());
            modelBuilder.Configurations.Add(new S026Configuration());

            // These registrations match the L-series sets declared above, one configuration per
            // set.
            modelBuilder.Configurations.Add(new L001Configuration());
            modelBuilder.Configurations.Add(new L004Configuration());
            modelBuilder.Configurations.Add(new L005Configuration());



            // The R-series configurations define the keys and relationships of the linking sets
            // declared above. Relationship mistakes here surface as model-building errors on first
            // use, or as wrong joins in queries.
            modelBuilder.Configurations.Add(new R001Configuration());
            modelBuilder.Configurations.Add(new R002Configuration());
            modelBuilder.Configurations.Add(new R003Configuration());
			modelBuilder.Configurations.Add(new R004Configuration());
			modelBuilder.Configurations.Add(new R006Configuration());
			modelBuilder.Configurations.Add(new R007Configuration());
            modelBuilder.Configurations.Add(new R008Configuration());
            modelBuilder.Configurations.Add(new R010Configuration());
            modelBuilder.Configurations.Add(new R014Configuration());
            modelBuilder.Configurations.Add(new R015Configuration());
            modelBuilder.Configurations.Add(new R016Configuration());
            modelBuilder.Configurations.Add(new R019Configuration());



            // The S-series configurations, S001 through S024, continue in numeric order. They
            // complement the S025 and S026 registrations made earlier.
            modelBuilder.Configurations.Add(new S001Configuration());
			modelBuilder.Configurations.Add(new S002Configuration());
			modelBuilder.Configurations.Add(new S003Configuration());
			modelBuilder.Configurations.Add(new S004Configuration());
			modelBuilder.Configurations.Add(new S005Configuration());
            modelBuilder.Configurations.Add(new S006Configuration());
			modelBuilder.Configurations.Add(new S010Configuration());
            modelBuilder.Configurations.Add(new S012Configuration());
            modelBuilder.Configurations.Add(new S013Configuration());
            modelBuilder.Configurations.Add(new S014Configuration());
            modelBuilder.Configurations.Add(new S015Configuration());
            modelBuilder.Configurations.Add(new S016Configuration());
            modelBuilder.Configurations.Add(new S017Configuration());
            modelBuilder.Configurations.Add(new S018Configuration());
            modelBuilder.Configurations.Add(new S019Configuration());
            modelBuilder.Configurations.Add(new S020Configuration());
            modelBuilder.Configurations.Add(new S021Configuration());
            modelBuilder.Configurations.Add(new S022Configuration());
            modelBuilder.Configurations.Add(new S023Configuration());
            modelBuilder.Configurations.Add(new S024Configuration());

            // The T-series configurations follow, matching the T003 to T020 sets one for one.
            modelBuilder.Configurations.Add(new T003Configuration());
            modelBuilder.Configurations.Add(new T004Configuration());
            modelBuilder.Configurations.Add(new T005Configuration());
            modelBuilder.Configurations.Add(new T006Configuration());
            modelBuilder.Configurations.Add(new T007Configuration());
            modelBuilder.Configurations.Add(new T008Configuration());
            modelBuilder.Configurations.Add(new T009Configuration());
            modelBuilder.Configurations.Add(new T010Configuration());
            modelBuilder.Configurations.Add(new T011Configuration());
            modelBuilder.Configurations.Add(new T012Configuration());
            modelBuilder.Configurations.Add(new T013Configuration());
            modelBuilder.Configurations.Add(new T014Configuration());
            modelBuilder.Configurations.Add(new T015Configuration());
            modelBuilder.Configurations.Add(new T016Configuration());
            modelBuilder.Configurations.Add(new T017Configuration());
            modelBuilder.Configurations.Add(new T018Configuration());
            modelBuilder.Configurations.Add(new T019Configuration());
            // This is the last registration. Once this method returns, EF validates the full model
            // and caches it, so any missing key or conflicting mapping in the configurations above
            // is reported at that point.
            modelBuilder.Configurations.Add(new T020Configuration());
        }
    }
}
