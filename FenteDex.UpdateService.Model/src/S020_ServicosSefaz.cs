/*
 * Maps a row describing one web service endpoint: the UF, model, environment and service it
 * serves, its URL and layout version, and optional key URL, SOAP action, target namespace, body
 * tag and header settings. With no Table attribute, the table name comes from the context's
 * conventions.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.UpdateService.Model
{
    public class S020_ServicosSefaz
    {
        [Key]
        public int S020_Id { get; set; }

        [Required]
        [StringLength(78)]
        [Column("S020_UF", TypeName = "varchar")]
        public string S020_UF { get; set; }

        [Required]
        [StringLength(10)]
        [Column("S020_Modelo", TypeName = "varchar")]
        public string S020_Modelo { get; set; }
        /// <summary>
        /// Required adds nothing on a short, which can't be null. A row saved without setting this
        /// stores 0.
        /// </summary>
        [Required]
        [Column("S020_Ambiente")]
        public short S020_Ambiente { get; set; }

        [Required]
        [StringLength(30)]
        [Column("S020_Servico", TypeName = "varchar")]
        public string S020_Servico { get; set; }

        [Required]
        [StringLength(400)]
        [Column("S020_Url", TypeName = "varchar")]
        [Index(IsUnique = true)]
        public string S020_Url { get; set; }

        [StringLength(400)]
        [Column("S020_UrlChave", TypeName = "varchar")]
        public string S020_UrlChave { get; set; }

        [Required]
        [StringLength(5)]
        [Column("S020_VersaoLayout", TypeName = "varchar")]
        public string S020_VersaoLayout { get; set; }

        [Required]
        public bool S020_Desativado { get; set; }

        [StringLength(400)]
        [Column("S020_SoapAction", TypeName = "varchar")]
        public string S020_SoapAction { get; set; }

        [StringLength(400)]
        [Column("S020_TargetNS", TypeName = "varchar")]
        public string S020_TargetNS { get; set; }
        public bool S020_HasHeader { get; set; }
        [StringLength(30)]
        [Column("S020_BodyTagName", TypeName = "varchar")]
        public string S020_BodyTagName { get; set; }
    }
}
