/*
 * Drives the toothpaste tube. It swings while held and can drop its additional sprite once, after
 * which the tube is destroyed. Given a paste sprite and a curve, it first glides until its pointGO
 * child sits on the curve start. Then it travels the curve while the paste fades in. IsSetPaste is
 * true only from SetPaste until that run ends, and the two delegates report the run's end and the
 * fall.
 */
using UnityEngine;

public class Clean_ToothPaste : Clean_Tools
{
	public delegate void actionOnClean_ToothPastePaste();

	public GameObject pointGO = null;
	
	public actionOnClean_ToothPastePaste OnToothPastePasteShowComplete;
	public actionOnClean_ToothPastePaste OnToothPastePastFallComplete;

	bool isOpen = false;
	bool isSetPaste = false;
	bool isPasteShow = false;
	
	SmoothMoves.Sprite spritePaste;
	BezierCurve pastaTraectory;

	public bool IsPasteShow
	{
		get{return isPasteShow;}
	}
	public bool IsSetPaste
	{
		get{return isSetPaste;}
	}
	
	public override void Show()
	{
		Show(SHOW_SIDE.right, 50);
	}
	
	/// <summary>
	/// Runs at most once, and only while the tool is shown. The additional sprite is unparented
	/// before it falls, so it stops following the tube.
	/// </summary>
	public void OpenPaste()
	{
		if (isShow == false)
			return;
		
		if(isOpen == true)
			return;
		
		isOpen = true;
		FallDownObject fallDownObject = spriteAditional.gameObject.GetComponent<FallDownObject>();
		fallDownObject.transform.parent = null;
		fallDownObject.MoveEaseType = iTween.EaseType.easeInBack;
		fallDownObject.FallDown(spriteAditional.size);
		
		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BUCKET);
	}
	
	
	public override void OnTouchDown()
	{
		base.OnTouchDown();
		iTween.RotateTo(gameObject, iTween.Hash("speed", 400, "z", 135, "easetype", iTween.EaseType.linear));
	}
	public override void OnTouchUp()
	{
		base.OnTouchUp();
		iTween.RotateTo(gameObject, iTween.Hash("speed", 400, "z", 0, "easetype", iTween.EaseType.linear));
	}

	protected override void OnFallDownObjectComplete()
	{
		if(OnToothPastePastFallComplete != null)
			OnToothPastePastFallComplete();
		
		Destroy(gameObject);
	}

	void OnPastaShowUpdate(float val)
	{
		spritePaste.SetColor(new Color(1, 1, 1, val));
		
		Vector2 pos = GetPastaPosCompensation(val);
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
	}
	
	void OnPastaShowComplete()
	{
		if(OnToothPastePasteShowComplete != null)
			OnToothPastePasteShowComplete();
		
		isPasteShow = true;
		isSetPaste = false;
	}

	void OnSetPasteStartMove()
	{
		selfSprite.SetTextureName("toothpaste_1_2");
		// Run length scales with paste width at 300 units per second, so a 600-wide sprite takes 2
		// s.
		float time = spritePaste.size.x / 300;

		iTween.ValueTo(gameObject, iTween.Hash("time", time, "from", 0.0f, "to", 1.0f, "easetype", iTween.EaseType.linear, "onupdate", "OnPastaShowUpdate", "oncomplete", "OnPastaShowComplete"));

		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BELL);
	}

	/// <summary>
	/// Returns where the tube must stand so that pointGO lands on the curve at t. The scaled local
	/// offset becomes an angle; Vector2.Angle is unsigned, so y picks the sign. That offset,
	/// rotated by the tube's z rotation, is subtracted from the curve point. For example, with
	/// offset (0,-10), scale 1 and no rotation, the angle is -π and the result is the curve point
	/// plus (0,10).
	/// </summary>
	Vector2 GetPastaPosCompensation(float t)
	{
		float dist = Vector2.Distance(Vector2.zero, pointGO.transform.localPosition);
		float scaledDist;
		scaledDist = dist * transform.localScale.x;
		float sign = (0 < pointGO.transform.localPosition.y) ? -1 : 1;
		float totalAngle = Vector2.Angle(Vector2.right, pointGO.transform.localPosition) * sign + 90;
		float angle = -totalAngle / 180 * Mathf.PI;

		return new Vector2(pastaTraectory.GetPointAt(t).x - scaledDist * Mathf.Sin((-transform.eulerAngles.z) / 180 * Mathf.PI - angle),
		pastaTraectory.GetPointAt(t).y - scaledDist * Mathf.Cos((-transform.eulerAngles.z) / 180 * Mathf.PI - angle));
	}

	public void SetPaste(SmoothMoves.Sprite _spritePaste, BezierCurve _pastaTraectory)
	{
		spritePaste = _spritePaste;
		pastaTraectory = _pastaTraectory;
		isSetPaste = true;

		Vector2 pos = GetPastaPosCompensation(0);
		iTween.MoveTo(gameObject, iTween.Hash("speed", 400, "x", pos.x, "y", pos.y, "easetype", iTween.EaseType.linear, "oncomplete", "OnSetPasteStartMove"));
	}
}
