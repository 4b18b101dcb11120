/*
 * Fades a tooth's bone animation mesh from opaque to transparent over 1 s after a 2 s delay, then
 * destroys its GameObject.
 */
using UnityEngine;

public class FindExtra_TeethHide : MonoBehaviour
{
	SmoothMoves.BoneAnimation selfAnim;

	void OnTeethColorUpdate(float val)
	{
		selfAnim.SetMeshColor(new Color(1, 1, 1, val));
	}

	void OnTeethColorComplete()
	{
		Destroy(gameObject);
	}

	public void HideStart(SmoothMoves.BoneAnimation _selfAnim)
	{
		selfAnim = _selfAnim;
		iTween.ValueTo(gameObject, iTween.Hash("delay", 2, "time", 1, "from", 1.0f, "to", 0.0f, "easetype", iTween.EaseType.linear, "onupdate", "OnTeethColorUpdate", "oncomplete", "OnTeethColorComplete"));
	}
}
