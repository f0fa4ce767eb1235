// Stand-in for the I2 Localization plug-in (I2.Loc): the language comes from LANGUAGE, and the game ships no
// translations, so a term is its own text.
using System;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		/// <summary>LANGUAGE, read when asked; "en" when unset.</summary>
		public static string CurrentLanguageCode
		{
			get { var code = Environment.GetEnvironmentVariable("LANGUAGE"); return string.IsNullOrEmpty(code) ? "en" : code; }
		}
	}

	public static class ScriptLocalization
	{
		public static string Get(string Term) { return Term; }
	}
}
