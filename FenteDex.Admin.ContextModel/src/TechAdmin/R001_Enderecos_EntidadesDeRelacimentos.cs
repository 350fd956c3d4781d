/*
 * Join entity tying an entity to an address, with a flag marking whether that address is used for
 * billing.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    public class R001_Enderecos_EntidadesDeRelacimentos {

        public int C002_ID { get; set; }

        public int C003_ID { get; set; }

        /// <summary>
        /// Together with C003_ID it forms the key.
        /// </summary>
        public bool R001_IsEnderecoCobranca { get; set; }

        public virtual C002_Enderecos C002_Enderecos { get; set; }
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }

    }
}
