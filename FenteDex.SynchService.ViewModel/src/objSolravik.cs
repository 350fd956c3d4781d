/*
 * Holds a string IdSynch, a double Aliquot and an IDFuncionarios string array.
 */
namespace FenteDex.SynchService.ViewModel
{
    public class objSolravik
    {
        public string IdSynch { get; set; }
        public double Aliquot { get; set; }
        public string[] IDFuncionarios { get; set; }
    }
}
