/*
 * Maps C014_Empresa to the C014_Empresa table with the Entity Framework 6 fluent API. It sets an
 * identity key and stores the two byte-array properties in varbinary(max) columns. It also maps
 * several varchar(max) and length-limited text columns, and marks which columns accept NULL.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    class C014Configuration : EntityTypeConfiguration<C014_Empresa>
    {
        public C014Configuration()
        {
            this.ToTable("C014_Empresa");
            this.HasKey(a => a.C014_ID);

            // Identity means the database assigns C014_ID on insert and Entity Framework copies it
            // back into the entity after SaveChanges.
            this.Property(a => a.C014_ID)
                .HasColumnName("C014_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            this.Property(a => a.C003_IDEntidade)
                .HasColumnName("C003_IDEntidade")
                .IsRequired();

            // varbinary(max) stores the whole byte array with no size limit, and because the
            // column is required, a null array fails validation.
            this.Property(a => a.C014_Certificado)
                .HasColumnName("C014_Certificado")
                .HasColumnType("varbinary(max)")
                .IsRequired();

            this.Property(a => a.C014_WS_NFSe)
                .HasColumnName("C014_WS_NFSe")
                .HasColumnType("varchar(max)")
                .IsRequired();

            // By default, Entity Framework validation checks the 15-character limit at SaveChanges
            // for this column and for C014_CNAE, C014_ListaServicoNFSe and C014_CertificadoSenha.
            this.Property(a => a.C014_IM)
                .HasColumnName("C014_IM")
                .HasMaxLength(15)
                .IsRequired();

            this.Property(a => a.C014_CNAE)
                .HasColumnName("C014_CNAE")
                .HasMaxLength(15)
                .IsRequired();

            this.Property(a => a.C014_ListaServicoNFSe)
                .HasColumnName("C014_ListaServicoNFSe")
                .HasMaxLength(15)
                .IsRequired();

            // C014_AliquotaISS is a double on the entity, so it maps to a floating-point column,
            // and no precision is set here.
            this.Property(a => a.C014_AliquotaISS)
                .HasColumnName("C014_AliquotaISS")
                .IsRequired();

            this.Property(a => a.C014_CertificadoSenha)
                .HasColumnName("C014_CertificadoSenha")
                .HasMaxLength(15)
                .IsRequired();

            this.Property(a => a.C014_Logo)
                .HasColumnName("C014_Logo")
                .HasColumnType("varbinary(max)")
                .IsRequired();

            // C014_UrlQrCode through C014_CodigoTributacaoMunicipio_ISS are optional, so a company
            // can be saved without any of them.
            this.Property(a => a.C014_UrlQrCode)
                .HasColumnName("C014_UrlQrCode")
                .HasColumnType("varchar(max)")
                .IsOptional();

            this.Property(a => a.C014_SerieNF)
                .HasColumnName("C014_SerieNF")
                .HasMaxLength(3)
                .IsOptional();

            this.Property(a => a.C014_Usuario_NFSe)
                .HasColumnName("C014_Usuario_NFSe")
                .HasMaxLength(200)
                .IsOptional();

            this.Property(a => a.C014_Senha_NFSe)
                .HasColumnName("C014_Senha_NFSe")
                .HasMaxLength(20)
                .IsOptional();

            this.Property(a => a.C014_CodigoTributacaoMunicipio_ISS)
                .HasColumnName("C014_CodigoTributacaoMunicipio_ISS")
                .HasMaxLength(20)
                .IsOptional();

            this.Property(a => a.C014_UltimoNumeroNFSe)
                .HasColumnName("C014_UltimoNumeroNFSe")
                .IsRequired()
                .IsOptional();

            this.Property(a => a.C014_UltimoNumeroRPS)
                .HasColumnName("C014_UltimoNumeroRPS")
                .IsRequired()
                .IsOptional();
        }
    }
}
