/*
 * Describes one piece of automation equipment per row, linked to a C003 entity through C003_Id. It
 * stores model, communication type, equipment type, firmware version, a disabled flag and a
 * last-update date. S023Configuration makes every column required and sets the identity key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Data.Entity.ModelConfiguration;


namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S023_Equipamento
    {
        public int S023_Id { get; set; }
        /// <summary>
        /// Spelled C003_Id, with a lowercase d, and mapped to a column of the same spelling.
        /// </summary>
        public int C003_Id { get; set; }
        public string S023_ModeloAutomacao { get; set; }
        public string S023_TipoComunicacao { get; set; }
        public string S023_TipoEquipamento { get; set; }
        public bool S023_Desativado { get; set; }
        public string S023_VersaoFirmwareAutomacao { get; set; }
        /// <summary>
        /// Non-nullable and required, so every row must carry a date.
        /// </summary>
        public DateTime S023_DataUltimaAtualizacao { get; set; }

        /// <summary>
        /// Declared without virtual, so Entity Framework does not lazy-load it. It is filled only
        /// when loaded explicitly, for example with Include.
        /// </summary>
        public C003_EntidadesDeRelacionamentos C003EntidadesDeRelacionamentos { get; set; }
    }

    internal class S023Configuration : EntityTypeConfiguration<S023_Equipamento>
	{
		public S023Configuration()
		{
			ToTable("S023_Equipamento");
			HasKey<int>(a => a.S023_Id);

            Property(a => a.S023_Id)
                .HasColumnName(@"S023_Id")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            Property(a => a.C003_Id)
                .HasColumnName(@"C003_Id")
                .IsRequired();

            // The model, communication type and equipment type are each required and capped at 50
            // characters.
            Property(a => a.S023_ModeloAutomacao)
                .HasColumnName(@"S023_ModeloAutomacao")
                .HasMaxLength(50)
                .IsRequired();

            Property(a => a.S023_TipoComunicacao)
                .HasColumnName(@"S023_TipoComunicacao")
                .HasMaxLength(50)
                .IsRequired();

            Property(a => a.S023_TipoEquipamento)
                .HasColumnName(@"S023_TipoEquipamento")
                .HasMaxLength(50)
                .IsRequired();

            Property(a => a.S023_Desativado)
                .HasColumnName(@"S023_Desativado")
                .IsRequired();

            // The firmware version is required and allows up to 200 characters, far more than the
            // other text columns.
            Property(a => a.S023_VersaoFirmwareAutomacao)
                .HasColumnName(@"S023_VersaoFirmwareAutomacao")
                .HasMaxLength(200)
                .IsRequired();

            Property(a => a.S023_DataUltimaAtualizacao)
                .HasColumnName(@"S023_DataUltimaAtualizacao")
                .IsRequired();
        }
	}
}
