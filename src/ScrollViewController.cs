/*
 * Scrolls the enclosing NGUI panel so a bookmark Transform comes into view, centring through
 * UICenterOnChild when one exists and otherwise springing a clipped panel.
 */
using UnityEngine;

public class ScrollViewController : MonoBehaviour {

	public UIScrollView scrollView;
	public float SpringSpeed = 6f;

	public void SetBookmark(Transform bookmark, Vector3 offset){
		UICenterOnChild centerOnChild = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);

		// When a UICenterOnChild exists but is disabled, nothing happens and the spring path is
		// not tried.
		if (centerOnChild != null){
			if (centerOnChild.enabled){
				centerOnChild.CenterOn(bookmark);
			}
		}else if (panel != null && panel.clipping != UIDrawCall.Clipping.None){
			UIScrollView scrollView = panel.GetComponent<UIScrollView>();

			// Negates the bookmark's panel-local position to get the panel target, then adds
			// offset.
			Vector3 vector = -panel.cachedTransform.InverseTransformPoint(bookmark.position);
					vector+= offset;
			// Axes the scroll view cannot move on keep the panel's current local position.
			if (!scrollView.canMoveHorizontally) vector.x = panel.cachedTransform.localPosition.x;
			if (!scrollView.canMoveVertically) vector.y = panel.cachedTransform.localPosition.y;

			SpringPanel.Begin(panel.cachedGameObject, vector, SpringSpeed);
		}
	}
}
