/*
 * Defines one coded row with a required key of at most three characters, a required description
 * and eight boolean flags. Seven virtual collections link it to lists of other model types, and
 * two of them hold the same type, Produtos, under separate names. The constructor sets each
 * collection to an empty HashSet, so none starts out null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S017_CST_IBSCBS
    {
        [Required]
        [StringLength(3)]
        public string S017_ID { get; set; }

        [Required]
        [StringLength(100)]
        public string S017_Descricao { get; set; }

        /// <summary>
        /// A bool always holds a value, so Required is met whether the flag is true or false, and
        /// an unset flag reads as false.
        /// </summary>
        [Required]
        public bool S017_IsIndDiferimento { get; set; }

        [Required]
        public bool S017_IsIndIBSCBS { get; set; }

        [Required]
        public bool S017_IsIndIBSCBSMono { get; set; }

        [Required]
        public bool S017_IsIndReducao { get; set; }

        [Required]
        public bool S017_IsIndTransferenciaCredito { get; set; }

        [Required]
        public bool S017_IsIndCredPresIBSZFM { get; set; }

        [Required]
        public bool S017_IsIndAjusteCompet { get; set; }

        [Required]
        public bool S017_IsIndRedutorBC { get; set; }

        public virtual ICollection<Lista_Entradas_Combustiveis> Lista_Entradas_Combustiveis { get; set; }
        public virtual ICollection<Lista_Entradas_Produtos> Lista_Entradas_Produtos { get; set; }
        public virtual ICollection<Movimentacoes_em_Vendas> Movimentacoes_em_Vendas { get; set; }
        /// <summary>
        /// These two collections share the element type Produtos but are separate sets, so a
        /// product added to one does not appear in the other.
        /// </summary>
        public virtual ICollection<Produtos> Produtos_Entrada { get; set; }
        public virtual ICollection<Produtos> Produtos_Saida { get; set; }
        public virtual ICollection<T017_NFeEntradaITEMS> T017_NFeEntradaITEMS { get; set; }
        public virtual ICollection<T023_CTe> T023_CTe { get; set; }

        /// <summary>
        /// Every navigation collection is created here, so code can add items to a new instance
        /// right away.
        /// </summary>
        public S017_CST_IBSCBS()
        {
            this.Lista_Entradas_Combustiveis = new HashSet<Lista_Entradas_Combustiveis>();
            this.Lista_Entradas_Produtos = new HashSet<Lista_Entradas_Produtos>();
            this.Movimentacoes_em_Vendas = new HashSet<Movimentacoes_em_Vendas>();
            Produtos_Entrada = new HashSet<Produtos>();
            Produtos_Saida = new HashSet<Produtos>();
            this.T017_NFeEntradaITEMS = new HashSet<T017_NFeEntradaITEMS>();
            this.T023_CTe = new HashSet<T023_CTe>();
        }
    }
}
