/*
 * Tests the minute-bound access password checked by ValidateAccess and the Cripto encrypt/decrypt
 * pair. PasswordAt rebuilds the expected password from a clock value, and the access test repeats
 * its checks until they all fall within one minute. The Cripto tests cover round trips, cipher
 * text that decodes to whole 8-byte blocks, and empty input.
 */
using System;
using System.Linq;
using FenteDex.Framework.Infra.Security;
using Xunit;

// Mono can crash when test classes load assemblies at the same time; run them one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenteDex.Framework.Infra.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// The access password of this minute: HH, the two-digit sum of the digits of ddMMyy,
        /// ddMMyy and mm.
        /// </summary>
        private static string PasswordAt(DateTime t)
        {
            var date = t.ToString("ddMMyy");
            var sum = date.Sum(c => c - '0');
            // Example: at 14:05 on 31/12/24, date is "311224" and its digits add up to 3+1+1+2+2+4
            // = 13. The password is "14" + "13" + "311224" + "05", which gives "141331122405".
            return t.ToString("HH") + sum.ToString("00") + date + t.ToString("mm");
        }

        [Fact]
        public void AccessPassword_IsAcceptedOnlyForTheCurrentMinute()
        {
            DateTime now;
            bool current, previous, next, empty;
            // If the minute changed while the four checks ran, the loop repeats, so current and
            // previous are always judged against the same minute as now.
            do
            {
                now = DateTime.Now;
                current = ValidateAccess.ValidateAccessPass(PasswordAt(now));
                previous = ValidateAccess.ValidateAccessPass(PasswordAt(now.AddMinutes(-1)));
                // An hour ahead has the same mm digits but a different HH, so this check proves
                // the hour is compared as well.
                next = ValidateAccess.ValidateAccessPass(PasswordAt(now.AddHours(1)));
                empty = ValidateAccess.ValidateAccessPass(string.Empty);
            } while (now.Minute != DateTime.Now.Minute);

            Assert.True(current);
            Assert.False(previous);
            Assert.False(next);
            Assert.False(empty);
        }

        [Theory]
        [InlineData("sa")]
        [InlineData("S3nh@ção 123!")]
        [InlineData("a password longer than one cipher block, to cover several blocks of DES")]
        public void SettingsPassword_RoundTripsThroughCripto(string password)
        {
            var encrypted = Cripto.DoEncryption(password);

            Assert.NotEqual(password, encrypted);
            // DES works on 8-byte blocks, so even the short "sa" input decodes to a multiple of 8
            // bytes after padding.
            Assert.Equal(0, Convert.FromBase64String(encrypted).Length % 8);
            Assert.Equal(password, Cripto.DoDecryption(encrypted));
        }

        [Fact]
        public void EmptySettingsPassword_StaysEmpty()
        {
            Assert.Equal(string.Empty, Cripto.DoEncryption(null));
            Assert.Equal(string.Empty, Cripto.DoDecryption(string.Empty));
        }
    }
}
