/*
 * Three strings, each serialized under its own property name.
 */
namespace FenteDex.Framework.DFe.NF
{
    public class NFe_B20j
    {
        public string mod { get; set; }
        public string nECF { get; set; }
        public string nCOO { get; set; }
    }
}
