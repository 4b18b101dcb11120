/*
 * Represents a tooth's removable piece. SetPart records the tooth and hole id, picks the sprite
 * and attaches the piece to the tooth's Body bone at a fixed local offset. ChechTeeth later
 * compares a candidate tooth against these stored values.
 */
using UnityEngine;

public class Pices_Part : Games_GeneralItem {

	public FallDownObject script_FallDownObject;

	private Teeth_General teethGeneral;
	private int demageId;

	/// <summary>
	/// Returns the local offset of hole 1 to 4 on the Body bone for fang, incisor or molar teeth,
	/// with z -0.1 so the piece draws in front. Any other type or id gives the origin.
	/// </summary>
	private Vector3 GetPos () {
		float zValue = -0.1f;
		if (teethGeneral.script_Teeth_Skin.CurrentTeeth == Teeth_Skin_Teeth.TEETH_TYPE.fang) {
			switch (demageId) {
				case 1: return new Vector3(331, 1215, zValue);
				case 2: return new Vector3(-143, 1221, zValue);
				case 3: return new Vector3(-350, 1157, zValue);
				case 4: return new Vector3(11, 1173.39f, zValue);
			}
		}

		if (teethGeneral.script_Teeth_Skin.CurrentTeeth == Teeth_Skin_Teeth.TEETH_TYPE.incisor) {
			switch (demageId) {
				case 1: return new Vector3(127.12f, 1101.6f, zValue);
				case 2: return new Vector3(17, 1106, zValue);
				case 3: return new Vector3(378, 1028, zValue);
				case 4: return new Vector3(-318, 1031, zValue);
			}
		}

		if (teethGeneral.script_Teeth_Skin.CurrentTeeth == Teeth_Skin_Teeth.TEETH_TYPE.molar) {
			switch (demageId) {
				case 1: return new Vector3(48.7f, 1115, zValue);
				case 2: return new Vector3(-117, 1029, zValue);
				case 3: return new Vector3(-407, 1014, zValue);
				case 4: return new Vector3(379, 1051, zValue);
			}
		}

		return Vector3.zero;
	}

	public bool ChechTeeth (Pices_TeethSkinMaker teethSkin) {
		if (teethSkin == null)
			return false;
		// A tooth accepts this piece when it is the same tooth type and its hole id equals this
		// piece's id.
		return teethSkin.TeethGeneral.script_Teeth_Skin.CurrentTeeth == this.teethGeneral.script_Teeth_Skin.CurrentTeeth 
		&& teethSkin.PicesId == this.demageId;
	}

	public void SetParent () {
		transform.parent = teethGeneral.script_Teeth_Skin.selfAnim.GetBoneTransform("Body").transform;
	}

	public void SetPart (Teeth_General _teethGeneral, int _demageId) {
		teethGeneral = _teethGeneral;
		demageId = _demageId;

		// For id 3 the name is the tooth body string followed by "_part_3".
		string spriteName = Teeth_Skin_Teeth.GetTeethBodyStr(teethGeneral.script_Teeth_Skin.CurrentTeeth) + "_part_" + demageId;
		selfSprite.SetTextureName(spriteName);

		// Parenting comes first so the GetPos offset is applied in the bone's space.
		SetParent();
		transform.localPosition = GetPos();
		transform.localEulerAngles = Vector3.zero;
	}

	void Start () {
		SpriteTexturesController.ChangeTextures(gameObject);
	}
}
