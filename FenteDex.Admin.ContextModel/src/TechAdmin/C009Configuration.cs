/*
 * Maps the C009 entity to its table. The key is C003_ID, while C009_ID is a separate column the
 * database generates. The seven C009_Horario columns, the account flags, the level, the password
 * and the user name are required; the reminder, C015_Id, C046_ID and last-login columns may be
 * null. The last step links T020 rows back through their C003_ID_Usuario column.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    internal class C009Configuration : EntityTypeConfiguration<C009_SobreLogin>
    {
        public C009Configuration()
        {
            ToTable("C009_SobreLogin");
            // Because C003_ID is the key, each C003 value can have at most one C009 row.
            HasKey(a => a.C003_ID);
            Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            // Identity marks C009_ID as set by the database, so EF does not send a value for it on
            // insert and reads it back afterwards, even though it is not the key.
            Property(a => a.C009_ID).HasColumnName("C009_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();

            Property(a => a.C009_Horario_D1).HasColumnName("C009_Horario_D1").HasMaxLength(26).IsRequired();

            Property(a => a.C009_Horario_D2).HasColumnName("C009_Horario_D2").HasMaxLength(26).IsRequired();

            Property(a => a.C009_Horario_D3).HasColumnName("C009_Horario_D3").HasMaxLength(26).IsRequired();

            Property(a => a.C009_Horario_D4).HasColumnName("C009_Horario_D4").HasMaxLength(26).IsRequired();

            Property(a => a.C009_Horario_D5).HasColumnName("C009_Horario_D5").HasMaxLength(26).IsRequired();

            Property(a => a.C009_Horario_D6).HasColumnName("C009_Horario_D6").HasMaxLength(26).IsRequired();

            Property(a => a.C009_Horario_D7).HasColumnName("C009_Horario_D7").HasMaxLength(26).IsRequired();

            Property(a => a.C009_IsDesativado).HasColumnName("C009_IsDesativado").IsRequired();

            Property(a => a.C009_IsDeveUsuarioAlterarSenhaProximoLogon).HasColumnName("C009_IsDeveUsuarioAlterarSenhaProximoLogon").IsRequired();

            Property(a => a.C009_IsNaoPodeAlterarSenha).HasColumnName("C009_IsNaoPodeAlterarSenha").IsRequired();

            Property(a => a.C009_IsPodeConferir).HasColumnName("C009_IsPodeConferir").IsOptional();

            Property(a => a.C009_Nivel).HasColumnName("C009_Nivel").IsRequired();

            Property(a => a.C009_Senha).HasColumnName("C009_Senha").HasMaxLength(50).IsRequired();

            Property(a => a.C009_SenhaLembrete).HasColumnName("C009_SenhaLembrete").HasMaxLength(50).IsOptional();

            Property(a => a.C009_Usuario).HasColumnName("C009_Usuario").HasMaxLength(15).IsRequired();

            Property(a => a.C015_Id).HasColumnName("C015_Id").IsOptional();

            Property(a => a.C046_ID).HasColumnName("C046_ID").IsOptional();

            Property(a => a.C009_DataHoraUltimoLogin).HasColumnName("C009_DataHoraUltimoLogin").IsOptional();

            // T020 rows point to this row through C003_ID_Usuario, which therefore refers to the
            // C009 key C003_ID. Without cascade, a C009 row that still has T020 rows cannot be
            // deleted.
            HasMany(a => a.T020_Ligacoeses).WithRequired(a => a.C009_SobreLogin).HasForeignKey(a => a.C003_ID_Usuario).WillCascadeOnDelete(false);

        }
    }
}
