/*
 * Entity for a return on a note, with request and return times, attempt and print counts, access
 * key, protocol, DANFE, CCe, QR code data and a compressed XML payload. It links to one
 * NotasFiscais_Movimentos row. Two helpers read the payload: one returns the stored bytes, the
 * other decompresses them to text through ZipFile.Decompress_FileToDB.
 */
using FenteDex.Framework.InfraStandard.Commons;

namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public partial class T009_Nfe_Retornos
    {
        public int T009_IDNF { get; set; }

        public int T009_NumeroTentativas { get; set; }

        public DateTime T009_DataHora_Solicitacao { get; set; }

        public DateTime T009_DataHora_Retorno { get; set; }

        public int T009_NumeroImpressoes { get; set; }

        [StringLength(47)]
        public string T009_ChaveAcesso { get; set; }

        [StringLength(17)]
        public string T009_Protocolo { get; set; }

        public byte[] T009_Danfe { get; set; }

        public byte[] T009_CCe { get; set; }

        [Required]
        [StringLength(2)]
        public string T009_Modelo { get; set; }

        public bool T009_IsContingenciaOffLine { get; set; }

        [StringLength(250)]
        public string T009_Estacao { get; set; }

        [StringLength(40)]
        public string T009_UsuarioSO { get; set; }

        public string T009_QrCodeParams { get; set; }

        public DateTime? T009_dtVerificacao { get; set; }

        public DateTime? T009_dtAtualizacaoStatusDFe { get; set; }

        public byte[] T009_QRCode { get; set; }

        /// <summary>
        /// Compressed form of the XML; read it as text through Get_T009_XML_Str.
        /// </summary>
        public byte[] T009_XML_Zip { get; set; }

        public virtual NotasFiscais_Movimentos NotasFiscais_Movimentos { get; set; }

        /// <summary>
        /// Returns the stored array itself rather than a copy, so writes to the result change the
        /// entity.
        /// </summary>
        public byte[] Get_T009_XML_Zip()
        {
            try
            {
                return this.T009_XML_Zip;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Any exception raised during decompression is caught and turned into string.Empty. An
        /// empty result can therefore come from a failure as well as from empty content.
        /// </summary>
        public string Get_T009_XML_Str()
        {
            try
            {
                return ZipFile.Decompress_FileToDB(this.T009_XML_Zip);
            }
            catch
            {
                return string.Empty;
            }
            
        }
    }
}
