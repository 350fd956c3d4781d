using System;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Links a sync run (IdSynch) and a table (IdTable) to a record's legacy code.
    /// </summary>
    public class ExportResultFormVM
    {
        /// <summary>
        /// IdSynch is a long here but a string in objSolravik, so matching the two needs a conversion.
        /// </summary>
        public long IdSynch { get; set; }
        public int IdTable { get; set; }
        public string IdCodeLegacy { get; set; }
        public string Type { get; set; }
    }
}
