namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Cargo manifest (MDF-e) data of one invoice (IDNF, one-to-one with
    /// NotasFiscais_Movimentos).
    /// </summary>
    public class T024_MDFe
    {
        public T024_MDFe()
        {
            this.T044_CT_Passagem = new HashSet<T044_CT_Passagem>();
            this.T051_CT_Seguro = new HashSet<T051_CT_Seguro>();
        }

        public int T024_ID { get; set; }

        public int IDNF { get; set; }

        public Nullable<int> T022_ID { get; set; }

        /// <summary>
        /// Emitter type (tpEmit): 1 transport provider, 2 own cargo, 3 CT-e globalized.
        /// </summary>
        public int T024_TipoEmissao { get; set; }

        /// <summary>
        /// Transporter type (tpTransp), sent when there is no driver.
        /// </summary>
        public int T024_TipoTransporte { get; set; }

        [StringLength(2)]
        public string T024_UF_Inicio { get; set; }

        [StringLength(2)]
        public string T024_UF_Fim { get; set; }

        /// <summary>
        /// States crossed, separated by ';'.
        /// </summary>
        [StringLength(100)]
        public string T024_UFs_Percurso { get; set; }

        public Nullable<System.DateTime> T024_DataInicioViagem { get; set; }

        public Nullable<int> T024_TipoCarga { get; set; }

        [StringLength(120)]
        public string T024_ProdutoPredominante { get; set; }

        [StringLength(9)]
        public string T024_CepCarregamento { get; set; }

        [StringLength(9)]
        public string T024_CepDescarregamento { get; set; }

        [Column(TypeName = "decimal(18,4)")]
        public decimal T024_QtdeCarga { get; set; }

        /// <summary>
        /// Unit code of T024_QtdeCarga: 1 kg, 2 ton.
        /// </summary>
        public int T024_CodigoUnidadeMedida { get; set; }

        public int T024_QuantidadeCTe { get; set; }

        public int T024_QuantidadeNFe { get; set; }

        public int T024_QuantidadeMDFe { get; set; }

        public virtual NotasFiscais_Movimentos NotasFiscais_Movimentos { get; set; }

        public virtual T022_CT_Modal T022_CT_Modal { get; set; }

        public virtual ICollection<T044_CT_Passagem> T044_CT_Passagem { get; set; }

        public virtual ICollection<T051_CT_Seguro> T051_CT_Seguro { get; set; }
    }
}
