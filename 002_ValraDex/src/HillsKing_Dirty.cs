/*
 * Handles dirt thrown at the teeth. It picks one of four textures, flies to a target, then dirties
 * the skin, sets the emotion and releases smoke.
 */
using UnityEngine;
using SmoothMoves;

public class HillsKing_Dirty : MonoBehaviour
{
	public SmoothMoves.Sprite selfSprite;
	public GameObject smoke;
	
	void Start()
	{
		// The integer Random.Range excludes 5, so the name ends in 1 to 4.
		selfSprite.SetTextureName("dirty_" + Random.Range(1, 5));
	}
	
	private void OnThrowComplete()
	{
        // Detached so the smoke survives the Destroy below.
        smoke.transform.parent = null;
	    smoke.SetActive(true);
        ((HillsKing_General)Games_General.instance).script_Teeth_General.script_Teeth_Skin.DirtyIncrease(true);
        ((HillsKing_General)Games_General.instance).script_Teeth_General.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.agly;
		
		Destroy(gameObject);
	}
	
	public void Throw(Vector3 pos)
	{
		iTween.MoveTo(gameObject,iTween.Hash("delay",0.1f,"speed",1000,"x",pos.x,"y",pos.y,"z",pos.z,"easetype",iTween.EaseType.linear,"oncomplete","OnThrowComplete"));
	}
}
