/*
 * Carries an integer ID with File and Tabela strings; nothing here checks them.
 */
using FenteDex.SynchService.ModelPortal;
namespace FenteDex.SynchService.ViewModel
{
    public class objParameters
    {
        public int ID { get; set; }
        public string File { get; set; }
        public string Tabela { get; set; }
    }
}
