/*
 * Holds one configuration row: UF, model, environment and service texts, a required URL and layout
 * version, a disabled flag, and optional key URL, SOAP action, target namespace, header flag and
 * body tag name.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S050_ServicosSefaz
    {
        /// <summary>
        /// These fields have length limits only and no Required, so null passes validation for each
        /// of them.
        /// </summary>
        [StringLength(78)]
        public string S050_UF { get; set; }

        [StringLength(10)]
        public string S050_Modelo { get; set; }

        /// <summary>
        /// Stored as a short, so values must fit in -32768 through 32767.
        /// </summary>
        public short S050_Ambiente { get; set; }

        [StringLength(30)]
        public string S050_Servico { get; set; }

        /// <summary>
        /// Required rejects a null, empty or whitespace-only URL, and the length limit is 400
        /// characters.
        /// </summary>
        [Required]
        [StringLength(400)]
        public string S050_Url { get; set; }

        [Required]
        [StringLength(5)]
        public string S050_VersaoLayout { get; set; }

        public bool S050_Desativado { get; set; }

        [StringLength(400)]
        public string S050_UrlChave { get; set; }

        [StringLength(400)]
        public string S050_SoapAction { get; set; }

        [StringLength(400)]
        public string S050_TargetNS { get; set; }

        public bool S050_HasHeader { get; set; }

        [StringLength(30)]
        public string S050_BodyTagName { get; set; }
    }
}
