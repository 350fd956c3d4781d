/*
 * Order shape whose Date is a single DateTimeOffset and whose splits use Split_DateTime; the other
 * fields come from OrdersBase, as in Orders_DateLong.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace FenteDex.Framework.DigitalWallet.Ame
{
	public class Orders_DateTime : OrdersBase
	{
        public DateTimeOffset Date { get; set; }
        public List<Split_DateTime> Splits { get; set; }
    }
}
