/*
 * Holds an integer ID with a Name, a TableName and a ColumnName, all freely settable.
 */
using FenteDex.SynchService.ModelPortal;

namespace FenteDex.SynchService.ViewModel
{
    public class objDictionary
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string TableName { get; set; }
        public string ColumnName { get; set; }
    }
}
