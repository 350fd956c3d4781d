/*
 * Pairs a name, table and column with a list of string IDs; the list is null until assigned.
 */
using System.Collections.Generic;

namespace FenteDex.SynchService.ViewModel
{
    public class objIntegration
    {
        public string Name { get; set; }
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public List<string> ID { get; set; }
    }
}
