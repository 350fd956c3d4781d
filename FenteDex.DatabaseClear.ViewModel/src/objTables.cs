/*
 * A bracketed table name; IsSelected true keeps it from being cleared.
 */
namespace FenteDex.DatabaseClear.ViewModel
{
    public class objTables
    {
        public bool IsSelected { get; set; }
        public string Table { get; set; }
    }
}
