/*
 * Entity for the S005_Releases_Anexos table. It links to its parent release through S004_Id and
 * holds the chunk rows mapped in S010Configuration.
 */
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S005_Releases_Anexos
    {
        public S005_Releases_Anexos()
        {
            // The chunk set starts empty so new attachments can take chunks before they are saved.
            this.S010_ReleasesChuncks = new HashSet<S010_ReleasesChuncks>();
        }

        public int S005_Id { get; set; }
        public System.Guid S004_Id { get; set; }
        public string S005_Tipo { get; set; }
        public byte[] S005_Anexo { get; set; }
        public string S005_Nome { get; set; }
        /// <summary>
        /// The size and chunk-size properties are long, so values past int.MaxValue fit.
        /// </summary>
        public long S005_Tamanho { get; set; }
        public string S005_Hash { get; set; }
        public string S005_Parametros { get; set; }
        public long S005_TamanhoChunck { get; set; }

        public virtual S004_Releases S004_Releases { get; set; }
        public virtual ICollection<S010_ReleasesChuncks> S010_ReleasesChuncks { get; set; }
    }
}
