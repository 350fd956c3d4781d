/*
 * Holds a product's Id, Description and IdTS as plain settable strings.
 */
namespace FenteDex.Framework.DFe
{
    public class OrphanProduct
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string IdTS { get; set; }
    }
}
