/*
 * Defines the Entity Framework 6 context that exposes each mapped table as a DbSet. In
 * OnModelCreating it adds what the entity attributes cannot express: decimal precision,
 * fixed-length text, foreign keys, cascade rules and a many-to-many join table. Both constructors
 * switch off database initialization, so the context expects the schema to exist already and never
 * creates or alters it.
 */
using System.Data.Entity;

namespace FenteDex.SuperManager.ContextModel
{
    public class Model : DbContext
    {
        /// <summary>
        /// The name= form requires a connection string called Model in the application
        /// configuration, and fails rather than picking a database when it is missing.
        /// </summary>
        public Model()
            : base("name=Model")
        {
            // A null initializer stops Entity Framework from creating the database or checking it
            // against the model. The setting is global for the Model type, so it stays off for
            // every instance.
            Database.SetInitializer<Model>(null);
        }

        /// <summary>
        /// Accepts either a full connection string or a name= reference, letting callers choose the
        /// database at run time.
        /// </summary>
        public Model(string connectionString)
            : base(connectionString)
        {
            Database.SetInitializer<Model>(null);
        }

        public virtual DbSet<Bombas> Bombas { get; set; }
        public virtual DbSet<C004_CartoesIdentFID> C004_CartoesIdentFID { get; set; }
        public virtual DbSet<C005_UF> C005_UF { get; set; }
        public virtual DbSet<C027_Automacoes> C027_Automacoes { get; set; }
        public virtual DbSet<Clientes> Clientes { get; set; }
        public virtual DbSet<Clientes___Valores_Personalizados> Clientes___Valores_Personalizados { get; set; }
        public virtual DbSet<Configurações_do_PDV___Automação> Configurações_do_PDV___Automação { get; set; }
        public virtual DbSet<Dependentes> Dependentes { get; set; }
        public virtual DbSet<Empresa> Empresa { get; set; }
        public virtual DbSet<Funcionários> Funcionários { get; set; }
        public virtual DbSet<L035_PersonalizacaoDePrecoNoBico> L035_PersonalizacaoDePrecoNoBico { get; set; }
        public virtual DbSet<Movimentações> Movimentações { get; set; }
        public virtual DbSet<Movimentações_em_Vendas___Automação> Movimentações_em_Vendas___Automação { get; set; }
        public virtual DbSet<Produtos> Produtos { get; set; }
        public virtual DbSet<T038_PreVenda> T038_PreVenda { get; set; }
        public virtual DbSet<Turnos> Turnos { get; set; }
        public virtual DbSet<Tanques> Tanques { get; set; }
        public virtual DbSet<Movimentações_em_Vendas> Movimentações_em_Vendas { get; set; }
        public virtual DbSet<R028_C027xC004> R028_C027xC004 { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Sales records point to their pump through the optional Bomba column, which holds a
            // Bombas.Código value or null.
            modelBuilder.Entity<Bombas>()
                .HasMany(e => e.Movimentações_em_Vendas___Automação)
                .WithOptional(e => e.Bombas)
                .HasForeignKey(e => e.Bomba);

            modelBuilder.Entity<C005_UF>()
                .Property(e => e.C005_Sigla)
                .IsFixedLength();

            // Without an explicit precision, Entity Framework 6 uses decimal(18,2). Setting 19,4
            // keeps four decimal places, e.g. a limit of 250.1234 rather than 250.12.
            modelBuilder.Entity<Clientes>()
                .Property(e => e.Limite)
                .HasPrecision(19, 4);

            modelBuilder.Entity<Clientes>()
                .Property(e => e.Saldo)
                .HasPrecision(19, 4);

            // Deleting a customer also deletes its custom-price rows and dependents. Both
            // relationships are optional, so such rows can also exist with a null Cliente.
            modelBuilder.Entity<Clientes>()
                .HasMany(e => e.Clientes___Valores_Personalizados)
                .WithOptional(e => e.Clientes)
                .HasForeignKey(e => e.Cliente)
                .WillCascadeOnDelete();

            modelBuilder.Entity<Clientes>()
                .HasMany(e => e.Dependentes)
                .WithOptional(e => e.Clientes)
                .HasForeignKey(e => e.Cliente)
                .WillCascadeOnDelete();

            // This link and the sales link below have no cascade, so a deleted customer's price
            // changes and sales are not removed with it.
            modelBuilder.Entity<Clientes>()
                .HasMany(e => e.L035_PersonalizacaoDePrecoNoBico)
                .WithOptional(e => e.Clientes)
                .HasForeignKey(e => e.L035_IDCliente);

            modelBuilder.Entity<Clientes>()
                .HasMany(e => e.Movimentações_em_Vendas)
                .WithOptional(e => e.Clientes)
                .HasForeignKey(e => e.IDClienteEspecial);

            // Required relationships cascade by default in Entity Framework 6. Turning that off
            // here and for C027 below means neither a card nor an automation unit takes its R028
            // link rows with it when deleted.
            modelBuilder.Entity<C004_CartoesIdentFID>()
                .HasMany(e => e.R028_C027xC004)
                .WithRequired(e => e.C004_CartoesIdentFID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<C027_Automacoes>()
                .HasMany(e => e.Bombas)
                .WithOptional(e => e.C027_Automacoes)
                .HasForeignKey(e => e.C027_ID);

            modelBuilder.Entity<C027_Automacoes>()
                .HasMany(e => e.Tanques)
                .WithOptional(e => e.C027_Automacoes)
                .HasForeignKey(e => e.C027_ID);

            modelBuilder.Entity<C027_Automacoes>()
                .HasMany(e => e.R028_C027xC004)
                .WithRequired(e => e.C027_Automacoes)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Empresa>()
                .Property(e => e.tsus_connection);

            modelBuilder.Entity<L035_PersonalizacaoDePrecoNoBico>()
                .Property(e => e.L035_Valor_Antigo)
                .HasPrecision(19, 4);

            modelBuilder.Entity<L035_PersonalizacaoDePrecoNoBico>()
                .Property(e => e.L035_Valor_Novo)
                .HasPrecision(19, 4);

            // Deleting a Movimentações row cascades to the sales that reference it through
            // IDCaixa.
            modelBuilder.Entity<Movimentações>()
                .HasMany(e => e.Movimentações_em_Vendas)
                .WithOptional(e => e.Movimentações)
                .HasForeignKey(e => e.IDCaixa)
                .WillCascadeOnDelete();

            // The money columns of the automation sales record all get decimal(19,4), so a price
            // per liter such as 5.8790 keeps four places.
            modelBuilder.Entity<Movimentações_em_Vendas___Automação>()
                .Property(e => e.ValorPorLitro)
                .HasPrecision(19, 4);

            modelBuilder.Entity<Movimentações_em_Vendas___Automação>()
                .Property(e => e.ValorTotalDaVenda)
                .HasPrecision(19, 4);

            modelBuilder.Entity<Movimentações_em_Vendas___Automação>()
                .Property(e => e.TipoDeUso)
                .IsFixedLength();

            modelBuilder.Entity<Movimentações_em_Vendas___Automação>()
                .Property(e => e.ValorCusto)
                .HasPrecision(19, 4);

            modelBuilder.Entity<Movimentações_em_Vendas___Automação>()
                .Property(e => e.ValorPorLitroOriginal)
                .HasPrecision(19, 4);

            modelBuilder.Entity<Produtos>()
                .Property(e => e.Valor_Venda)
                .HasPrecision(19, 4);

            // Required with no explicit cascade call, so the default convention applies and
            // deleting a product removes its customer custom prices.
            modelBuilder.Entity<Produtos>()
                .HasMany(e => e.Clientes___Valores_Personalizados)
                .WithRequired(e => e.Produtos)
                .HasForeignKey(e => e.Produto);

            // Cascade is switched off here, so Entity Framework does not delete per-nozzle price
            // changes together with their product.
            modelBuilder.Entity<Produtos>()
                .HasMany(e => e.L035_PersonalizacaoDePrecoNoBico)
                .WithRequired(e => e.Produtos)
                .HasForeignKey(e => e.L035_IDProduto)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Produtos>()
                .HasMany(e => e.Tanques)
                .WithOptional(e => e.Produtos)
                .HasForeignKey(e => e.IDCombustivel);

            modelBuilder.Entity<T038_PreVenda>()
                .Property(e => e.T038_Tipo)
                .IsFixedLength();

            modelBuilder.Entity<T038_PreVenda>()
                .Property(e => e.T038_ValorUnitario)
                .HasPrecision(19, 4);

            modelBuilder.Entity<T038_PreVenda>()
                .Property(e => e.T038_ValorVenda)
                .HasPrecision(19, 4);

            modelBuilder.Entity<T038_PreVenda>()
                .Property(e => e.T038_TipoDeUso)
                .IsFixedLength();

            modelBuilder.Entity<Tanques>()
                .HasMany(e => e.Bombas)
                .WithOptional(e => e.Tanques)
                .HasForeignKey(e => e.Tanque);

            // Turnos and Funcionários share a many-to-many link stored in
            // R013_ControleTurnoPorFuncionario. The left key IDCaixa holds the Turnos key and the
            // right key IDFuncionario holds the Funcionários key. Entity Framework inserts and
            // deletes these join rows as the two collections change.
            modelBuilder.Entity<Turnos>()
                .HasMany(e => e.Funcionários)
                .WithMany(e => e.Turnos)
                .Map(m => m.ToTable("R013_ControleTurnoPorFuncionario")
                .MapLeftKey(new string[] { "IDCaixa" })
                .MapRightKey(new string[] { "IDFuncionario" }));
        }
    }
}
