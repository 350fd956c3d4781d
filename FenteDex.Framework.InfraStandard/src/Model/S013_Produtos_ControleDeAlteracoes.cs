/*
 * Holds one logged change for a product: the product key, the changed field's name, a timestamp,
 * the previous and current values as text, and an application name, plus a navigation property to
 * the related Produtos row.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S013_Produtos_ControleDeAlteracoes
    {
        public int S013_ID { get; set; }

        [Required]
        [StringLength(14)]
        public string IDProduto { get; set; }

        [Required]
        [StringLength(255)]
        public string S013_Campo { get; set; }

        public DateTime S013_DataHora { get; set; }

        /// <summary>
        /// Both values are stored as strings of at most 100 characters, and Required rejects an
        /// empty or whitespace-only value on either side.
        /// </summary>
        [Required]
        [StringLength(100)]
        public string S013_ValorAnterior { get; set; }

        [Required]
        [StringLength(100)]
        public string S013_ValorAtual { get; set; }

        [Required]
        [StringLength(250)]
        public string S013_AppName { get; set; }

        public virtual Produtos Produtos { get; set; }
    }
}
