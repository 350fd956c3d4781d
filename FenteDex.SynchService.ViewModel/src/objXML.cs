/*
 * Holds a record string, a file path and a DateTime together.
 */
using System;

namespace FenteDex.SynchService.ViewModel
{
    public class objXML
    {
        public string Record { get; set; }
        public string PathFile { get; set; }
        public DateTime Date { get; set; }
    }
}
