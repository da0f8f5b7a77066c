/*
 * Loads scene through a TransitionManager if one exists, else asynchronously behind a loading
 * object, else directly. Awake resolves the negative codes, but -3 is read from the manager's
 * previousLevel in Do.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ActionLoadScene : IAction
{
	public int scene;
	public float loadingDelay = 0.5f;

	protected TransitionManager transitionManager;

	public GameObject loadingGameObject;
	public Slider loadingSlider;
	protected AsyncOperation asyncOperation;

	protected bool shouldUpdate;

	void Awake()
	{
		// Each code becomes a real index once; for example, -2 while level 3 is loaded becomes 4.
		if (scene == -1) // go to previous scene
		{
			scene = Application.loadedLevel - 1;
		}

		if (scene == -2) // go to next scene
		{
			scene = Application.loadedLevel + 1;
		}

		if (scene == -4) // reload current scene
		{
			scene = Application.loadedLevel;
		}

		// Codes below -4 log and disable this component; -3 passes through untouched.
		if (scene < -4) // wrong scene
		{
			Debug.Log("Wrong scene to load");
			enabled = false;
		}
	}

	public override void Do()
	{
		transitionManager = FindObjectOfType<TransitionManager>();

		if (transitionManager != null)
		{
			if (scene == -3) // go to the previous player scene
			{
				scene = transitionManager.previousLevel;
			}
			
			transitionManager.loadLevel(scene);
		}
		else if (loadingGameObject != null)
		{
			StartCoroutine(LoadLevelAsync());
		}
		else
		{
			Application.LoadLevel(scene);
		}
	}

	IEnumerator LoadLevelAsync ()
	{
		asyncOperation = Application.LoadLevelAsync(scene);
		// After the delay, the loading object appears and Update starts copying progress into the
		// slider.
		yield return new WaitForSeconds(loadingDelay);

		if (loadingGameObject != null)
		{
			loadingGameObject.SetActive(true);
		}
		shouldUpdate = true;

		yield return asyncOperation;
	}

	void Update ()
	{
		if (shouldUpdate == true && loadingSlider != null)
		{
			loadingSlider.value = asyncOperation.progress;
		}
	}
}
