/*
 * Runs the gym scene around one tooth. The tooth slides in, then the hammer, bottle and leaf are
 * shown in turn. Each step starts when the item controller reports the previous item hidden, and
 * GameComplete runs 1 s after the leaf hides. Touches are passed to the item being handled.
 */
using UnityEngine;

public class Gym_General : Games_General
{
	public Teeth_General script_Teeth_General = null;
	public Gym_TeethStoneController script_TeethStoneController = null;
	public Gym_ItemController script_ItemController = null;
	public Gym_GymController script_GymController = null;
	public Gym_MicrobeController script_MicrobeController = null;
	public Gym_LeafController script_LeafController = null;

	void OnItemControllerLeafHide()
	{
		Invoke("GameComplete", 1);
	}

	void OnItemControllerBottleHide()
	{
		script_GymController.Scenario2();
		script_ItemController.ShowItem(Gym_Item.ITEMS_TYPE.leaf);
	}

	void OnItemControllerHammerHide()
	{
		script_GymController.Scenario1();
		script_MicrobeController.Init();
		script_ItemController.ShowItem(Gym_Item.ITEMS_TYPE.bottle);
	}

	void OnStartLevel()
	{
		script_ItemController.ShowItem(Gym_Item.ITEMS_TYPE.hammer);
	}

	protected override void OnTouchDown()
	{
		base.OnTouchDown();
		
		if(script_TouchableObjectController.List_moving_objects.Count == 0)
			return;
		
		((Gym_Item)script_TouchableObjectController.List_moving_objects[0].SelfComponent).OnTouchDown();
	}
	
	protected override void OnTouchUp()
	{
		((Gym_Item)script_TouchableObjectController.List_untouched_objects[0].SelfComponent).OnTouchUp();
	}
	
	protected override Vector3 OnMoveObjectToPosition(Vector3 pos)
	{
		if(script_TouchableObjectController.List_moving_objects.Count == 0)
			return pos;
		
		((Gym_Item)script_TouchableObjectController.List_moving_objects[0].SelfComponent).OnTouchMove(pos);
		
		return pos;
	}

	protected override void OnInit()
	{
		script_Teeth_General.script_Teeth_Skin.SetRndSex();
		script_Teeth_General.script_Teeth_Skin.SetRndTeeth();
		
		// These are wired before the first item is shown, since each hide step calls into them.
		script_ItemController.OnItemControllerHammerHide = OnItemControllerHammerHide;
		script_ItemController.OnItemControllerBottleHide = OnItemControllerBottleHide;
		script_ItemController.OnItemControllerLeafHide = OnItemControllerLeafHide;
		

		script_Teeth_General.ShowPos = script_Teeth_General.transform.position;
		// The scene position becomes ShowPos and the tooth starts 150 units above the top edge.
		// The hammer appears after the delay that Show returns.
		script_Teeth_General.transform.position = new Vector3(script_Teeth_General.transform.position.x, UsefulFeatures.CameraSize.y / 2 + 150, script_Teeth_General.transform.position.z);
		
		float delay = script_Teeth_General.Show();
		Invoke("OnStartLevel", delay);
	}

	/// <summary>
	/// Does not call the base, so no teeth are generated; the scene uses only script_Teeth_General.
	/// </summary>
	protected override void GenerateTeeth(int count)
	{
	}
}
