/*
 * Maps a row of S023_Equipamento to an entity. Its Column attributes bind the English property
 * names to Portuguese column names, so LINQ queries use the property names and SQL uses the column
 * names.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.UpdateService.Model.POCO
{
    [Table("S023_Equipamento")]
    public class S023_Equipment
    {
        [Key]
        public int S023_Id { get; set; }
        public int C003_Id { get; set; }

        [Required]
        [StringLength(50)]
        [Column("S023_ModeloAutomacao", TypeName = "varchar")]
        public string S023_AutomationModel { get; set; }

        [Required]
        [StringLength(50)]
        [Column("S023_TipoComunicacao", TypeName = "varchar")]
        public string S023_ComunicationType { get; set; }

        [Required]
        [StringLength(50)]
        [Column("S023_TipoEquipamento", TypeName = "varchar")]
        public string S023_EquipmentType { get; set; }

        [Column("S023_Desativado")]
        public bool S023_IsDisabled { get; set; }

        /// <summary>
        /// Unlike the other strings, this has no Required or StringLength, so it may be null and
        /// the varchar size is left to the provider's default.
        /// </summary>
        [Column("S023_VersaoFirmwareAutomacao", TypeName = "varchar")]
        public string S023_AutomationFirmwareVersion { get; set; }

        [Column("S023_DataUltimaAtualizacao")]
        public DateTime S023_LastUpdate { get; set; }

        public C003_Entity C003Entity { get; set; }
    }
}
