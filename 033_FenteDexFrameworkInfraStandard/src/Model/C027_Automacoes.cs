namespace FenteDex.Framework.InfraStandard.Model
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Pump automation (concentrator) setup; pumps, tanks and identifier cards point to it
    /// through C027_ID.
    /// </summary>
    public class C027_Automacoes
    {
        public C027_Automacoes()
        {
            this.Bombas = new HashSet<Bombas>();
            this.R028_C027xC004 = new HashSet<R028_C027xC004>();
            this.Tanques = new HashSet<Tanques>();
        }

        [Key]
        public int C027_ID { get; set; }

        public bool C027_Desativado { get; set; }

        [Required]
        [StringLength(60)]
        public string C027_Descricao { get; set; }

        public int C027_IdTipoAutomacao { get; set; }

        public int C027_IdModeloAutomacao { get; set; }

        /// <summary>
        /// 0 serial port (C027_Porta), 1 network (C027_HostAddress and C027_Porta).
        /// </summary>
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

        /// <summary>
        /// Seconds; compared with DATEDIFF(SECOND, ...) of the last price change.
        /// </summary>
        public int C027_SM_TempoEsperaIdentitidBomba { get; set; }

        public bool C027_TM_GeraInventarioPrimeiroCaixa { get; set; }

        public int C027_PE_EfeitoPiscante { get; set; }

        public int C027_PE_Brilho { get; set; }

        public int C027_PE_QtdePosicoes { get; set; }

        public virtual ICollection<Bombas> Bombas { get; set; }

        public virtual ICollection<Tanques> Tanques { get; set; }

        public virtual ICollection<R028_C027xC004> R028_C027xC004 { get; set; }
    }
}
