/*
 * Moves a car along a BezierCurve using an iTween value that runs from 0 to 1, and turns the car
 * to follow the slope of each step. When the tween ends, it raises OnCarMoveComplete and destroys
 * itself.
 */
using UnityEngine;

public class Memory_Car : MonoBehaviour
{
	public delegate void actionOnCarMoveComplete(Memory_Car self);

	public actionOnCarMoveComplete OnCarMoveComplete;

	BezierCurve traectory;
	Vector2 prevPos;

	public BezierCurve Traectory
	{
		get
		{
			return traectory;
		}
	}

	void OnMoveUpdate(float val)
	{
		if (val < 0)
		{
			val = 0;
		}

		if (val > 1)
		{
			val = 1;
		}

		transform.position = traectory.GetPointAt(val);

		// Rotate car
		float angle = 0;
		if (transform.position.x != prevPos.x)
		{
			if (transform.position.y != prevPos.y)
			{
				// Atan gives radians between -π/2 and π/2, converted to degrees below. A step with
				// no x change or no y change leaves the angle at 0.
				angle = Mathf.Atan((transform.position.y - prevPos.y) / (transform.position.x - prevPos.x));
			}
		}

		transform.localEulerAngles = new Vector3(0f, 0f, angle * 180 / Mathf.PI);

		prevPos = transform.position;
	}

	void OnMoveComplete()
	{
		if (OnCarMoveComplete != null)
		{
			OnCarMoveComplete(this);
		}

		Destroy(gameObject);
	}

	public void Move(BezierCurve _traectory, float _speed, float delay)
	{
		traectory = _traectory;
		// Seeded with the curve's start point, so the first update measures the slope against it.
		prevPos = traectory.GetPointAt(0);

		iTween.ValueTo(gameObject, iTween.Hash("delay", delay, "speed", _speed, "from", 0.0f, "to", 1.0f, "easetype", iTween.EaseType.linear, "onupdate", "OnMoveUpdate", "oncomplete", "OnMoveComplete"));
	}

	void Start()
	{
		SpriteTexturesController.ChangeMaterials(gameObject);
	}
}
