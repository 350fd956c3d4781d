/*
 * Checks that RemoveCaracterCodigo strips dots, dashes, slashes and letters, leaving only digits,
 * or an empty string when none remain.
 */
using FenteDex.DatabaseConversion.Library;
using Xunit;

namespace FenteDex.DatabaseConversion.Library.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void RemoveCaracterCodigo_KeepsOnlyTheDigitsOfAProductCode()
        {
            Assert.Equal("123456", "12.345-6".RemoveCaracterCodigo());
            Assert.Equal("", "ABC-/".RemoveCaracterCodigo());
        }
    }
}
