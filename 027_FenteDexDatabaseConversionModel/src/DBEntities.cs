using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace FenteDex.DatabaseConversion.Model
{
    /// <summary>
    /// Entity Framework context built from an EDMX model. The connection string named DBEntities
    /// must exist in the application config.
    /// </summary>
    public class DBEntities : DbContext
    {
        public DBEntities()
            : base("name=DBEntities")
        {
        }

        /// <summary>
        /// Throwing here stops Code First from building the model from these classes. The mapping
        /// comes only from the EDMX, so property changes must be made there as well.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// The sets are virtual so that they can be replaced, for example in tests.
        /// </summary>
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
