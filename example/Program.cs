/*
 * Builds a LanguageID from each command-line argument and prints its full ID, English language and
 * country names and LCID, tab-separated, then does the same for the system language.
 */
using System;
using LangID2.Interop;

namespace Example
{
	// ##### prints each language ID given on the command line, then the system's
	// ##################################################
	internal static class Program
	{
		private static void Print(LanguageID id)
		{
			Console.WriteLine("{0}\t{1}\t{2}\t{3}", id.FullID, id.EnglishLanguageName, id.EnglishCountryName, id.LCID);
		}

		private static void Main(string[] args)
		{
			foreach (string sCode in args)
			{
				using (var id = new LanguageID(sCode))
				{
					Console.Write(sCode + " -> ");
					Print(id);
				}
			}
			// The system ID is disposed as soon as it has been printed.
			using (var id = LanguageID.SystemLanguageID)
			{
				Console.Write("system -> ");
				Print(id);
			}
		}
	}
}
