/*
 * Holds one entry: an int id, NameDisplay, a long QtdeRegistros, an IsError flag with Message, and
 * free strings Passo1 to Passo3.
 */
using System;
namespace FenteDex.SynchService.ViewModel
{
    public class objPrintReport
    {
        public int id { get; set; }
        public string NameDisplay { get; set; }
        public long QtdeRegistros { get; set; }
        public Boolean IsError { get; set; }
        public string Message { get; set; }
        public string Passo1 { get; set; }
        public string Passo2 { get; set; }
        public string Passo3 { get; set; }
    }
}
