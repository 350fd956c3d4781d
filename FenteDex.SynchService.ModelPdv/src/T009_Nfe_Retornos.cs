/*
 * Entity mapped to T009_Nfe_Retornos, keyed by T009_IDNF. It holds request and return times,
 * attempt and print counts, T009_XML, T009_ChaveAcesso, T009_Protocolo and binary T009_Danfe,
 * T009_CCe and T009_QRCode, and links to one NotasFiscais_Movimentos.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("T009_Nfe_Retornos")]
    public partial class T009_Nfe_Retornos
    {
        /// <summary>
        /// DatabaseGeneratedOption.None means the caller must set T009_IDNF before inserting; the
        /// database does not generate it.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int T009_IDNF { get; set; }
        public int T009_NumeroTentativas { get; set; }
        public System.DateTime T009_DataHora_Solicitacao { get; set; }
        public System.DateTime T009_DataHora_Retorno { get; set; }
        public string T009_XML { get; set; }
        public int T009_NumeroImpressoes { get; set; }
        public string T009_ChaveAcesso { get; set; }
        public string T009_Protocolo { get; set; }
        /// <summary>
        /// The byte arrays are null when nothing is stored, so readers must check before use.
        /// </summary>
        public byte[] T009_Danfe { get; set; }
        public byte[] T009_CCe { get; set; }
        public string T009_Modelo { get; set; }
        public byte[] T009_QRCode { get; set; }
        public bool T009_IsContingenciaOffLine { get; set; }
        public string T009_Estacao { get; set; }
    
        public virtual NotasFiscais_Movimentos NotasFiscais_Movimentos { get; set; }
    }
}
