/*
 * Maps C015_Holding to the C015_Holding table with the Entity Framework 6 fluent API and declares
 * its two one-to-many links. The scalar settings come first. Then the HasMany calls link
 * C003_EntidadesDeRelacionamentos and C009_SobreLogin rows to a holding through optional foreign
 * keys, with cascading deletes turned off.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    class C015Configuration : EntityTypeConfiguration<C015_Holding>
    {
        public C015Configuration()
        {
            this.ToTable("C015_Holding");
            // C015_Id is the key, but unlike the identity keys elsewhere in this folder, no
            // DatabaseGeneratedOption is set for it. How its value is generated therefore follows
            // Entity Framework's conventions for its type.
            this.HasKey(a => a.C015_Id);
            this.Property(a => a.C015_Id)
                .HasColumnName("C015_Id")
                .IsRequired();
            this.Property(a => a.C015_Nome)
                .HasColumnName("C015_Nome")
                .HasMaxLength(100)
                .IsRequired();

            this.Property(a => a.C015_Portal_Servidor)
                .HasColumnName("C015_Portal_Servidor")
                .HasMaxLength(60)
                .IsOptional();
            this.Property(a => a.C015_Portal_DB)
                .HasColumnName("C015_Portal_DB")
                .HasMaxLength(60)
                .IsOptional();
            this.Property(a => a.C015_Portal_WsUrl)
                .HasColumnName("C015_Portal_WsUrl")
                .HasMaxLength(150)
                .IsOptional();
            this.Property(a => a.C015_SincronizacaoInicial)
                .HasColumnName("C015_SincronizacaoInicial")
                .IsRequired();
            this.Property(a => a.C015_IndividualizarProdutos)
                .HasColumnName("C015_IndividualizarProdutos")
                .IsRequired();
            this.Property(a => a.C003_ID_Matriz)
                .HasColumnName("C003_ID_Matriz")
                .IsOptional();

            // Every C015_BancoDados_ and C015_App_ column is optional, so a holding can be saved
            // with none of them set. The string columns among them are limited to 200 or 50
            // characters.
            this.Property(a => a.C015_BancoDados_Hospedagem)
                .HasColumnName("C015_BancoDados_Hospedagem")
                .IsOptional();
            this.Property(a => a.C015_BancoDados_Dns)
                .HasColumnName("C015_BancoDados_Dns")
                .HasMaxLength(200)
                .IsOptional();
            this.Property(a => a.C015_BancoDados_Banco)
                .HasColumnName("C015_BancoDados_Banco")
                .HasMaxLength(50)
                .IsOptional();
            this.Property(a => a.C015_BancoDados_Usuario)
                .HasColumnName("C015_BancoDados_Usuario")
                .HasMaxLength(50)
                .IsOptional();
            this.Property(a => a.C015_BancoDados_Senha)
                .HasColumnName("C015_BancoDados_Senha")
                .HasMaxLength(50)
                .IsOptional();

            this.Property(a => a.C015_App_Hospedagem)
                .HasColumnName("C015_App_Hospedagem")
                .IsOptional();
            this.Property(a => a.C015_App_Dns)
                .HasColumnName("C015_App_Dns")
                .HasMaxLength(200)
                .IsOptional();
            this.Property(a => a.C015_App_Acesso)
                .HasColumnName("C015_App_Acesso")
                .HasMaxLength(200)
                .IsOptional();
            this.Property(a => a.C015_App_Usuario)
                .HasColumnName("C015_App_Usuario")
                .HasMaxLength(50)
                .IsOptional();
            this.Property(a => a.C015_App_Senha)
                .HasColumnName("C015_App_Senha")
                .HasMaxLength(50)
                .IsOptional();

            // WithOptional makes C003_EntidadesDeRelacionamentos.C015_ID a nullable foreign key,
            // and with cascade off, deleting a holding never deletes its entities. Entity
            // Framework sets the key to null on dependents it has loaded. Rows it has not loaded
            // still hold the reference, so the database rejects the delete.
            this.HasMany(a => a.C003_EntidadesDeRelacionamentos)
                .WithOptional(a => a.C015_Holding)
                .HasForeignKey(a => a.C015_ID)
                .WillCascadeOnDelete(false);
            // This link follows the same pattern for C009_SobreLogin. Its foreign key property is
            // C015_Id with a lower-case d, unlike C015_ID on the link above.
            this.HasMany(a => a.C009_SobreLogin)
                .WithOptional(a => a.C015_Holding)
                .HasForeignKey(a => a.C015_Id)
                .WillCascadeOnDelete(false);
        }
    }
}
