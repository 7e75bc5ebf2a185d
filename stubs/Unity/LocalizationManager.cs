// Stand-in of the localisation package's LocalizationManager: it reads the app's terms file (Terms.csv, shipped
// from src/I2/Loc beside the program: Key, then one column a language) and answers terms in the current
// language, which starts as the file's first language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static string[] languages;
		static Dictionary<string, string[]> terms;

		static void Load()
		{
			if (terms != null) return;
			var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Terms.csv"));
			languages = lines[0].Split(',').Skip(1).ToArray();
			terms = lines.Skip(1).Select(l => l.Split(',')).ToDictionary(p => p[0], p => p.Skip(1).ToArray());
			current = languages[0];
		}

		static string current;
		public static string CurrentLanguageCode
		{
			get { Load(); return current; }
			set { Load(); current = value; }
		}

		/// <summary>The term's text in the current language; null for an unknown term.</summary>
		public static string GetTermTranslation(string term)
		{
			Load();
			int column = Array.IndexOf(languages, current);
			return terms.TryGetValue(term, out var texts) && column >= 0 && column < texts.Length ? texts[column] : null;
		}
	}
}
