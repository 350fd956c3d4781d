/*
 * Entity for a request on a note: type, station, time, retry count, error text, XML, access key,
 * print and contingency flags, DANFE and CCe bytes, and the OS user. It links to one
 * NotasFiscais_Movimentos row and can be cloned.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class T008_Nfe_Solicitacoes : ICloneable
    {
        public int T008_IDNF { get; set; }

        public int T008_Tipo { get; set; }

        public string T008_Estacao { get; set; }

        public DateTime T008_DataHora { get; set; }

        public int T008_NumeroTentativas { get; set; }

        [StringLength(4000)]
        public string T008_MensagemErro { get; set; }

        /// <summary>
        /// Stored in an xml column, so the database may reject text that is not well-formed XML.
        /// </summary>
        [Column(TypeName = "xml")]
        public string T008_XML { get; set; }

        [StringLength(47)]
        public string T008_ChaveAcesso { get; set; }

        public bool T008_IsPrintDANFE { get; set; }

        [StringLength(2)]
        public string T008_Modelo { get; set; }

        public bool T008_IsContingenciaOffLine { get; set; }

        public byte[] T008_Danfe { get; set; }

        public byte[] T008_CCe { get; set; }

        public string T008_Destinatarios { get; set; }

        [StringLength(40)]
        public string T008_UsuarioSO { get; set; }

        public virtual NotasFiscais_Movimentos NotasFiscais_Movimentos { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares the T008_Danfe and T008_CCe
        /// arrays and the NotasFiscais_Movimentos object with the original, and changing their
        /// contents affects both.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
