/*
 * Carries one document record with its identifiers (Id, Numero, Modelo, Serie, AccessKey), its
 * Type, LocalFile and Date, and seven step-failure flags. It also holds a CorrectionError text,
 * slots for parsed Sat_Root, NFeProc_Root and procEventoNFe objects, and the raw Xml. It holds
 * data only and performs no checks.
 */
using System;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.DFe.Sat;

namespace FenteDex.Framework.DFe
{
    public class InconsistentData
    {
        public bool IsSelected { get; set; }
        public int Id { get; set; }
        public int Numero { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string AccessKey { get; set; }
        public string Type { get; set; }
        public string LocalFile { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// The seven flags are independent, and nothing here keeps them consistent with each other.
        /// </summary>
        public bool FailedOnStep00 { get; set; }
        public bool FailedOnStep01 { get; set; }
        public bool FailedOnStep02 { get; set; }
        public bool FailedOnStep03 { get; set; }
        public bool FailedOnStep04 { get; set; }
        public bool FailedOnStep05 { get; set; }
        public bool FailedOnStep06 { get; set; }
        public string CorrectionError { get; set; }
        public Sat_Root CFeRoot { get; set; }
        public NFeProc_Root NFeProc { get; set; }
        public procEventoNFe NFeProcEv { get; set; }
        public string Xml { get; set; }
    }
}
