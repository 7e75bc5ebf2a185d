/*
 * Localization types: a lookup from parameter name to value, auto-translation flags where All sets
 * every bit, and one request bundling term, source text, languages and results.
 */
using UnityEngine;

namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        string GetParameterValue ( string Param);
    }
	
    public enum TranslationFlag : byte
    {
        AutoTranslated_Normal = 1,
        AutoTranslated_Touch  = 2,
        AutoTranslated_All    = 0xFF
    }
	
    public struct TranslationRequest
    {
        public string   Term;
        public string   Text;
        public string   LanguageCode;
        public string[] TargetLanguagesCode;
        public string[] Results;
    }
}
