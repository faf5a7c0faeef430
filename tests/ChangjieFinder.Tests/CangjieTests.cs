/*
 * Checks the Cangjie conversions against the full table from CangjieData. Search and practice
 * results are compared with a regular expression count over every code in the table, which proves
 * that nothing is missed and nothing extra is returned.
 */
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ChangjieFinder.Tests
{
    public class CangjieTests
    {
        private static readonly Hashtable table = new CangjieData().getHash();
        private readonly Cangjie cangjie = new Cangjie(table);

        [Fact]
        public void CodesOfTypedText()
        {
            string[,] codes = cangjie.convertToCangjieCode("日月倉a");
            // The two-dimensional result reads row by row as character and code pairs. A character
            // with no code, like "a", gets null.
            Assert.Equal(new[] { "日", "A", "月", "B", "倉", "OIAR", "a", null }, codes.Cast<string>());
        }

        [Fact]
        public void OneCharacterByCodePoint()
        {
            Assert.Equal("人戈日口", cangjie.getCangjieCharSequence("5009"));
            // An unknown code point gives an empty string, not null.
            Assert.Equal("", cangjie.getCangjieCharSequence("XYZ"));
        }

        [Fact]
        public void LettersAndRadicalsBothWays()
        {
            // Letters map to radicals in either case, so "X" gives 難. The wildcards ? and * pass
            // through unchanged both ways.
            Assert.Equal("日月金?*難", cangjie.convertEngCharToCangjieChar("abc?*X"));
            Assert.Equal("ABC?*Z", cangjie.convertCangjieCharToEngChar("日月金?*z"));
        }

        [Fact]
        public void PracticeGivesCodesMadeOfTheKeysOnly()
        {
            Hashtable found = cangjie.practice("AB");
            Assert.Equal("A", found["65E5"]);
            Assert.Equal("B", found["6708"]);
            Assert.Equal("AB", found["660E"]);
            // The table count proves that practice returns exactly the codes spelled only with the
            // given keys.
            Assert.Equal(table.Values.Cast<string>().Count(code => Regex.IsMatch(code, "^[AB]+$")), found.Count);
            Assert.All(found.Values.Cast<string>(), code => Assert.Matches("^[AB]+$", code));
        }

        /// <summary>
        /// Each pattern is paired with its regex: ? is one key and * is any run, including none, so
        /// "*?" together needs at least one key.
        /// </summary>
        [Theory]
        [InlineData("O?AR", "^O.AR$", "5009")]
        [InlineData("A?C*", "^A.C.*$", "6617")]
        [InlineData("*A*B", "^.*A.*B$", "660E")]
        [InlineData("A*?B", "^A.+B$", "6661")]
        [InlineData("*A?", "^.*A.$", "5009")]
        public void SearchGivesEveryCodeThatFitsThePattern(string pattern, string fits, string known)
        {
            Hashtable found = cangjie.searchCode(pattern);
            Assert.Contains(known, found.Keys.Cast<string>());
            Assert.Equal(table.Values.Cast<string>().Count(code => Regex.IsMatch(code, fits)), found.Count);
            Assert.All(found.Values.Cast<string>(), code => Assert.Matches(fits, code));
        }

        [Fact]
        public void DictionaryHoldsEveryUnihanCode()
        {
            // The count pins the table size. The code-point key "20021" lies above FFFF, and every
            // code uses only the letters A to Y.
            Assert.Equal(29189, table.Count);
            Assert.Equal("MHGU", new CangjieData().getValue("20021"));
            Assert.All(table.Values.Cast<string>(), code => Assert.Matches("^[A-Y]+$", code));
        }
    }
}
