/*
 * Pairs a scroll name with a saved Vector3 position; the constructor sets both, and the properties
 * can replace either.
 */
using UnityEngine;

public class UIScrollControllerSavePosition
{
	private string scrollName;

	private Vector3 scrollPosition;

	public string ScrollName
	{
		get
		{
			return this.scrollName;
		}
		set
		{
			this.scrollName = value;
		}
	}

	public Vector3 ScrollPosition
	{
		get
		{
			return this.scrollPosition;
		}
		set
		{
			this.scrollPosition = value;
		}
	}

	public UIScrollControllerSavePosition(string _name, Vector3 pos)
	{
		this.scrollName = _name;
		this.scrollPosition = pos;
	}
}
