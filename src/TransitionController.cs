/*
 * Marker component with no logic; SceneManager finds it to get the transition Animator.
 */
using UnityEngine;

public class TransitionController : MonoBehaviour {


}
