/*
 * A side panel that slides in from the left edge of the camera view and moves a scroll indicator
 * between two border markers. ShowPanel stores the width that GetInnerSize uses, so it must run
 * first.
 */
using UnityEngine;

public class Image_PanelSide : MonoBehaviour
{
	public SmoothMoves.Sprite spriteMiddleBorder;
	public SmoothMoves.Sprite spriteScrolling;
	public GameObject progressBorderTop;
	public GameObject progressBorderBottom;

	float wide;
	public float Wide
	{
		get
		{
			return wide;
		}
	}

	public Vector2 GetInnerSize()
	{
		return new Vector2(wide - (spriteMiddleBorder.size.x / 2.0f - progressBorderTop.transform.localPosition.x), UsefulFeatures.CameraSize.y);
	}

	public Vector2 GetSize()
	{
		return new Vector2(spriteMiddleBorder.size.x, UsefulFeatures.CameraSize.y);
	}

	/// <summary>
	/// val 0 puts the indicator's centre half its height below the top marker, and val 1 puts it
	/// half its height above the bottom marker. A val of 0.5 lands midway.
	/// </summary>
	public void SetScrollPos(float val)
	{
		float scrollHeight = spriteScrolling.size.y;

		float posTop = progressBorderTop.transform.position.y - scrollHeight / 2.0f;
		float posBottom = progressBorderBottom.transform.position.y + scrollHeight / 2.0f;

		spriteScrolling.transform.position = new Vector3(spriteScrolling.transform.position.x, posTop - (posTop - posBottom) * val, spriteScrolling.transform.position.z);
	}

	public void ShowPanel(float _wide)
	{
		wide = _wide;
		// The panel starts fully off-screen to the left, then tweens right by wide over one
		// second.
		transform.position = new Vector3(-UsefulFeatures.CameraSize.x / 2 - spriteMiddleBorder.size.x / 2, 0, transform.position.z);
		iTween.MoveBy(gameObject, iTween.Hash("time", 1.0f, "x", wide, "easetype", iTween.EaseType.easeOutSine));
	}

	void Start()
	{

	}

	void Update()
	{

	}
}
