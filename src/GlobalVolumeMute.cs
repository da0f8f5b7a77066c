using UnityEngine;

/// <summary>
/// Mute is stored as 1 and unmuted as 0. Unmuting always sets volume to 1, not to any earlier
/// level.
/// </summary>
public class GlobalVolumeMute : MonoBehaviour {

	
	private UIToggle uiToggle;
	
	protected float originalVolume;
	
	string playerPrefsString = "Mute";
	
	
	void Awake () {
		if(uiToggle == null){
			uiToggle = GetComponent<UIToggle>();
		}
		
		UpdateToggleFromPlayerPrefs();
	}

	// retrieves the mute state from playerPrefs, takes care of changing toggle state and volume to 0(true) or 1(false)
	public void UpdateToggleFromPlayerPrefs(){
		
		// A missing key reads as 0, so a fresh install starts unmuted at full volume.
		if(PlayerPrefs.GetInt(playerPrefsString,0) == 1){
			uiToggle.value = true;
			AudioListener.volume = 0f;			
		}else{
			uiToggle.value = false;
			AudioListener.volume = 1f;
		}
		
	}
	
	// Passes the new mute val into playerPrefs and updates AudioListener.volume 
	public void UpdatePlayerPrefsFromToggle(bool newValue){
		
		if(newValue == true){	// Note that bool is passed into this from OnValueChange() in inspector
			PlayerPrefs.SetInt(playerPrefsString,1);
			AudioListener.volume = 0f;
		}else{
			PlayerPrefs.SetInt(playerPrefsString,0);
			AudioListener.volume = 1f;
		}
	}
}
