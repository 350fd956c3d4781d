/*
 * Records one synch entry: two kinds typed by Resources.EnumTypeService and
 * Resources.EnumTypeImage, plus a table name, a description and a date.
 */
using System;

namespace FenteDex.SynchService.ViewModel
{
    public class objResumeSynch
    {
        public Resources.EnumTypeService TypeService { get; set; }
        public Resources.EnumTypeImage TypeInformation { get; set; }
        public string Table { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
    }
}
