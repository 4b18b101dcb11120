/*
 * Draggable item showing one removable part of the tooth, drawn as an outline sprite with a
 * slightly smaller inner sprite. SetItemPart must run before the help methods, because it stores
 * the Teeth_Skin whose bone StartHelp tints. It also sets the part data Beach_General uses to find
 * the drop place.
 */
using UnityEngine;

public class Beach_Parts : Games_GeneralItem 
{
	public SmoothMoves.Sprite spriteInner;
	public Color outlineColor;

	Teeth_Skin_BeachSkin.PART_TYPE partType;
	public Teeth_Skin_BeachSkin.PART_TYPE PartType{get{return partType;}}

	int partId;
	public int PartId{get{return partId;}}

	Teeth_Skin_Teeth.TEETH_TYPE teethType;
	public Teeth_Skin_Teeth.TEETH_TYPE TeethType{get{return teethType;}}

	Teeth_Skin scriptTeeth;

	SmoothMoves.AnimationBone boneOnAnimation;

	bool isHelpStart;

	public void SetItemPart(Teeth_Skin _scriptTeeth, Teeth_Skin_BeachSkin.PART_TYPE _partType, int _partId)
	{
		scriptTeeth = _scriptTeeth;
		teethType = scriptTeeth.CurrentTeeth;
		partType = _partType;
		partId = _partId;

		// The texture name is the tooth body string, the part type string and the part number,
		// joined by underscores.
		string partName = Teeth_Skin_Teeth.GetTeethBodyStr(teethType) + "_" + 
			Teeth_Skin_BeachSkin.GetPartTypeStr(partType) + "_" + partId;

		selfSprite.SetTextureName(partName);
		spriteInner.SetTextureName(partName);
	}

	public void SetScale(Vector2 scale)
	{
		selfSprite.SetColor(outlineColor);
		selfSprite.SetScale(scale);
		// The inner sprite is 95% of the outline's scale, so the tinted outline shows as a border
		// around it.
		spriteInner.SetScale(scale*0.95f);
	}

	void OnPartHelpUpdate(float val)
	{
		scriptTeeth.selfAnim.SetBoneColor(boneOnAnimation.boneName,new Color(1,0,0,val),1);
	}

	public void StartHelp()
	{
		isHelpStart = true;
		boneOnAnimation = Teeth_Skin_BeachSkin.GetBonePart(scriptTeeth.selfAnim,PartId);
		// Pulses the bone's red tint alpha between 0 and 0.5, every 0.5 s each way, until
		// StopHelp.
		iTween.ValueTo(gameObject,iTween.Hash("time",0.5f,
		                                      "from",0f,
		                                      "to",0.5f,
			                                  "easetype",iTween.EaseType.linear,
			                                  "looptype",iTween.LoopType.pingPong,
			                                  "onupdate","OnPartHelpUpdate"));
	}

	public void StopHelp()
	{
		// This guard makes StopHelp do nothing when no help is running, as on drops made before
		// the wrong-answer limit.
		if(isHelpStart == false)
		{
			return;
		}

		isHelpStart = false;
		iTween.Stop(gameObject);
		scriptTeeth.selfAnim.SetBoneColor(boneOnAnimation.boneName,new Color(1,0,0,0),1);
	}

	void Start()
	{
		SpriteTexturesController.ChangeTexturesAllChild(gameObject);
	}
}
