using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the objects that answer touches by themselves (buttons, the ads banner, microbes). No
/// controller registers them, so each one watches the touches of every frame against its own
/// renderers and colliders. It runs in Update, so it also works while Time.timeScale is 0.
/// </summary>
public class touchableItem : MonoBehaviour
{
	/// <summary>
	/// Fingers whose press began on this object.
	/// </summary>
	private List<int> list_PressedFingers = new List<int>();

	protected virtual void touchDown()
	{
	}

	protected virtual void touchUp()
	{
	}

	protected virtual void touchDownOutside()
	{
	}

	protected virtual void touchUpOutside()
	{
	}

	/// <summary>
	/// The touch hits when its world point lies inside the bounds (x and y) of an active renderer
	/// or collider on this object or its children.
	/// </summary>
	protected bool IsTouched(Vector2 screenPoint)
	{
		Vector3 point = Camera.main.ScreenToWorldPoint(screenPoint);

		foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
		{
			if (renderer.enabled && TouchableObjectController.MeshContains(renderer.bounds, point))
				return true;
		}
		foreach (Collider collider in GetComponentsInChildren<Collider>())
		{
			if (collider.enabled && TouchableObjectController.MeshContains(collider.bounds, point))
				return true;
		}
		foreach (Collider2D collider in GetComponentsInChildren<Collider2D>())
		{
			if (collider.enabled && collider.OverlapPoint(point))
				return true;
		}
		return false;
	}

	private void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				if (IsTouched(touch.position))
				{
					list_PressedFingers.Add(touch.fingerId);
					touchDown();
				}
				else
					touchDownOutside();
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (!list_PressedFingers.Remove(touch.fingerId))
					continue;

				if (touch.phase == TouchPhase.Ended && IsTouched(touch.position))
					touchUp();
				else
					touchUpOutside();
			}
		}
	}
}
