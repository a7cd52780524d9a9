/*
 * Uses xUnit theories to check how a Register formats as a text row and how an LEDDisplay filters
 * a value it is given.
 */
using RuckingenurPlayer;
using Xunit;

namespace RuckingenurTests
{
    public class RuleTests
    {
        /// <summary>
        /// Names pad to eight columns, but the nine-character name is kept whole, leaving no gap
        /// before 0x; the write-only row masks eight digits with eight dashes.
        /// </summary>
        [Theory]
        [InlineData(RegAccess.Full, "ADD0", "1F", "RW ADD0    0x1F")]
        [InlineData(RegAccess.Read, "STAT", "00000001", "R  STAT    0x00000001")]
        [InlineData(RegAccess.Write, "CTRL", "12345678", "W  CTRL    0x--------")]
        [InlineData(RegAccess.Full, "LONGNAME9", "AB", "RW LONGNAME90xAB")]
        public void RegisterRowsShowAccessPaddedNameAndValue(RegAccess access, string name, string value, string row)
        {
            Assert.Equal(row, new Register(access, name, value).ToString());
        }

        /// <summary>
        /// Z and lowercase z both become #, and empty or null values pad with # to two places.
        /// </summary>
        [Theory]
        [InlineData("", "##")]
        [InlineData(null, "##")]
        [InlineData("5", "5#")]
        [InlineData("Z5", "#5")]
        [InlineData("5z", "5#")]
        [InlineData("A0", "A0")]
        public void TheLedDisplayKeepsTwoShowableCharacters(string value, string shown)
        {
            RuckingenurPlayer.Widgets.LEDDisplay display = new RuckingenurPlayer.Widgets.LEDDisplay(new Level());
            display.PropValue = value;
            Assert.Equal(shown, display.PropValue);
        }
    }
}
