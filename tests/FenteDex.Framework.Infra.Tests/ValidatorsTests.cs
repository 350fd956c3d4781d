using FenteDex.Framework.Infra.Extensions;
using Xunit;

namespace FenteDex.Framework.Infra.Tests
{
    public class ValidatorsTests
    {
        /// <summary>
        /// An RO registration has 14 digits: 13 weighed 6..2 then 9..2, and a check digit.
        /// </summary>
        [Theory]
        [InlineData("00000000625213", true)]
        [InlineData("00000000625214", false)]
        public void RoRegistration_IsCheckedOnAllFourteenDigits(string value, bool valid)
        {
            Assert.Equal(valid, Bool.IsIE(value, "RO"));
        }
    }
}
