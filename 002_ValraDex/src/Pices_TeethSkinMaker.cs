/*
 * Holds per-tooth state for the piece game. ChangeSkin picks hole id 1 to 4, swaps the tooth's
 * Body image for the holed version and places the matching piece. Pices_General sets IsPicesAdd
 * once a piece is put back.
 */
using System;
using UnityEngine;

public class Pices_TeethSkinMaker : MonoBehaviour
{
	public Pices_Part script_Pices_Part;
	private Teeth_General teethGeneral;

	private int picesId;
	private bool isPicesAdd;

	public bool IsPicesAdd {
		get {
			return isPicesAdd;
		}
		set {
			isPicesAdd = value;
		}
	}

	public int PicesId {
		get {
			return picesId;
		}
	}

	public Teeth_General TeethGeneral {
		get {
			return teethGeneral;
		}

		set {
			teethGeneral = value;
		}
	}

	public void ChangeSkin (SmoothMoves.TextureAtlas atlasTo) {
		picesId = UnityEngine.Random.Range(1, 5);
		string spriteName = Teeth_Skin_Teeth.GetTeethBodyStr(teethGeneral.script_Teeth_Skin.CurrentTeeth) + "_" + picesId;

		// The Body texture is restored before the swap. The piece sprite then takes the tooth's
		// scale so the two line up.
		teethGeneral.script_Teeth_Skin.selfAnim.RestoreBoneTexture("Body");
		SmoothMoviesController.ChangeImages(teethGeneral.script_Teeth_Skin.selfAnim, atlasTo, "Body", "molar", spriteName);
		teethGeneral.script_Teeth_Skin.UpdateSkin();

		script_Pices_Part.selfSprite.SetScale(gameObject.transform.localScale);

		script_Pices_Part.SetPart(teethGeneral, picesId);
	}
}
