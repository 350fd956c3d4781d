/*
 * Row for a general request, carrying a type number, the station and OS user that raised it, an
 * optional XML payload, an error message and optional email and EscPos fields. The class holds no
 * logic and only fixes types and length limits.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class T039_SolicitacoesGerais
    {
        public int T039_ID { get; set; }

        public DateTime T039_DataHora { get; set; }

        public int T039_Tipo { get; set; }

        /// <summary>
        /// AllowEmptyStrings = true lets an empty station name pass validation, so only null or
        /// anything over 250 characters fails.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [StringLength(250)]
        public string T039_Estacao { get; set; }

        [Required(AllowEmptyStrings = true)]
        [StringLength(100)]
        public string T039_UsuarioSO { get; set; }

        /// <summary>
        /// Unlike T033_resNFe, this xml column has no Required attribute, so it may be null.
        /// </summary>
        [Column(TypeName = "xml")]
        public string T039_XML { get; set; }

        public string T039_MensagemErro { get; set; }

        [StringLength(2)]
        public string T039_UF { get; set; }

        [StringLength(20)]
        public string T039_Cliente_Documento { get; set; }

        [StringLength(500)]
        public string T039_Produto_Filtro { get; set; }

        /// <summary>
        /// Para quais enderecos de email a nfce sera enviada
        /// </summary>
        public string T039_EmailParaEnvio { get; set; }

        /// <summary>
        /// Identificador da Venda Avulsa que o email sera enviado
        /// </summary>
        public int? T039_Email_IDVenda { get; set; }

        public string T039_EscPos_Espelho { get; set; }


        [StringLength(10)]
        public string T039_EscPos_Tipo { get; set; }


        [StringLength(20)]
        public string T039_EscPos_IDRef { get; set; }


        public string T039_EscPos_QrCode { get; set; }
    }
}
