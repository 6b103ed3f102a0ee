/*
 * Wraps a language-ID handle from a native library in a disposable .NET object. The constructor
 * asks the library to build a handle from a language-country code, and each property passes that
 * handle to a native call. Strings come back as native wide-character pointers, which Utils copies
 * into managed strings and then frees through the same library. Dispose and the finalizer release
 * the handle, and equality, hashing and the flag-image lookup all use the full ID string read from
 * the library.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace LangID2.Interop
{
	// ##### class to encapsulate a language ID
	// ##################################################
	public class LanguageID : IDisposable
	{
		// #### import DLL functions
		// #################################################
		private const string DllName = "langid2.dll";

		[DllImport(DllName, ExactSpelling = true)]
		private static extern IntPtr LANGID2_createLanguageID([MarshalAs(UnmanagedType.LPWStr)] string sLanguageID, int nInputType);

		[DllImport(DllName, ExactSpelling = true)]
		private static extern void LANGID2_freeLanguageID(IntPtr instance);

		[DllImport(DllName, ExactSpelling = true)]
		private static extern IntPtr LANGID2_getLanguageName(IntPtr instance);

		[DllImport(DllName, ExactSpelling = true)]
		private static extern IntPtr LANGID2_getCountryName(IntPtr instance);

		[DllImport(DllName, ExactSpelling = true)]
		private static extern int LANGID2_getLCID(IntPtr instance);

		[DllImport(DllName, ExactSpelling = true)]
		private static extern IntPtr LANGID2_getFullID(IntPtr instance);

		[DllImport(DllName, ExactSpelling = true)]
		private static extern IntPtr LANGID2_getSystemLanguageID();

		// #### variable members
		// #################################################
		private IntPtr instance = IntPtr.Zero;

		// #### constructor
		public LanguageID(string sLanguageID)
		{
			// A zero handle means the library rejected the code, so the object falls back to
			// "en-US"; IsOk is then false only if that also fails, or after Dispose.
			instance = LANGID2_createLanguageID(sLanguageID, Types.INPUT_TYPE_ISO_639_ISO_3166);
			if (instance == IntPtr.Zero)
			{
				instance = LANGID2_createLanguageID("en-US", Types.INPUT_TYPE_ISO_639_ISO_3166);
			}
		}

		// #### destructor
		~LanguageID()
		{
			Dispose();
		}

		// #### public properties
		// ##############################################
		public bool IsOk
		{ get { return instance != IntPtr.Zero; } }

		public Uri FlagResourceURI
		{
			get {
				// Flag images are embedded WPF resources named by the full ID, so "de-DE" first
				// maps to ".../flags/de-DE.png".
				string sBaseResource = @"pack://application:,,,/LangID2.Interop;component/Resources/flags/";
				Uri flagResourceURI = new Uri(sBaseResource + this.FullID + ".png");
				try {
					// The stream is only opened to see whether the image for the full code exists;
					// it is closed at once.
					System.Windows.Application.GetResourceStream(flagResourceURI)?.Stream.Dispose();
				} catch (System.IO.IOException) {
					// The check keeps Substring in range. The country follows the '-': for example,
					// "de-DE" and "fil-PH" give "DE" and "PH", and the lookup falls back to "de.png"
					// and "ph.png".
					if (this.FullID.Length >= 5) {
						flagResourceURI = new Uri (sBaseResource + this.FullID.Substring(this.FullID.IndexOf('-') + 1, 2).ToLower() + ".png");
					}
				}
				// The fallback URI gets no existence check of its own, and when the full ID is
				// shorter than five characters the missing full-ID URI is returned unchanged.
				return flagResourceURI;
			}
		}

		public string EnglishLanguageName
		{
			get { return Utils.getStringFromIntPtr(LANGID2_getLanguageName(instance)); }
		}

		public string EnglishCountryName
		{
			get { return Utils.getStringFromIntPtr(LANGID2_getCountryName(instance)); }
		}

		public int LCID
		{
			get { return LANGID2_getLCID(instance); }
		}

		public string FullID
		{
			get { return Utils.getStringFromIntPtr(LANGID2_getFullID(instance)); }
		}

		public static LanguageID SystemLanguageID
		{
			get {
				// The system ID string is copied and freed before the constructor runs, so an
				// unrecognized system code also ends up as "en-US".
				return new LanguageID(Utils.getStringFromIntPtr(LANGID2_getSystemLanguageID()));
			}
		}

		// #### public methods
		// ##############################################
		public void Dispose()
		{
			if (instance != IntPtr.Zero)
			{
				LANGID2_freeLanguageID(instance);
				// Zeroing the handle makes later Dispose calls, including the finalizer's, do
				// nothing.
				instance = IntPtr.Zero;
			}
		}

		#region object overrides
		public override bool Equals(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
				return false;
			// Two objects are equal when the library reports the same full ID string, compared
			// ordinally; GetHashCode hashes that same string, so the two stay consistent.
			return FullID.Equals(((LanguageID)obj).FullID);
		}

		public override int GetHashCode()
		{
			return FullID.GetHashCode();
		}
		#endregion
	}

    // ##### static utility class
	// #############################################
	internal static class Utils
	{
		// #### import DLL functions
		// #################################################
		private const string DllName = "langid2.dll";

		[DllImport(DllName, ExactSpelling = true)]
		private static extern void LANGID2_freeWideString(IntPtr pString);

		// #### internal methods
		// ##############################################
		internal static string getStringFromIntPtr(IntPtr p)
		{
			// The UTF-16 text is copied up to its null terminator before the pointer goes back to
			// the library to be freed, so no caller may use the pointer after this method returns.
			var str = Marshal.PtrToStringUni(p);
			LANGID2_freeWideString(p);
			return str;
		}
	}

    // ##### static types class
	// #############################################
	internal static class Types
	{
		/// <summary>
		/// These codes tell the library how to read the string passed at creation; this class only
		/// uses the language-country form.
		/// </summary>
		public const int INPUT_TYPE_LANGUAGE_NAME = 0;
		public const int INPUT_TYPE_ISO_639_1 = 1;
		public const int INPUT_TYPE_ISO_639_2 = 2;
		public const int INPUT_TYPE_COUNTRY_NAME = 3;
		public const int INPUT_TYPE_ISO_3166_ALPHA_2 = 4;
		public const int INPUT_TYPE_ISO_639_ISO_3166 = 5;	/// e.g. de-DE
		public const int INPUT_TYPE_LCID = 6;
		public const int INPUT_TYPE_LCID_PRI_KEY_SEC_KEY = 7;
	}
}
