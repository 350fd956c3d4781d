/*
 * Order shape whose Date is a list of Int64 values and whose splits use Split_DateLong.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Framework.DigitalWallet.Ame
{
	public class Orders_DateLong : OrdersBase
	{
        public List<Int64> Date { get; set; }
        public List<Split_DateLong> Splits { get; set; }
    }
}
