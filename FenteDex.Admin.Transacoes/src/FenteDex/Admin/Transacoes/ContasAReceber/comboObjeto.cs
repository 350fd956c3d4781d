/*
 * Pairs an integer ID with the text shown for it.
 */
namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    class comboObjeto
    {
        public int ID { get; set; }
        public string Display { get; set; }
    }
}
