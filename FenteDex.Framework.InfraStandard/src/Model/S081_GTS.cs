/*
 * Holds one row with an int key, text fields, an optional timestamp, a flag and a double quantity.
 * No validation attributes are set, so the strings have no length limits.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S081_GTS
    {
        public string S081_Combustivel { get; set; }

        public DateTime? S081_DtEnvio { get; set; }

        public int S081_ID { get; set; }

        public bool S081_IsAutomacao { get; set; }

        public string S081_Periodo { get; set; }

        public double S081_Qtde { get; set; }

        public string S081_IDANP { get; set; }
    }
}
