/*
 * Holds a single SceneManager in a static field and loads scenes by build index, either absolute
 * or relative to the current one. Any duplicate destroys itself in Awake. Before loading, it fires
 * a fade-out trigger on the Animator of the scene's TransitionController and waits loadSceneDelay
 * seconds; with no such animator it loads at once. The animator is looked up again after every
 * level load.
 */
using UnityEngine;
using System.Collections;

public class SceneManager : MonoBehaviour
{
    protected static SceneManager instance;

    protected Animator transitionAnimator;

    protected string transitionAnimatorStringIn = "FadeIn";
    protected string transitionAnimatorStringOut = "FadeOut";

    protected float loadSceneDelay = 0.5f;

    public static SceneManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
        transitionAnimator = GameObject.FindObjectOfType<TransitionController>().GetComponent<Animator>();
    }

    void OnLevelWasLoaded()
    {
        transitionAnimator = GameObject.FindObjectOfType<TransitionController>().GetComponent<Animator>();
    }

    public void LoadScene(int sceneId)
    {
        StartCoroutine(LoadSceneCoroutine(sceneId));
    }

    public void LoadSceneRelative(int sceneIdRelative)
    {
        StartCoroutine(LoadSceneCoroutine(ClampedScene(sceneIdRelative)));
    }

    public void LoadNextScene()
    {
        StartCoroutine(LoadSceneCoroutine(ClampedScene(1)));
    }

    public void LoadPreviousScene()
    {
        StartCoroutine(LoadSceneCoroutine(ClampedScene(-1)));
    }

    public int ClampedScene(int sceneIdRelative)
    {
        // The index wraps around the build's scene count. With 3 scenes and current index 0, -1
        // gives ((-1 % 3) + 3) % 3 = 2, and from 2, +1 gives 0. The second modulo keeps the result
        // non-negative, because C# % keeps the sign of the left operand.
        int finalId = ((Application.loadedLevel + sceneIdRelative) % Application.levelCount + Application.levelCount) % Application.levelCount;
        return finalId;
    }

    public void ReLoadScene()
    {
        StartCoroutine(LoadSceneCoroutine(Application.loadedLevel));
    }

    IEnumerator LoadSceneCoroutine(int sceneId)
    {
        if (transitionAnimator != null)
        {
            transitionAnimator.SetTrigger(transitionAnimatorStringOut);
            yield return new WaitForSeconds(loadSceneDelay);
            Application.LoadLevel(sceneId);
        }
        else
        {
            Application.LoadLevel(sceneId);
        }
    }
}
