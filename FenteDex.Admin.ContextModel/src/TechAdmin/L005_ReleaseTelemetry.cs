/*
 * Telemetry entity holding product, version, build and attachment per entity and station, with
 * start time, restart count and optional end.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    public class L005_ReleaseTelemetry {

        public int C003_Id { get; set; }

        public Guid L005_IdProduto { get; set; }

        public string L005_VersaoProduto { get; set; }

        public int L005_BuildProduto { get; set; }

        public DateTime L005_DataLiberacao { get; set; }

        public string L005_Attachment { get; set; }

        public long L005_AttachmentSize { get; set; }

        public DateTime L005_Inicio { get; set; }

        public int L005_ContadorDeReinicios { get; set; }

        /// <summary>
        /// Nullable to match the optional column.
        /// </summary>
        public DateTime? L005_Fim { get; set; }

        /// <summary>
        /// Null is refused and empty text accepted, since it belongs to the composite key; at most
        /// 250 characters.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(250)]
        public string L005_Estacao { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
    }
}
