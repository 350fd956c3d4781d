/*
 * Describes a bank slip model: the account it belongs to, instruction texts, interest and protest
 * settings, and the slip numbers, remittances and issued slips linked to it. Data annotations
 * limit string lengths and mark the mandatory fields.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Classe que representa o modelo do boleto que deverá ser emitido.
    /// </summary>
    public class Modelo_Boletos_Bancarios
    {
        /// <summary>
        /// Starts all three collections as empty HashSets, so slips and remittances can be added to
        /// a new model without a null check.
        /// </summary>
        public Modelo_Boletos_Bancarios()
        {
            this.T001_NumerosDeBoletoEmitido = new HashSet<T001_NumerosDeBoletoEmitido>();
            this.T004_RemessaDeBoletoEmitido = new HashSet<T004_RemessaDeBoletoEmitido>();
            this.T018_BoletosEmitidos = new HashSet<T018_BoletosEmitidos>();
        }

        /// <summary>
        /// Codigo allows up to 6 characters and Conta_Corrente up to 3. Neither is marked Required.
        /// </summary>
        [StringLength(6)]
        public string Codigo { get; set; }
        [StringLength(3)]
        public string Conta_Corrente { get; set; }

        [StringLength(50)]
        public string Descrição { get; set; }

        [StringLength(50)]
        public string Texto_Instrução_1 { get; set; }
        [StringLength(50)]
        public string Texto_Instrução_2 { get; set; }
        [StringLength(50)]
        public string Texto_Instrução_3 { get; set; }
        [StringLength(50)]
        public string Texto_Instrução_4 { get; set; }
        [StringLength(50)]
        public string Texto_Instrução_5 { get; set; }

        /// <summary>
        /// Required on a string rejects both null and the empty string during validation, and
        /// StringLength caps the length at the same time.
        /// </summary>
        [Required, StringLength(20)]
        public string NumeroContrato { get; set; }

        [Required, StringLength(10)]
        public string Carteira { get; set; }

        /// <summary>
        /// Required together with a maximum length of 1 means a valid value has exactly one
        /// character.
        /// </summary>
        [Required, StringLength(1)]
        public string TipoDeJuro { get; set; }

        public double TV_Juros { get; set; }

        public double TV_Mora { get; set; }

        /// <summary>
        /// Required but with no StringLength, so the annotations set no length limit.
        /// </summary>
        [Required]
        public string OutrasInstrucoes { get; set; }

        public int PrazoMaximoEmDiasParaVecto { get; set; }

        public int PrazoSugerirEmDiasParaVecto { get; set; }

        public int Convenio { get; set; }

        public bool IsConverterPercentualEmValorNaImpressao { get; set; }

        public double Taxa_Administracao { get; set; }

        public bool IsGeraInstrucaoProtesto { get; set; }
        /// <summary>
        /// Desativado has three states: null, false or true. Only CarenciaParaProtesto is nullable,
        /// while CarenciaParaBaixa defaults to 0.
        /// </summary>
        public bool? Desativado { get; set; }
        public int? CarenciaParaProtesto { get; set; }
        public bool IsFazerBaixaAutomatica { get; set; }
        public int CarenciaParaBaixa { get; set; }

        public virtual Contas_Correntes Contas_Correntes { get; set; }
        public virtual ICollection<T001_NumerosDeBoletoEmitido> T001_NumerosDeBoletoEmitido { get; set; }
        public virtual ICollection<T004_RemessaDeBoletoEmitido> T004_RemessaDeBoletoEmitido { get; set; }
        public virtual ICollection<T018_BoletosEmitidos> T018_BoletosEmitidos { get; set; }
    }
}
