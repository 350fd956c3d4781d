/*
 * Maps the C006 entity to its table. Its columns are an identity key; a required description,
 * version and C006_GeraFinanceiro flag; optional build, e-mail, service-name and GUID columns; and
 * a nullable parent ID that lets rows form a tree. The configuration then declares eight
 * one-to-many links from a C006 row to its children and to dependent tables. Only the R008 link
 * cascades, so every other link blocks deleting a C006 row while dependents remain.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    internal class C006Configuration : EntityTypeConfiguration<C006_SoftwaresComercializados>
    {
        public C006Configuration()
        {
            ToTable("C006_SoftwaresComercializados");
            HasKey(a => a.C006_ID);
            Property(a => a.C006_ID).HasColumnName("C006_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();

            Property(a => a.C006_Descricao).HasColumnName("C006_Descricao").HasMaxLength(30).IsRequired();

            Property(a => a.C006_Versao).HasColumnName("C006_Versao").HasMaxLength(20).IsRequired();

            Property(a => a.C006_Build).HasColumnName("C006_Build").HasMaxLength(20).IsOptional();

            Property(a => a.C006_GeraFinanceiro).HasColumnName("C006_GeraFinanceiro").IsRequired();

            // varchar(max) stores this text as non-Unicode with no length limit, unlike the sized
            // string columns above.
            Property(a => a.C006_Emails).HasColumnName("C006_Emails").HasColumnType("varchar(max)").IsOptional();

            Property(a => a.C006_Parente_ID).HasColumnName("C006_Parente_ID").IsOptional();

            Property(a => a.C006_Guid_Sistema).HasColumnName("C006_Guid_Sistema").IsOptional();

            Property(a => a.C006_ServiceName).HasColumnName("C006_ServiceName").HasMaxLength(50).IsOptional();

            // The self-reference is optional (a product without a parent keeps C006_Parente_ID null)
            // and has no cascade, so a parent cannot be deleted while it has children.
            HasMany(a => a.C006_SoftwaresComercializadosFilhos).WithOptional(a => a.C006SoftwaresComercializados).HasForeignKey(a => a.C006_Parente_ID).WillCascadeOnDelete(false);
            HasMany(a => a.C013_WSSugestoes).WithRequired(a => a.C006_SoftwaresComercializados).HasForeignKey(a => a.C006_ID).WillCascadeOnDelete(false);
            HasMany(a => a.C033_BaseConhecimento).WithRequired(a => a.C006_SoftwaresComercializados).HasForeignKey(a => a.C006_ID).WillCascadeOnDelete(false);
            HasMany(a => a.R004_EntidadesDeRelacionamentos_SoftwaresComercializados).WithRequired(a => a.C006_SoftwaresComercializados).HasForeignKey(a => a.C006_ID).WillCascadeOnDelete(false);
            // Cascade is on only here: deleting a C006 row also deletes its R008 rows, so R008
            // rows never block that delete.
            HasMany(a => a.R008_ER_SC_Modules).WithRequired(a => a.C006_SoftwaresComercializados).HasForeignKey(a => a.C006_ID).WillCascadeOnDelete(true);
            // Unlike the other links, R014 rows may leave C006_ID null, so they can exist without
            // any C006 row.
            HasMany(a => a.R014_TitulosXClienteXSoftware).WithOptional(a => a.C006_SoftwaresComercializados).HasForeignKey(a => a.C006_ID).WillCascadeOnDelete(false);
            HasMany(a => a.S016_Sistema_Status).WithRequired(a => a.C006_SoftwaresComercializados).HasForeignKey(a => a.C006_ID).WillCascadeOnDelete(false);
            HasMany(a => a.T013_SolicitacoesDesenvolvimento).WithRequired(a => a.C006_SoftwaresComercializados).HasForeignKey(a => a.C006_ID).WillCascadeOnDelete(false);
        }
    }
}
