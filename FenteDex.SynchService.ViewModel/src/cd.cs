namespace FenteDex.SynchService.ViewModel
{
    /// <summary>Row of six values read in one query, the first being the row's Synch_ID.</summary>
    public class cd<T1, T2, T3, T4, T5, T6>
    {
        public cd(T1 synch_ID, T2 v2, T3 v3, T4 v4, T5 v5, T6 v6)
        {
            Synch_ID = synch_ID;
            V2 = v2;
            V3 = v3;
            V4 = v4;
            V5 = v5;
            V6 = v6;
        }

        public T1 Synch_ID { get; set; }
        public T2 V2 { get; set; }
        public T3 V3 { get; set; }
        public T4 V4 { get; set; }
        public T5 V5 { get; set; }
        public T6 V6 { get; set; }
    }
}
