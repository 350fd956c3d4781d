/*
 * Declares the approval record for a device request and its Entity Framework 6 mapping. The row
 * has no key of its own: T005_ID is both its primary key and the foreign key to the request. That
 * link is set up by the one-to-one configuration on the request side, and the row is deleted with
 * its request. Dates, token, reason and user name are optional, so a record can be saved with only
 * the key and the client ID.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class T006_DispositivoAutorizado
    {
        public int T005_ID { get; set; }
        public int C003_ID_Cliente { get; set; }
        public string T006_Token { get; set; }
        public Nullable<System.DateTime> T006_Data_Deferimento { get; set; }
        public Nullable<System.DateTime> T006_Data_Expiracao { get; set; }
        public string T006_Motivo { get; set; }
        public string T006_Tipo_Deferimento { get; set; }
        public string T006_FenteDex { get; set; }
        public string T006_NomeUsuario { get; set; }
     
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual T005_DispositivoSolicitacao T005_DispositivoSolicitacao { get; set; }
    }

    internal class T006Configuration : EntityTypeConfiguration<T006_DispositivoAutorizado>
    {
        public T006Configuration()
        {
            //Table & Column Mappings
            this.ToTable("T006_DispositivoAutorizado");
            // Not generated here: the value comes from the request, so a new record takes its
            // request's T005_ID.
            this.HasKey(a => a.T005_ID);
            this.Property(a => a.T005_ID).HasColumnName("T005_ID").IsRequired();
            // Required, so every record names a client even before any approval date is set.
            this.Property(a => a.C003_ID_Cliente).HasColumnName("C003_ID_Cliente").IsRequired();
            this.Property(a => a.T006_Token).HasColumnName("T006_Token").HasMaxLength(200).IsOptional();
            this.Property(a => a.T006_Data_Deferimento).HasColumnName("T006_Data_Deferimento").IsOptional();
            this.Property(a => a.T006_Data_Expiracao).HasColumnName("T006_Data_Expiracao").IsOptional();
            this.Property(a => a.T006_Motivo).HasColumnName("T006_Motivo").HasMaxLength(100).IsOptional();
            // The approval type and the T006_FenteDex flag each hold at most one character.
            this.Property(a => a.T006_Tipo_Deferimento).HasColumnName("T006_Tipo_Deferimento").HasMaxLength(1).IsOptional();
            this.Property(a => a.T006_FenteDex).HasColumnName("T006_FenteDex").HasMaxLength(1).IsOptional();
            this.Property(a => a.T006_NomeUsuario).HasColumnName("T006_NomeUsuario").HasMaxLength(50).IsOptional();
          
        }
    }
}
