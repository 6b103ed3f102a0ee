/*
 * Checks LanguageID with xUnit: names, LCID and full ID for a known code, en-US fallback for
 * unknown or empty codes, the system ID's form, equality by full ID, and repeated disposal.
 */
using LangID2.Interop;
using Xunit;

namespace LangID2.Interop.Tests
{
	public class LanguageIDTests
	{
		[Fact]
		public void KnownCodeGivesItsNamesLCIDAndFullID()
		{
			using (var id = new LanguageID("de-DE"))
			{
				Assert.True(id.IsOk);
				Assert.Equal("German", id.EnglishLanguageName);
				Assert.Equal("Germany", id.EnglishCountryName);
				Assert.Equal(1031, id.LCID);
				Assert.Equal("de-DE", id.FullID);
			}
		}

		[Theory]
		[InlineData("xx-YY")]
		[InlineData("")]
		public void UnknownOrEmptyCodeFallsBackToEnglishUS(string code)
		{
			using (var id = new LanguageID(code))
			{
				Assert.True(id.IsOk);
				Assert.Equal("en-US", id.FullID);
			}
		}

		[Fact]
		public void SystemLanguageIDIsUsable()
		{
			using (var id = LanguageID.SystemLanguageID)
			{
				Assert.True(id.IsOk);
				// Accepts a two- or three-letter lowercase language part and a two-letter
				// uppercase country part, so any system locale of that shape passes.
				Assert.Matches("^[a-z]{2,3}-[A-Z]{2}$", id.FullID);
			}
		}

		[Fact]
		public void EqualityAndHashGoByFullID()
		{
			using (var a = new LanguageID("fr-CA"))
			using (var b = new LanguageID("fr-CA"))
			using (var c = new LanguageID("fr-FR"))
			{
				Assert.True(a.Equals(b));
				Assert.Equal(a.GetHashCode(), b.GetHashCode());
				Assert.False(a.Equals(c));
				Assert.False(a.Equals(null));
				// A plain string holding the same ID text does not count as equal.
				Assert.False(a.Equals("fr-CA"));
			}
		}

		[Fact]
		public void DisposeTwiceLeavesNoHandle()
		{
			var id = new LanguageID("de-DE");
			id.Dispose();
			// The second Dispose must not throw, and IsOk must then read false.
			id.Dispose();
			Assert.False(id.IsOk);
		}
	}
}
