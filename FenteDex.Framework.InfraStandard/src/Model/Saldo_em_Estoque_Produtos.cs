/*
 * Holds one dated stock row for a required product key of up to 14 characters, with nullable
 * double quantities and cost, a decimal sale value in a money column, and a navigation property to
 * Produtos.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class Saldo_em_Estoque_Produtos
    {
        public int Codigo { get; set; }

        public DateTime? Data { get; set; }

        /// <summary>
        /// Required rejects a null or blank key, and the 14-character limit matches IDProduto in
        /// S013_Produtos_ControleDeAlteracoes.
        /// </summary>
        [Required]
        [StringLength(14)]
        public string Produto { get; set; }

        public double? Qtde_Atual { get; set; }

        public double? Valor_Custo { get; set; }

        /// <summary>
        /// Stored as decimal in a money column, unlike the double quantities, so the sale value
        /// keeps exact cents.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? Valor_Venda { get; set; }

        public double? Qtde_Almoxarifado { get; set; }

        public virtual Produtos Produtos { get; set; }
    }
}
