/*
 * Stores configuration entries as owner, resource and value strings, each limited in length and
 * none required.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S084_SysCfg
    {
        [StringLength(250)]
        public string S084_Owner { get; set; }

        [StringLength(250)]
        public string S084_Resource { get; set; }

        /// <summary>
        /// The value allows up to 4000 characters, far more than the 250 allowed for owner and
        /// resource.
        /// </summary>
        [StringLength(4000)]
        public string S084_Value { get; set; }
    }
}
