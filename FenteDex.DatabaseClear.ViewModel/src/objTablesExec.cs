/*
 * One row of the clearing log: table, row count, FK flag and times.
 */
namespace FenteDex.DatabaseClear.ViewModel
{
    public class objTablesExec
    {
        public string Tipo { get; set; }
        public int Qtde { get; set; }
        public string Table { get; set; }
        public string dtInicio { get; set; }
        public string dtFim { get; set; }
    }
}
