/*
 * Maps the Bancos table to an entity keyed by the string Código.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Bancos")]
    public partial class Bancos
    {
        [Key] public string Código { get; set; }
        public string Coordenadas { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Nullable, so a row can hold null, which is distinct from false.
        /// </summary>
        public bool? Desativado { get; set; }
        public string UrlPix { get; set; }
        public string UrlPixOAuth { get; set; }
    }
}
