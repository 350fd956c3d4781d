/*
 * Entity with a C003_Unidade code of up to six characters and a required description, plus five
 * navigation collections to related entities.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C003_UnidadesDeMedida
    {
        /// <summary>
        /// Only three of the five collections are created here. Lista_Entradas_Combustiveis and
        /// Lista_Entradas_Produtos start null on a new instance, so code adding to them must create
        /// them first.
        /// </summary>
        public C003_UnidadesDeMedida()
        {
            this.Movimentacoes_em_Vendas = new HashSet<Movimentacoes_em_Vendas>();
            this.Produtos = new HashSet<Produtos>();
            this.Tanques = new HashSet<Tanques>();
        }

        [StringLength(6)]
        public string C003_Unidade { get; set; }

        [Required]
        [StringLength(30)]
        public string C003_Descricao { get; set; }

        public virtual ICollection<Lista_Entradas_Combustiveis> Lista_Entradas_Combustiveis { get; set; }

        public virtual ICollection<Lista_Entradas_Produtos> Lista_Entradas_Produtos { get; set; }

        public virtual ICollection<Movimentacoes_em_Vendas> Movimentacoes_em_Vendas { get; set; }

        public virtual ICollection<Produtos> Produtos { get; set; }

        public virtual ICollection<Tanques> Tanques { get; set; }
    }
}
