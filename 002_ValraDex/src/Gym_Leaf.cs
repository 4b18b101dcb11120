/*
 * Dragging the leaf feeds the leaf controller, and releasing flies it back to its show position.
 * Once growing is complete, a release also unwatches the leaf and it hides on arrival.
 */
using UnityEngine;

public class Gym_Leaf : Gym_Item
{
	private void OnMoveBackComplete()
	{
		if(((Gym_General)Games_General.instance).script_LeafController.IsGrowComplete)
			Hide();
	}
	
	public override void OnTouchDown()
	{
		
	}

	public override void OnTouchUp()
	{
		if(((Gym_General)Games_General.instance).script_LeafController.IsGrowComplete)
			Games_General.instance.script_TouchableObjectController.RemoveWatchObject(gameObject);
		
		iTween.MoveTo(gameObject, iTween.Hash("speed",800, "x",ShowPos.x, "y",ShowPos.y,"z",ShowPos.z, "easetype", iTween.EaseType.easeInOutSine,"oncomplete","OnMoveBackComplete"));
	}

	public override void OnTouchMove (Vector3 pos)
	{
		((Gym_General)Games_General.instance).script_LeafController.Check(this);	
	}
}
