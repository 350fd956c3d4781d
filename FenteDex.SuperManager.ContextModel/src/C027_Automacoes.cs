/*
 * Describes an automation unit: its type, model and communication type, its port and host, and its
 * numeric and flag options. It owns the pumps, tanks and card-link rows tied to it. No Table
 * attribute is given, so the table name follows Code First conventions; the relationships to the
 * three collections are set in Model.OnModelCreating.
 */
namespace FenteDex.SuperManager.ContextModel
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    
    public class C027_Automacoes
    {
        /// <summary>
        /// Empty sets let callers add related pumps, tanks or link rows before anything is loaded.
        /// </summary>
        public C027_Automacoes()
        {
            this.Bombas = new HashSet<Bombas>();
            this.R028_C027xC004 = new HashSet<R028_C027xC004>();
            this.Tanques = new HashSet<Tanques>();
        }

        /// <summary>
        /// By Entity Framework convention, a lone int key is generated by the database on insert.
        /// </summary>
        [Key]
        public int C027_ID { get; set; }

        public bool C027_Desativado { get; set; }

        [Required]
        [StringLength(60)]
        public string C027_Descricao { get; set; }

        public int C027_IdTipoAutomacao { get; set; }

        public int C027_IdModeloAutomacao { get; set; }

        public int C027_IdTipoComunicacao { get; set; } 

        public int C027_Porta { get; set; }

        [StringLength(50)]
        public string C027_HostAddress { get; set; }

        public bool C027_SM_IsPersonalizacaoDePrecoNoBico { get; set; }

        public bool C027_SM_PermiteIdentificadorSemFuncionario { get; set; }

        public bool C027_SM_IsControleCartoesIdentifidPorTurno { get; set; }

        public bool C027_SM_AdotarDataHoraComputador { get; set; }

        public bool C027_SM_CalcularQtdeVendida { get; set; }

        public bool C027_SM_SuporteAlteracaoPreco { get; set; }

        public bool C027_SM_ForcarRetornoPrecoBomba { get; set; }

        public bool C027_SM_Twc { get; set; }

        public int C027_SM_TempoEsperaIdentitidBomba { get; set; }

        public bool C027_TM_GeraInventarioPrimeiroCaixa { get; set; }

        public int C027_PE_EfeitoPiscante { get; set; }

        public int C027_PE_Brilho { get; set; }

        public int C027_PE_QtdePosicoes { get; set; }

        /// <summary>
        /// Optional side of the relationship: a pump or tank whose C027_ID is null simply has no
        /// unit.
        /// </summary>
        public virtual ICollection<Bombas> Bombas { get; set; }

        public virtual ICollection<Tanques> Tanques { get; set; }

        public virtual ICollection<R028_C027xC004> R028_C027xC004 { get; set; }
    }
}
