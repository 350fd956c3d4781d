/*
 * Entity Framework mapping for table Modelo - Notas Fiscais. It holds model, series, print and
 * transmission flags, a cancellation window and a logo image.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Modelo - Notas Fiscais")]
    public partial class Modelo___Notas_Fiscais
    {
        /// <summary>
        /// The string Código is the key. The int ID at the end is neither key nor identity, so its
        /// value comes only from whoever sets it.
        /// </summary>
        [Key] public string Código { get; set; }
        public string Descrição { get; set; }
        public DateTime? Data_Cadastro { get; set; }
        public bool? Desativado { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public bool IsNFEletronica { get; set; }
        public string SubSerie { get; set; }
        /// <summary>
        /// The image bytes load with every query of this entity, because EF6 has no lazy scalar
        /// loading.
        /// </summary>
        public byte[] Logotipo { get; set; }
        public int QtdeCopiasNFe { get; set; }
        public bool IsImprimirFPGT { get; set; }
        public bool IsScan { get; set; }
        public bool IsImprimirIBPTAX { get; set; }
        public bool IsEmitirViaCancelamento { get; set; }
        public bool IsEnviarViaCancelamento { get; set; }
        public bool IsRecepcaoSincrona { get; set; }
        public bool IsNFCe { get; set; }
        public bool IsImprimir80mm { get; set; }
        public string RejeicoesOffLine { get; set; }
        /// <summary>
        /// The window length is paired with the string TipoPrazoCancelamento, which gives it its
        /// unit. This class applies neither.
        /// </summary>
        public int PrazoCancelamento { get; set; }
        public string TipoPrazoCancelamento { get; set; }
        public bool IsShowSeller { get; set; }
        public string MacTerminalPOS { get; set; }
        public bool IsSAT { get; set; }
        public bool IsCTe { get; set; }
        public bool IsMDFe { get; set; }
        public bool IsNFCeContingencia { get; set; }
        public int ID { get; set; }
    }
}
