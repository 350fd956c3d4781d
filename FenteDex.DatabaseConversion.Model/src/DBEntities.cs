/*
 * Entity Framework context that maps the model classes to tables, sets the keys the naming
 * conventions cannot find, and wires the optional and required foreign keys behind the navigation
 * properties; each DbSet gives query and save access to one table.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace FenteDex.DatabaseConversion.Model
{
    /// <summary>
    /// Entity Framework context of the BeltaDex target database. The connection string named
    /// DBEntities (a plain SQL Server one) must exist in the application config.
    /// </summary>
    public class DBEntities : DbContext
    {
        public DBEntities()
            : base("name=DBEntities")
        {
        }

        /// <summary>
        /// The model is built from these classes: tables are named as the classes, and only the
        /// keys and the links the property names do not reveal are stated here.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // This step keeps each table name equal to its class name; left in, the convention
            // would map each class to a pluralized table name.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

            // Keys must be stated for these classes because names such as C002_ID or Código match
            // neither Id nor the class name plus Id, which the convention looks for; Empresa is
            // left out because its ID property is found by convention.
            modelBuilder.Entity<C002_Municipios>().HasKey(e => e.C002_ID);
            modelBuilder.Entity<C003_UnidadesDeMedida>().HasKey(e => e.C003_Unidade);
            // The state is keyed by its sigla text, not by C005_ID, so the string C002_UF of a
            // town can serve as the foreign key below.
            modelBuilder.Entity<C005_UF>().HasKey(e => e.C005_Sigla);
            modelBuilder.Entity<Cargos>().HasKey(e => e.Código);
            modelBuilder.Entity<Clientes>().HasKey(e => e.Código);
            modelBuilder.Entity<Fornecedores>().HasKey(e => e.Código);
            modelBuilder.Entity<Funcionários>().HasKey(e => e.Código);
            modelBuilder.Entity<Grupos>().HasKey(e => e.Código);
            modelBuilder.Entity<Produtos>().HasKey(e => e.Código);
            modelBuilder.Entity<R001_ProdutosComercializados_CFOP>().HasKey(e => e.R001_ID);
            modelBuilder.Entity<S010_CFOP>().HasKey(e => e.S010_ID);
            modelBuilder.Entity<SubGrupos>().HasKey(e => e.Código);

            // HasOptional makes each of these foreign keys nullable, so a town, employee, subgroup
            // or product may have no parent; an employee whose Cargo is null loads with Cargos
            // null.
            modelBuilder.Entity<C002_Municipios>().HasOptional(e => e.C005_UF).WithMany(e => e.C002_Municipios).HasForeignKey(e => e.C002_UF);
            modelBuilder.Entity<Funcionários>().HasOptional(e => e.Cargos).WithMany(e => e.Funcionários).HasForeignKey(e => e.Cargo);
            modelBuilder.Entity<SubGrupos>().HasOptional(e => e.Grupos).WithMany(e => e.SubGrupos).HasForeignKey(e => e.Grupo);
            modelBuilder.Entity<Produtos>().HasOptional(e => e.Grupos).WithMany(e => e.Produtos).HasForeignKey(e => e.Grupo);
            modelBuilder.Entity<Produtos>().HasOptional(e => e.SubGrupos).WithMany(e => e.Produtos).HasForeignKey(e => e.SubGrupo);
            modelBuilder.Entity<Produtos>().HasOptional(e => e.C003_UnidadesDeMedida).WithMany(e => e.Produtos).HasForeignKey(e => e.Unidade);
            // HasRequired means each of these rows needs both a product and a CFOP row; the
            // cascade-delete convention is not removed above, so it applies to these required
            // links.
            modelBuilder.Entity<R001_ProdutosComercializados_CFOP>().HasRequired(e => e.Produtos).WithMany(e => e.R001_ProdutosComercializados_CFOP).HasForeignKey(e => e.IDProduto);
            modelBuilder.Entity<R001_ProdutosComercializados_CFOP>().HasRequired(e => e.S010_CFOP).WithMany(e => e.R001_ProdutosComercializados_CFOP).HasForeignKey(e => e.S010_ID);
        }
    
        public virtual DbSet<C002_Municipios> C002_Municipios { get; set; }
        public virtual DbSet<C005_UF> C005_UF { get; set; }
        public virtual DbSet<Cargos> Cargos { get; set; }
        public virtual DbSet<Clientes> Clientes { get; set; }
        public virtual DbSet<Empresa> Empresa { get; set; }
        public virtual DbSet<Fornecedores> Fornecedores { get; set; }
        public virtual DbSet<Funcionários> Funcionários { get; set; }
        public virtual DbSet<Grupos> Grupos { get; set; }
        public virtual DbSet<Produtos> Produtos { get; set; }
        public virtual DbSet<R001_ProdutosComercializados_CFOP> R001_ProdutosComercializados_CFOP { get; set; }
        public virtual DbSet<S010_CFOP> S010_CFOP { get; set; }
        public virtual DbSet<SubGrupos> SubGrupos { get; set; }
        public virtual DbSet<C003_UnidadesDeMedida> C003_UnidadesDeMedida { get; set; }
    }
}
