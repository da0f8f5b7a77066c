/*
 * Action that, when run, asks the LanguageController found in the scene at Start to switch to
 * languageCode.
 */
using UnityEngine;

public class ActionChangeLanguage : IAction {

	public string languageCode = "en";
	
	protected LanguageController languageController;

	void Start () {
		languageController = FindObjectOfType<LanguageController>();
	}


	public override void Do () {
		
		// If Start found no controller, the action only logs and returns.
		if(languageController == null){
			Debug.Log("ActionChangeLanguage need an instance of LanguageController in the scene to work", gameObject);
			return;
		}
		
		languageController.ChangeLanguage(languageCode);
	}

}
