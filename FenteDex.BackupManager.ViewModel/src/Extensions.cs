/*
 * Extension methods that check whether a string is a CNPJ number, an email address or an IP
 * address. Null or malformed input makes each one return false rather than throw.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

namespace FenteDex.BackupManager.ViewModel
{
	public static class Extensions
	{
		public static bool IsCnpj(this string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}

			value = value.Trim().Replace(".", "").Replace("/", "").Replace("-", "");
			if (value.Length != 14)
			{
				return false;
			}

			// The check digits use mod-11 weights. The first pass weights the 12 base digits
			// 5,4,3,2,9,8,...,2, and the second pass weights those digits plus the first check
			// digit 6,5,4,3,2,9,...,2.
			var multiplier = 5;
			var sum = 0;

			var code = value.Substring(0, 2) + value.Substring(2, 3) + value.Substring(5, 3) + value.Substring(8, 4) + value.Substring(12, 2);
			var cnpj = code.Substring(0, 12);
			for (var i = 0; i < cnpj.Length; i++)
			{
				// A non-digit character rejects the value before Convert.ToInt32 could throw.
				if (cnpj[i] < '0' || cnpj[i] > '9')
				{
					return false;
				}

				var method = Convert.ToInt32(cnpj[i].ToString());
				sum += method * multiplier--;
				if (multiplier < 2)
				{
					multiplier = 9;
				}
			}

			var rest = Convert.ToString(11 - sum % 11);
			// A remainder of 0 or 1 gives check digit 0; any other remainder gives 11 minus it,
			// e.g. sum % 11 = 3 gives 8.
			rest = sum % 11 == 1 || sum % 11 == 0 ? "0" : rest;
			cnpj = cnpj + rest;
			sum = 0;
			multiplier = 6;
			for (var i = 0; i < cnpj.Length; i++)
			{
				var method = Convert.ToInt32(cnpj[i].ToString());
				sum += method * multiplier--;
				if (multiplier < 2)
				{
					multiplier = 9;
				}
			}

			rest = Convert.ToString(11 - sum % 11);
			rest = sum % 11 == 1 || sum % 11 == 0 ? "0" : rest;
			cnpj = cnpj + rest;

			// Only the two computed check digits are compared with the last two characters of the
			// input.
			return cnpj.Substring(12, 2) == value.Substring(12, 2);
		}

		public static bool IsEmail(this string value)
		{
			var result = false;

			try
			{
				// The pattern is anchored, so the whole string, blanks aside, must be an address;
				// a null value throws inside the try and yields false.
				var regex = new Regex(@"^\s*[\w.+-]+@[a-zA-Z0-9-]+(\.[a-zA-Z0-9-]+)*\.[a-zA-Z]{2,}\s*$");
				result = regex.IsMatch(value);
			}
			catch (Exception e)
			{
				Events.EvtLog.WriteEntry("IsEmail: " + e, EventLogEntryType.Error);
			}

			return result;
		}

		public static bool IsIPAddress(this string ip)
		{
			ip = ip?.Replace(",", ".");
			return !string.IsNullOrEmpty(ip) && IPAddress.TryParse(ip, out _);
		}
	}
}
