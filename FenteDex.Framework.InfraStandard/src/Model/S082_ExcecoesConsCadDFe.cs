/*
 * Holds a single text of at most 18 characters, named S082_CPFCNPJ.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S082_ExcecoesConsCadDFe
    {
        [StringLength(18)]
        public string S082_CPFCNPJ { get; set; }
    }
}
