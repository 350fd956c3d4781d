/*
 * Entity Framework mapping for table Modelo - Boletos Bancários, keyed by the string Código. Each
 * row holds account, five instruction texts, interest and penalty rates, day limits and flags.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Modelo - Boletos Bancários")]
    public partial class Modelo___Boletos_Bancários
    {
        /// <summary>
        /// This is a string key, so EF6 does not generate it, and it cannot be null when saved.
        /// </summary>
        [Key] public string Código { get; set; }
        public string Conta_Corrente { get; set; }
        public string Descrição { get; set; }
        public string Texto_Instrução_1 { get; set; }
        public string Texto_Instrução_2 { get; set; }
        public string Texto_Instrução_3 { get; set; }
        public string Texto_Instrução_4 { get; set; }
        public string Texto_Instrução_5 { get; set; }
        public string NumeroContrato { get; set; }
        public string Carteira { get; set; }
        public string TipoDeJuro { get; set; }
        /// <summary>
        /// The interest and penalty rates are doubles.
        /// </summary>
        public double TV_Juros { get; set; }
        public double TV_Mora { get; set; }
        public string OutrasInstrucoes { get; set; }
        public int PrazoMaximoEmDiasParaVecto { get; set; }
        public int PrazoSugerirEmDiasParaVecto { get; set; }
        public int Convenio { get; set; }
        public bool IsConverterPercentualEmValorNaImpressao { get; set; }
        public double Taxa_Administracao { get; set; }
        public bool IsGeraInstrucaoProtesto { get; set; }
        /// <summary>
        /// This is nullable, so it has three states, and null is neither true nor false. Tests
        /// should use == true or GetValueOrDefault.
        /// </summary>
        public bool? Desativado { get; set; }
        public int? CarenciaParaProtesto { get; set; }
        public bool IsFazerBaixaAutomatica { get; set; }
        public int CarenciaParaBaixa { get; set; }
    }
}
