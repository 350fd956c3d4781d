/*
 * A table of SEFAZ web-service endpoints. Each row combines a UF, a model, an environment code and
 * a service name with a URL and a layout version. Optional SOAP details sit alongside: an action,
 * a target namespace, a body tag name and a header flag. S020_Desativado marks a row as disabled
 * without deleting it. S020Configuration only sets columns, lengths and required flags. It defines
 * no uniqueness over UF, model, environment and service, so duplicate combinations are not blocked
 * by this mapping.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S020_ServicosSefaz 
    {
        public int S020_Id { get; set; }  
        public string S020_UF { get; set; }
        public string S020_Modelo { get; set; }
        /// <summary>
        /// Stored as a short. This mapping puts no limit on its values.
        /// </summary>
        public short S020_Ambiente { get; set; }
        public string S020_Servico { get; set; }                          
        public string S020_Url { get; set; }
        public string S020_VersaoLayout { get; set; }
        /// <summary>
        /// Required bit column, so a row is always either active or disabled.
        /// </summary>
        public bool S020_Desativado { get; set; }
        public string S020_UrlChave { get; set; }
        public string S020_SoapAction { get; set; }
        public string S020_TargetNS { get; set; }
        /// <summary>
        /// Required flag, unlike the nullable SOAP text fields.
        /// </summary>
        public bool S020_HasHeader { get; set; }
        public string S020_BodyTagName { get; set; }
    }

    internal class S020Configuration : EntityTypeConfiguration<S020_ServicosSefaz>
    {
        public S020Configuration()
        {
            ToTable("S020_ServicosSefaz");
            HasKey<int>(a => a.S020_Id);

            // Identity key, assigned by the database on insert.
            Property(a => a.S020_Id)
                .HasColumnName(@"S020_Id")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            // The four identifying text columns are required, with caps of 100, 10 and 30
            // characters on UF, Modelo and Servico.
            Property(a => a.S020_UF)
                .HasColumnName(@"S020_UF")
                .HasMaxLength(100)
                .IsRequired();

            Property(a => a.S020_Modelo)
                .HasColumnName(@"S020_Modelo")
                .HasMaxLength(10)
                .IsRequired();

            Property(a => a.S020_Ambiente)
                .HasColumnName(@"S020_Ambiente")
                .IsRequired();

            Property(a => a.S020_Servico)
                .HasColumnName(@"S020_Servico")
                .HasMaxLength(30)
                .IsRequired();

            Property(a => a.S020_Url)
                .HasColumnName(@"S020_Url")
                .HasMaxLength(400)
                .IsRequired();

            // Required and capped at 5 characters, so a 6-character layout version exceeds the
            // column.
            Property(a => a.S020_VersaoLayout)
                .HasColumnName(@"S020_VersaoLayout")
                .HasMaxLength(5)
                .IsRequired();

            Property(a => a.S020_Desativado)
                .HasColumnName(@"S020_Desativado")
                .IsRequired();

            // The key URL, SOAP action and target namespace may be null, each capped at 400
            // characters.
            Property(a => a.S020_UrlChave)
                .HasColumnName(@"S020_UrlChave")
                .HasMaxLength(400)
                .IsOptional();

            Property(a => a.S020_SoapAction)
                .HasColumnName(@"S020_SoapAction")
                .HasMaxLength(400)
                .IsOptional();
                        
            Property(a => a.S020_TargetNS)
                .HasColumnName(@"S020_TargetNS")
                .HasMaxLength(400)
                .IsOptional();

            Property(a => a.S020_HasHeader)
                .HasColumnName(@"S020_HasHeader")
                .IsRequired();

            Property(a => a.S020_BodyTagName)
                .HasColumnName(@"S020_BodyTagName")
                .HasMaxLength(30)
                .IsOptional();

        }
    }
}
