using System;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Describes how a synchronised table is exported: its name, key column, trigger, web service
    /// method and whether deletes and a Synch_ID column are tracked.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SynchAtt : Attribute
    {
        public string Display { get; set; }
        public string Table { get; set; }
        public string ColPk { get; set; }
        public string Trigger { get; set; }
        public bool IsAddTgDel { get; set; }
        public string WS { get; set; }
        public bool IsCreateID { get; set; }
        public string TgFilterUpdt { get; set; }
    }
}
