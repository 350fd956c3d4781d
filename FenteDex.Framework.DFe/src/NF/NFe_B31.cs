/*
 * Three strings, each serialized under its own property name.
 */
namespace FenteDex.Framework.DFe.NF
{
    public class NFe_B31
    {
        public string tpEnteGov { get; set; }
        public string pRedutor { get; set; }
        public string tpOperGov { get; set; }
    }
}
