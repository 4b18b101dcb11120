/*
 * Ties together a tooth's eyes, skin and action scripts and handles its entry and exit. Each tooth
 * keeps an on-screen ShowPos and an off-screen HidePos. GenerateHidePos places HidePos beyond the
 * camera edge on a side not blocked by other teeth. Show and Hide choose falling or jumping when
 * HidePos is higher, walking otherwise. Start adds "Teeth" to the texture list and applies the
 * materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class Teeth_General : MonoBehaviour {

	public Teeth_Eyes script_Teeth_Eyes;
	public Teeth_Skin script_Teeth_Skin;
	public Teeth_Action script_Teeth_Action;

	public List<string> list_LoadingTexture;

	private Vector3 scaleTeeth;
	public Vector3 ScaleTeeth
	{
		get
		{
			return scaleTeeth;
		}
		set
		{
			scaleTeeth = value;
		}
	}

	private Vector3 showPos;
	private Vector3 hidePos;
	public Vector3 HidePos
	{
		get
		{
			return hidePos;
		}

		set
		{
			hidePos = value;
		}
	}

	public Vector3 ShowPos
	{
		get
		{
			return showPos;
		}
		set{
			showPos = value;
		}
	}

	/// <summary>
	/// Picks an exit side not blocked by another tooth: a tooth on the same row blocks left or
	/// right, any other blocks up or down. A tooth blocked on all four sides, as in the middle of a
	/// 3x3 grid, comes from above.
	/// </summary>
	protected virtual Vector2 GetShowSide( List<Teeth_General> list_Teeths )
	{
		List<Vector2> sides = new List<Vector2>();
		sides.Add (new Vector2(-1, 0));
		sides.Add (new Vector2(1, 0));
		sides.Add (new Vector2(0, -1));
		sides.Add (new Vector2(0, 1));

		foreach( Teeth_General otherTeeth in list_Teeths )
		{
			if( otherTeeth == this )
				continue;

			// A tooth on another row blocks a vertical side even when it is diagonal, because only
			// y is compared.
			if( otherTeeth.ShowPos.y == ShowPos.y )
			{
				if( otherTeeth.ShowPos.x < ShowPos.x )
					sides.Remove( new Vector2(-1, 0) );
				else if( otherTeeth.ShowPos.x > ShowPos.x )
					sides.Remove( new Vector2(1, 0) );
			}
			else
			{
				if( otherTeeth.ShowPos.y < ShowPos.y )
					sides.Remove( new Vector2(0, -1) );
				else if( otherTeeth.ShowPos.y > ShowPos.y )
					sides.Remove( new Vector2(0, 1) );
			}
		}

		if( sides.Count == 0 )
			sides.Add (new Vector2(0, 1));

		return sides[Random.Range(0,sides.Count)];
	}

	/// <summary>
	/// Passing true also moves the tooth to HidePos at once.
	/// </summary>
	public void GenerateHidePos( List<Teeth_General> list_Teeths, bool isSetHidePos )
	{
		GenerateHidePos (list_Teeths);
		if (isSetHidePos)
			transform.position = HidePos;
	}

	/// <summary>
	/// A horizontal side puts x past the camera edge by one renderer width. Example: camera x 0,
	/// width 1024, renderer 200, side right gives 512 + 200 = 712. A vertical side puts y on the
	/// top edge, or one renderer height below the bottom edge.
	/// </summary>
	public void GenerateHidePos( List<Teeth_General> list_Teeths )
	{
		Vector2 side = GetShowSide( list_Teeths );

		HidePos = new Vector3 (side.x == 0 ? ShowPos.x : Camera.main.transform.position.x + UsefulFeatures.CameraSize.x / 2 * side.x + script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x * side.x, 
			                   side.x == 0 ? Camera.main.transform.position.y + UsefulFeatures.CameraSize.y / 2 * side.y - (side.y > 0 ? 0 : script_Teeth_Skin.selfAnim.mRenderer.bounds.size.y) : ShowPos.y, 
			                   ShowPos.z);
	}

	/// <summary>
	/// Returns 0 when the two positions match.
	/// </summary>
	public float Show()
	{
		if (ShowPos == HidePos)
			return 0;

		// Integer Random.Range gives speeds 390 to 409 for falling and 190 to 219 for walking. The
		// float range gives a start delay from 0 to 0.5 s.
		if (ShowPos.y < HidePos.y)
						return script_Teeth_Action.FallAction ((Vector2)ShowPos, Random.Range(390,410), Random.Range(0, 0.5f));
		else
						return script_Teeth_Action.MoveAction( (Vector2)ShowPos, Random.Range(190,220) );
	}

	public float Hide()
	{
		// Mirrors Show: a higher HidePos means a jump, otherwise a walk.
		if (ShowPos.y < HidePos.y)
						//Jump
						return script_Teeth_Action.JumpAction ((Vector2)HidePos, Random.Range(390,410), Random.Range(0, 0.5f));
		else
						return script_Teeth_Action.MoveAction ((Vector2)HidePos, Random.Range(190,220));
	}

	private void Start()
	{
		list_LoadingTexture.Add( "Teeth" );
		SpriteTexturesController.ChangeMaterials( gameObject, list_LoadingTexture );
	}
}
