/*
 * Sets up the game: it spawns and dresses the teeth, drops them into place and attaches two hands.
 * After the fall the hands draw guns and the teeth become touchable. Touching a microbe fires the
 * hand on its side. When the microbe controller reports completion, both hands put their guns
 * back.
 */
using UnityEngine;
using System.Collections.Generic;

public class HillsKing_General : Games_General
{
	[HideInInspector]
	public Teeth_General script_Teeth_General;
	public HillsKing_MicrobeController script_HillsKing_MicrobeController;
	
	public HillsKing_Hands prefab_Hands;

	private List<HillsKing_Hands> list_Hands = new List<HillsKing_Hands>();

	private void GenerateHands()
	{
		// The hands are parented to the Body bone's sprite, so they follow the body animation.
		HillsKing_Hands leftHand = (HillsKing_Hands)Instantiate(prefab_Hands);
		HillsKing_Hands rightHand = (HillsKing_Hands)Instantiate(prefab_Hands);

        SmoothMoves.AnimationBone bodyBone = SmoothMoviesController.GetBone(script_Teeth_General.script_Teeth_Skin.selfAnim, "Body");
		leftHand.transform.parent = bodyBone.spriteTransform;
		rightHand.transform.parent = bodyBone.spriteTransform;
		
		leftHand.SetHand(HillsKing_Hands.HAND_TYPE.left, this);
		// Only the left hand gets this reference, so only the left hand hides or shows the
		// accessory, starts the microbe timer and ends the game. Each of those happens once rather
		// than twice.
		rightHand.SetHand(HillsKing_Hands.HAND_TYPE.right, null);
		
		list_Hands.Add(leftHand);
		list_Hands.Add(rightHand);
	}
	
	private void OnMicrobeControllerComplete()
	{
		foreach(HillsKing_Hands hand in list_Hands)
			hand.GetGunBack();
	}
	
	private void OnTeethStartPosComplete()
	{
		// Index 0 is the left hand and index 1 the right, by the order GenerateHands adds them.
		list_Hands[0].GetGun();
		list_Hands[1].GetGun();
		
		script_TouchableObjectController.AddWatchObject(script_Teeth_General.gameObject, script_Teeth_General, touchType.touchTestBy_skinnedmesh, false);
	}

	protected override void OnInit() 
	{
		script_Teeth_General = (Teeth_General)Instantiate(prefab_Teeth);
		script_Teeth_General.transform.position = new Vector3(-7,393 , -8);
		script_Teeth_General.script_Teeth_Skin.SetRndSex();
		script_Teeth_General.script_Teeth_Skin.SetRndTeeth();
        script_Teeth_General.script_Teeth_Skin.CurrentSuit = Teeth_Skin_Suits.SUITS_TYPE.cowboy;
		script_Teeth_General.script_Teeth_Skin.transform.localScale = Vector3.one * 0.22f;
		script_Teeth_General.script_Teeth_Action.IsCanJump = false;
		
		script_HillsKing_MicrobeController.OnMicrobeControllerComplete = OnMicrobeControllerComplete;
		
		GenerateHands();
		
		// FallAction returns the fall's duration, which times the hands drawing their guns.
		float time = script_Teeth_General.script_Teeth_Action.FallAction(new Vector2(script_Teeth_General.transform.position.x,27),400,0.5f);
		    
		Invoke("OnTeethStartPosComplete", time);
	}
	
	protected override int GetTeethCount()
    { 
        return 0;
    }
	
    protected override void OnTouchDown()
    {
		CheckTeathTouchDown();
		// Nothing was touched, so there is nothing to shoot.
		if(script_TouchableObjectController.List_touched_objects.Count==0)
			return;

        // Only a microbe as the first touched object triggers a shot.
        if (!UsefulFeatures.IsObjectHasType(script_TouchableObjectController.List_touched_objects[0].SelfComponent.GetType(), typeof(HillsKing_Microbe)))
            return;

        HillsKing_Microbe microbe = (HillsKing_Microbe)script_TouchableObjectController.List_touched_objects[0].SelfComponent;
        
		foreach(HillsKing_Hands hand in list_Hands)
		{
			
			// A microbe left of the teeth' x is shot by the left hand. One at the same x or to the
			// right is shot by the right hand.
			if(microbe.transform.position.x < script_Teeth_General.transform.position.x && hand.HandType==HillsKing_Hands.HAND_TYPE.left)
			{
				hand.Shot(microbe.transform.position);
				break;
			}
			else if(microbe.transform.position.x >= script_Teeth_General.transform.position.x && hand.HandType==HillsKing_Hands.HAND_TYPE.right)
			{
				hand.Shot(microbe.transform.position);
				break;
			}		
		}
		
		// Called after the shot, so the microbe is stopped and pooled.
		microbe.OnMicrobeTouch();
		
	}
}
