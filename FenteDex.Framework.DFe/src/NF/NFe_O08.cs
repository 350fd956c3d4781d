/*
 * Holds a single CST string, serialized as a CST element.
 */
namespace FenteDex.Framework.DFe.NF
{
    public class NFe_O08
    {
        public string CST { get; set; }
    }
}
