/*
 * Serializable data contract of five Int32 outcome counters; a counter that is never assigned
 * stays zero because these are plain auto-properties.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract()]
    public class BackupStats
    {
        [DataMember()]
        public Int32 Success
        {
            get;
            set;
        }

        [DataMember()]
        public Int32 Errors
        {
            get;
            set;
        }

        [DataMember()]
        public Int32 Warnings
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as a separate count alongside Success, Errors and Warnings, not derived from them.
        /// </summary>
        [DataMember()]
        public Int32 NewClient
        {
            get;
            set;
        }

        [DataMember()]
        public Int32 Cancel
        {
            get;
            set;
        }
    }
}
