/*
 * Chooses the app language at startup, from the code saved in PlayerPrefs or else from the system
 * language the SmartLocalization LanguageManager reports, and applies later changes through
 * ChangeLanguage.
 */
using UnityEngine;
using SmartLocalization;


public class LanguageController : MonoBehaviour {

	protected LanguageManager languageManager;

	public string playerPrefsString = "language";

	// Use this for initialization
	void Start () {
	
		languageManager = LanguageManager.Instance;

		// checks for language saved in playerPrefs
		if(PlayerPrefs.HasKey(playerPrefsString)){
			ChangeLanguage(PlayerPrefs.GetString(playerPrefsString));
		}else{
			ChangeLanguage(languageManager.GetSupportedSystemLanguageCode());
		}


	}


	public void ChangeLanguage(string languageCode = "en"){
		
		// Unsupported codes are ignored, so neither the saved preference nor the active language
		// changes.
		if(languageManager.IsLanguageSupported(languageCode)){
			
			PlayerPrefs.SetString(playerPrefsString, languageCode);
			
			languageManager.ChangeLanguage(languageCode);
			
			languageManager.defaultLanguage = languageCode;
			
		}
		
	}

}
