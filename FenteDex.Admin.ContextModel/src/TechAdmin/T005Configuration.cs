/*
 * Declares a device request and maps it with Entity Framework 6. Each request is the principal of
 * a one-to-one link to T006_DispositivoAutorizado, which shares its key. Deleting a request
 * deletes that record through a database cascade. Only the CNPJ, device identifier and request
 * date are required; the other text columns are optional and length-limited.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class T005_DispositivoSolicitacao
    {
        public int T005_ID { get; set; }
        public string T005_CNPJ { get; set; }
        public string T005_ID_Dispositivo { get; set; }
        public System.DateTime T005_Data_Solicitacao { get; set; }
        public string T005_Versao { get; set; }
        public string T005_Nome { get; set; }
        public string T005_Numero { get; set; }
        public string T005_SO { get; set; }
        public string T005_Mensagem { get; set; }
        public string T005_Apelido { get; set; }
     
        /// <summary>
        /// The linked record's T005_ID equals this request's T005_ID. Because the request is the
        /// principal end, it must be inserted first, and EF orders the inserts that way.
        /// </summary>
        public virtual T006_DispositivoAutorizado T006_DispositivoAutorizado { get; set; }
    }

    internal class T005Configuration : EntityTypeConfiguration<T005_DispositivoSolicitacao>
    {
        public T005Configuration()
        {
            //Table & Column Mappings
            this.ToTable("T005_DispositivoSolicitacao");
            this.HasKey(a => a.T005_ID);
            // Identity key: the database assigns T005_ID, which then becomes the key of the
            // matching T006 record.
            this.Property(a => a.T005_ID).HasColumnName("T005_ID").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Fourteen characters fit a CNPJ written as digits only. A formatted CNPJ with
            // punctuation is 18 characters and would not fit.
            this.Property(a => a.T005_CNPJ).HasColumnName("T005_CNPJ").HasMaxLength(14).IsRequired();
            this.Property(a => a.T005_ID_Dispositivo).HasColumnName("T005_ID_Dispositivo").HasMaxLength(45).IsRequired();
            this.Property(a => a.T005_Data_Solicitacao).HasColumnName("T005_Data_Solicitacao").IsRequired();
            this.Property(a => a.T005_Versao).HasColumnName("T005_Versao").HasMaxLength(20).IsOptional();
            this.Property(a => a.T005_Nome).HasColumnName("T005_Nome").HasMaxLength(50).IsOptional();
            this.Property(a => a.T005_Numero).HasColumnName("T005_Numero").HasMaxLength(14).IsOptional();
            this.Property(a => a.T005_SO).HasColumnName("T005_SO").HasMaxLength(25).IsOptional();
            this.Property(a => a.T005_Mensagem).HasColumnName("T005_Mensagem").HasMaxLength(100).IsOptional();
            this.Property(a => a.T005_Apelido).HasColumnName("T005_Apelido").HasMaxLength(50).IsOptional();
          
            //Relationships
            this.HasRequired(e => e.T006_DispositivoAutorizado).WithRequiredPrincipal(e => e.T005_DispositivoSolicitacao).WillCascadeOnDelete(true);

        }
    }
}
