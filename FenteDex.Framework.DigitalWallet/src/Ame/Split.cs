/*
 * Two shapes of the same split record that differ only in Date: Split_DateLong holds it as a list
 * of long numbers, while Split_DateTime holds a single DateTimeOffset bound to the JSON key Date.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FenteDex.Framework.DigitalWallet.Ame
{
    public class Split_DateLong
    {
        public List<long> Date { get; set; }

        public Guid Id { get; set; }

        public string Status { get; set; }

        public string CashType { get; set; }

        public long Amount { get; set; }

        public long? Installments { get; set; }

        public string CardMasked { get; set; }

        public string CardBrand { get; set; }

    }

    public class Split_DateTime
    {
        /// <summary>
        /// Binds this property to the JSON key "Date" when Newtonsoft.Json reads or writes the
        /// object.
        /// </summary>
        [JsonProperty("Date")]
        public DateTimeOffset Date { get; set; }

        public Guid Id { get; set; }

        public string Status { get; set; }

        public string CashType { get; set; }

        public long Amount { get; set; }

        public long? Installments { get; set; }

        public string CardMasked { get; set; }

        public string CardBrand { get; set; }

    }
}
