/*
 * Builds the Entity Framework 6 context over the existing station database. A static constructor
 * turns off schema initialization, and the DbSet properties expose the tables. OnModelCreating
 * first runs a type-wide pass that drops the column named by OtherStampColumn and every virtual
 * navigation or collection not listed in MappedNavigations. It then sets the keys that the
 * attributes do not give and maps each listed navigation on its foreign-key column. EF caches the
 * model per context type, so a subclass overriding OtherStampColumn gets a model of its own.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System.Collections;
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// The station's BeltaDex database as the synch service reads it (code-first over the existing
    /// tables: no initializer, table and column names in [Table]/[Column]). The connection is the
    /// DBModel entry of the configuration, which Base.ChangeStringConection points at the
    /// configured server.
    /// </summary>
    public partial class DBModel : DbContext
    {
        /// <summary>
        /// A static constructor runs before any instance exists, so the null initializer is
        /// registered before EF first builds the model or opens the database.
        /// </summary>
        static DBModel()
        {
            // With a null initializer, EF never creates, drops or migrates the database and does
            // not compare its schema with the model. A mismatch shows up only when a query reaches
            // a missing table or column.
            Database.SetInitializer<DBModel>(null);
        }

        /// <summary>
        /// The "name=" form makes EF read the DBModel entry of the configuration file and throw if
        /// that entry is absent, instead of treating the text as a database name.
        /// </summary>
        public DBModel()
            : base("name=DBModel")
        {
        }

        /// <summary>
        /// Accepts either a configuration entry name or a full connection string, so callers can
        /// point the same model at another server.
        /// </summary>
        public DBModel(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
        }

        /// <summary>
        /// The stamp column of the other export (the Portal one here): the two exports serve
        /// different stations, so a database has only one of them.
        /// </summary>
        protected virtual string OtherStampColumn => "SynchPS_Stamp";

        /// <summary>
        /// The navigations the export readers follow, mapped on their foreign-key columns. The
        /// other navigation properties of the database-first classes are left out of the model.
        /// </summary>
        private static readonly string[] MappedNavigations =
        {
            "Contas_a_Receber.T006_CupomNominalPorMovimento", "Contas_a_Receber.Códigos_da_Gestão",
            "Movimentações_em_Cartões_de_Crédito.T006_CupomNominalPorMovimento", "Movimentações_em_Cheques.T006_CupomNominalPorMovimento",
            "T001_MeiosDePagtoUtilizadosNaECF.Códigos_de_Vendas", "T011_ImagemDosMeiosDePagtoUtilizados.Códigos_de_Vendas",
            "T012_ImagemDosMeiosDeTrocoUtilizados.Códigos_de_Vendas", "Créditos_Recebidos.Códigos_da_Gestão",
            "CreditosRecebidos_CC.Códigos_da_Gestão", "CreditosRecebidos_CC.CreditosRecebidos_ID",
            "NotasFiscais_Movimentos.T009_Nfe_Retornos", "NotasFiscais_Movimentos.NotasFiscais_Clientes", "Movimentações_em_Vendas___Automação.Bombas", "L023_Descarga_MedidorTanque.Tanques",
            "Lista_Entradas_Combustíveis.Tanques", "Lista_Entradas_Combustíveis.Produtos"
        };

        /// <summary>
        /// Runs when EF first builds the model for this context type; later instances reuse the
        /// cached result.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, a class with no [Table] attribute would be mapped to a pluralized form
            // of its name rather than to the name itself.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // Each public instance property of every entity type goes through two checks. A
            // property named like OtherStampColumn is ignored. Otherwise, a property is ignored
            // when three things hold: its getter is virtual, its "Class.Property" key is absent
            // from MappedNavigations, and its type is either another class of this namespace or an
            // IEnumerable other than string and byte[].
            modelBuilder.Types().Configure(c =>
            {
                // Traced: SynchPS_Stamp on Grupos, Empresa or Cupons_Nominais is dropped, while
                // SynchExport_Stamp stays. Funcionários.Cargos is virtual, of type Cargos and not
                // listed, so it is dropped and Cargo stays a plain int column.
                // Créditos_Recebidos.Códigos_da_Gestão is listed, so it stays and is mapped below.
                // The SubGrupos collection of Grupos___Ticket_Car_Smart is dropped. A new
                // navigation therefore needs both a list entry and a mapping below.
                foreach (var p in c.ClrType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    if (p.Name == OtherStampColumn)
                        c.Ignore(p);
                    else if (p.GetGetMethod().IsVirtual && !MappedNavigations.Contains(c.ClrType.Name + "." + p.Name) && (p.PropertyType.Namespace == c.ClrType.Namespace || typeof(IEnumerable).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(string) && p.PropertyType != typeof(byte[])))
                        c.Ignore(p);
            });
            // These types name their keys T001_ID, T005_ID, Codigo and Código. EF's Id or
            // ClassNameId convention does not recognize those names, so each key is set here.
            modelBuilder.Entity<T001_MeiosDePagtoUtilizadosNaECF>().HasKey(e => e.T001_ID);
            modelBuilder.Entity<T005_DocumentosEmitidosNoECF>().HasKey(e => e.T005_ID);
            modelBuilder.Entity<TabelaReguaMedicao>().HasKey(e => e.Codigo);
            modelBuilder.Entity<Terceiros>().HasKey(e => e.Código);
            // The table name contains spaces and a hyphen, which the class name replaces with
            // underscores, so the name is given explicitly.
            modelBuilder.Entity<Terceiros___Abastecimentos>().ToTable("Terceiros - Abastecimentos").HasKey(e => e.Código);

            // Each mapping below is an optional many-to-one. WithMany() with no argument adds no
            // collection on the principal, and the named column is the foreign key, so a null
            // there means no related row. Each navigation used here also appears in
            // MappedNavigations, which keeps the pass above from ignoring it.
            modelBuilder.Entity<Contas_a_Receber>().HasOptional(e => e.T006_CupomNominalPorMovimento).WithMany().HasForeignKey(e => e.T006_ID);
            modelBuilder.Entity<Contas_a_Receber>().HasOptional(e => e.Códigos_da_Gestão).WithMany().HasForeignKey(e => e.IDGestao);
            modelBuilder.Entity<Movimentações_em_Cartões_de_Crédito>().HasOptional(e => e.T006_CupomNominalPorMovimento).WithMany().HasForeignKey(e => e.T006_ID);
            modelBuilder.Entity<Movimentações_em_Cheques>().HasOptional(e => e.T006_CupomNominalPorMovimento).WithMany().HasForeignKey(e => e.T006_ID);
            modelBuilder.Entity<T001_MeiosDePagtoUtilizadosNaECF>().HasOptional(e => e.Códigos_de_Vendas).WithMany().HasForeignKey(e => e.IDVenda);
            modelBuilder.Entity<T011_ImagemDosMeiosDePagtoUtilizados>().HasOptional(e => e.Códigos_de_Vendas).WithMany().HasForeignKey(e => e.IDVenda);
            modelBuilder.Entity<T012_ImagemDosMeiosDeTrocoUtilizados>().HasOptional(e => e.Códigos_de_Vendas).WithMany().HasForeignKey(e => e.IDVenda);
            modelBuilder.Entity<Créditos_Recebidos>().HasOptional(e => e.Códigos_da_Gestão).WithMany().HasForeignKey(e => e.IDGestao);
            modelBuilder.Entity<CreditosRecebidos_CC>().HasOptional(e => e.Códigos_da_Gestão).WithMany().HasForeignKey(e => e.IDCodigoGestao);
            // A second optional reference from the same class, on its own column. A
            // CreditosRecebidos_CC row can therefore point at a gestão row and at a credit row
            // independently.
            modelBuilder.Entity<CreditosRecebidos_CC>().HasOptional(e => e.CreditosRecebidos_ID).WithMany().HasForeignKey(e => e.IDCredito);
            // One-to-zero-or-one with no foreign-key column: WithRequired makes the
            // T009_Nfe_Retornos key double as the reference. A return row thus shares its key
            // value with its NotasFiscais_Movimentos row.
            modelBuilder.Entity<NotasFiscais_Movimentos>().HasOptional(e => e.T009_Nfe_Retornos).WithRequired();
            modelBuilder.Entity<NotasFiscais_Movimentos>().HasOptional(e => e.NotasFiscais_Clientes).WithMany().HasForeignKey(e => e.Codigo_Cliente);
            modelBuilder.Entity<Movimentações_em_Vendas___Automação>().HasOptional(e => e.Bombas).WithMany().HasForeignKey(e => e.Bomba);
            modelBuilder.Entity<L023_Descarga_MedidorTanque>().HasOptional(e => e.Tanques).WithMany().HasForeignKey(e => e.L023_IDTanque);
            modelBuilder.Entity<Lista_Entradas_Combustíveis>().HasOptional(e => e.Tanques).WithMany().HasForeignKey(e => e.Tanque);
            modelBuilder.Entity<Lista_Entradas_Combustíveis>().HasOptional(e => e.Produtos).WithMany().HasForeignKey(e => e.IDProduto);
        }

        /// <summary>
        /// DbContext fills each of these set properties when an instance is created, and each set
        /// queries the table its entity class maps to.
        /// </summary>
        public virtual DbSet<Bancos> Bancos { get; set; }
        public virtual DbSet<Boletim_de_Caixa> Boletim_de_Caixa { get; set; }
        public virtual DbSet<Bombas> Bombas { get; set; }
        public virtual DbSet<C003_UnidadesDeMedida> C003_UnidadesDeMedida { get; set; }
        public virtual DbSet<C004_CartoesIdentFID> C004_CartoesIdentFID { get; set; }
        public virtual DbSet<C007_Brindes> C007_Brindes { get; set; }
        public virtual DbSet<C009_TabelasEFD_PISCOFINS> C009_TabelasEFD_PISCOFINS { get; set; }
        public virtual DbSet<Cargos> Cargos { get; set; }
        public virtual DbSet<Cartões_de_Crédito> Cartões_de_Crédito { get; set; }
        public virtual DbSet<Clientes> Clientes { get; set; }
        public virtual DbSet<Configurações_do_PDV___Automação> Configurações_do_PDV___Automação { get; set; }
        public virtual DbSet<Contas_Correntes> Contas_Correntes { get; set; }
        public virtual DbSet<Contas_a_Pagar> Contas_a_Pagar { get; set; }
        public virtual DbSet<Contas_a_Receber> Contas_a_Receber { get; set; }
        public virtual DbSet<Controle_Bancário> Controle_Bancário { get; set; }
        public virtual DbSet<CreditosRecebidos_CC> CreditosRecebidos_CC { get; set; }
        public virtual DbSet<CreditosRecebidos_ID> CreditosRecebidos_ID { get; set; }
        public virtual DbSet<Créditos> Créditos { get; set; }
        public virtual DbSet<Créditos_Recebidos> Créditos_Recebidos { get; set; }
        public virtual DbSet<Cupons_Nominais> Cupons_Nominais { get; set; }
        public virtual DbSet<Códigos_da_Gestão> Códigos_da_Gestão { get; set; }
        public virtual DbSet<Despesas> Despesas { get; set; }
        public virtual DbSet<Empresa> Empresa { get; set; }
        public virtual DbSet<Entradas_Combustíveis> Entradas_Combustíveis { get; set; }
        public virtual DbSet<Factory> Factory { get; set; }
        public virtual DbSet<Feriados> Feriados { get; set; }
        public virtual DbSet<Fornecedores> Fornecedores { get; set; }
        public virtual DbSet<Funcionários> Funcionários { get; set; }
        public virtual DbSet<Grupos> Grupos { get; set; }
        public virtual DbSet<Grupos___Ticket_Car_Smart> Grupos___Ticket_Car_Smart { get; set; }
        public virtual DbSet<Impressoras_Fiscais> Impressoras_Fiscais { get; set; }
        public virtual DbSet<Impressoras_Fiscais___SCHEDULE> Impressoras_Fiscais___SCHEDULE { get; set; }
        public virtual DbSet<L001_SangriaSuprimento_MovimentacoesDeCaixa> L001_SangriaSuprimento_MovimentacoesDeCaixa { get; set; }
        public virtual DbSet<L004_IntervencoesTecnicasEmBombas> L004_IntervencoesTecnicasEmBombas { get; set; }
        public virtual DbSet<L005_LacresUtilizadosEmBombas> L005_LacresUtilizadosEmBombas { get; set; }
        public virtual DbSet<L014_LacresRemovidosEmBombas> L014_LacresRemovidosEmBombas { get; set; }
        public virtual DbSet<L023_Descarga_MedidorTanque> L023_Descarga_MedidorTanque { get; set; }
        public virtual DbSet<Lista_Entradas_Combustíveis> Lista_Entradas_Combustíveis { get; set; }
        public virtual DbSet<Mapa_Resumo> Mapa_Resumo { get; set; }
        public virtual DbSet<Modelo___Boletos_Bancários> Modelo___Boletos_Bancários { get; set; }
        public virtual DbSet<Modelo___Notas_Fiscais> Modelo___Notas_Fiscais { get; set; }
        public virtual DbSet<Movimentacoes_CancelamentosNaECF> Movimentacoes_CancelamentosNaECF { get; set; }
        public virtual DbSet<Movimentações> Movimentações { get; set; }
        public virtual DbSet<Movimentações_em_Cartões_de_Crédito> Movimentações_em_Cartões_de_Crédito { get; set; }
        public virtual DbSet<Movimentações_em_Cheques> Movimentações_em_Cheques { get; set; }
        public virtual DbSet<Movimentações_em_Cheques___Acumulado> Movimentações_em_Cheques___Acumulado { get; set; }
        public virtual DbSet<Movimentações_em_Vendas> Movimentações_em_Vendas { get; set; }
        public virtual DbSet<Movimentações_em_Vendas___Automação> Movimentações_em_Vendas___Automação { get; set; }
        public virtual DbSet<NotasFiscais_Clientes> NotasFiscais_Clientes { get; set; }
        public virtual DbSet<NotasFiscais_Itens> NotasFiscais_Itens { get; set; }
        public virtual DbSet<NotasFiscais_Movimentos> NotasFiscais_Movimentos { get; set; }
        public virtual DbSet<Plano_de_Contas> Plano_de_Contas { get; set; }
        public virtual DbSet<Produtos> Produtos { get; set; }
        public virtual DbSet<R001_ProdutosComercializados_CFOP> R001_ProdutosComercializados_CFOP { get; set; }
        public virtual DbSet<S012_RelacaoMD5> S012_RelacaoMD5 { get; set; }
        public virtual DbSet<S023_Movimentacao_Sincronizada> S023_Movimentacao_Sincronizada { get; set; }
        public virtual DbSet<Saldo_em_Estoque___Combustíveis> Saldo_em_Estoque___Combustíveis { get; set; }
        public virtual DbSet<Saldo_em_Estoque___Produtos> Saldo_em_Estoque___Produtos { get; set; }
        public virtual DbSet<SubGrupos> SubGrupos { get; set; }
        public virtual DbSet<T001_MeiosDePagtoUtilizadosNaECF> T001_MeiosDePagtoUtilizadosNaECF { get; set; }
        public virtual DbSet<T005_DocumentosEmitidosNoECF> T005_DocumentosEmitidosNoECF { get; set; }
        public virtual DbSet<T006_CupomNominalPorMovimento> T006_CupomNominalPorMovimento { get; set; }
        public virtual DbSet<T009_Nfe_Retornos> T009_Nfe_Retornos { get; set; }
        public virtual DbSet<T011_ImagemDosMeiosDePagtoUtilizados> T011_ImagemDosMeiosDePagtoUtilizados { get; set; }
        public virtual DbSet<T012_ImagemDosMeiosDeTrocoUtilizados> T012_ImagemDosMeiosDeTrocoUtilizados { get; set; }
        public virtual DbSet<TabelaReguaMedicao> TabelaReguaMedicao { get; set; }
        public virtual DbSet<Tanques> Tanques { get; set; }
        public virtual DbSet<Terceiros> Terceiros { get; set; }
        public virtual DbSet<Terceiros___Abastecimentos> Terceiros___Abastecimentos { get; set; }
        public virtual DbSet<Turnos> Turnos { get; set; }
    }
}
