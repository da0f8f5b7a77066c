// Stand-in for the SmartLocalization language manager, written from what src/ calls. Not the
// add-on; see README.md.
using System.Collections.Generic;
using System.Globalization;

namespace SmartLocalization
{
    public class LanguageManager
    {
        internal static LanguageManager instance;
        readonly List<string> supported = new List<string> { "en" };

        public string defaultLanguage = "en";

        /// <summary>The code of the language loaded last.</summary>
        public string LoadedLanguage { get; private set; }

        public static LanguageManager Instance
        {
            get { return instance ?? (instance = new LanguageManager()); }
        }

        /// <summary>Set by the host: the languages the game ships.</summary>
        public void SetSupportedLanguages(params string[] codes)
        {
            supported.Clear();
            supported.AddRange(codes);
        }

        public bool IsLanguageSupported(string languageCode) { return supported.Contains(languageCode); }

        public void ChangeLanguage(string languageCode)
        {
            if (IsLanguageSupported(languageCode)) LoadedLanguage = languageCode;
        }

        /// <summary>The machine's language when it is supported, else the default.</summary>
        public string GetSupportedSystemLanguageCode()
        {
            string system = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return IsLanguageSupported(system) ? system : defaultLanguage;
        }
    }
}
