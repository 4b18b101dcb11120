/*
 * Computes a world-space rectangle around the object. It uses the renderer bounds of a SmoothMoves
 * BoneAnimation when one is set; otherwise it takes the union of the boxes of the sprites in
 * spritesArray. ObjectRect and Offset recalculate on every read unless isUpdateCalculation is
 * false; then the first result is kept until ReInit. The rectangle is drawn in the editor as a
 * translucent yellow wire box.
 */
using UnityEngine;


public class objectSizeGetter : MonoBehaviour {
	public SmoothMoves.BoneAnimation selfAnim;
	public SmoothMoves.Sprite[] spritesArray;

	public bool isUpdateCalculation = true;

	Vector2 size = Vector2.zero;
	Vector2 center;
	Vector2 offset = Vector2.zero;

	Rect objectRect;

	public Rect ObjectRect {
		get {
            GetObjectSize ();
			return objectRect;
		}
	}

	public Vector2 Offset {
		get {
            GetObjectSize ();
			return offset;
		}
	}

	/// <summary>
	/// Example: a sprite at x=10 with size 4, pivot override 0.5 and scale 1 gets centre 10-2=8 and
	/// spans 6 to 10.
	/// </summary>
	void SprtesArraySize(){
        float xmin = float.MaxValue;
        float xmax = float.MinValue;
        float ymax = float.MinValue;
        float ymin = float.MaxValue;

        Vector2 sp_center;
        foreach(SmoothMoves.Sprite sp in spritesArray){
            sp_center = new Vector2(sp.gameObject.transform.position.x - (sp.size.x * sp.pivotOffsetOverride.x) * sp.transform.lossyScale.x, sp.gameObject.transform.position.y - (sp.size.y * sp.pivotOffsetOverride.y) * sp.transform.lossyScale.y);

            // Sign and Abs keep xmin left of xmax (and ymin below ymax) when the size or scale is
            // negative, as with a mirrored or flipped sprite.
            float sp_xmin = sp_center.x - ((sp.size.x / 2) * Mathf.Sign(sp.size.x)) * Mathf.Abs(sp.transform.lossyScale.x);
            float sp_xmax = sp_center.x + ((sp.size.x / 2) * Mathf.Sign(sp.size.x)) * Mathf.Abs(sp.transform.lossyScale.x);
            float sp_ymax = sp_center.y + (sp.size.y / 2) * Mathf.Sign(sp.size.y) * Mathf.Abs(sp.transform.lossyScale.y);
            float sp_ymin = sp_center.y - (sp.size.y / 2) * Mathf.Sign(sp.size.y) * Mathf.Abs(sp.transform.lossyScale.y);

            if(sp_xmin < xmin){
                xmin = sp_xmin;
            }
            if(sp_xmax > xmax){
                xmax = sp_xmax;
            }
            if(sp_ymax > ymax){
                ymax = sp_ymax;
            }
            if(sp_ymin < ymin){
                ymin = sp_ymin;
            }
        }

        size = new Vector2(Mathf.Abs(xmax - xmin),Mathf.Abs( ymax -ymin));
        center = new Vector2((xmin + size.x / 2), (ymin + size.y / 2));
        // Offset changes only when there is at least one sprite; otherwise it keeps its earlier
        // value.
        if (spritesArray.Length > 0) {
            offset = new Vector2 (center.x - this.transform.position.x, center.y - this.transform.position.y);
        }
	}

	bool isInit = false;

	public void ReInit(){
		isInit = false;
		GetObjectSize ();
	}

	private void GetObjectSize(){
		if (isInit)
			return;

		// isInit is set before the calculation runs, so this call still computes and later calls
		// return the cached values.
		if (!isUpdateCalculation) {
			isInit = true;
		}

        if (selfAnim != null) {
			// Offset is never set on this path, so it stays zero when selfAnim is used. The
			// Vector3 bounds size is narrowed to x and y.
			size = selfAnim.mRenderer.bounds.size;
			// Adds the local bounds centre to the position without applying rotation or scale.
			center = new Vector2 (this.transform.position.x + selfAnim.mRenderer.localBounds.center.x, this.transform.position.y + selfAnim.mRenderer.localBounds.center.y);
		} else if (spritesArray != null) {
			SprtesArraySize ();
		}

		// Converts centre and size into a corner-based Rect; centre (8,0) with size (4,2) gives
		// Rect(6,-1,4,2).
		objectRect = new Rect (center.x - size.x / 2, center.y - size.y / 2, size.x, size.y);
	}

	void OnDrawGizmos() {
		// Reading ObjectRect here recalculates on each editor repaint while isUpdateCalculation is
		// true.
		Rect rc = ObjectRect;
		Gizmos.color = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, 0.5f);
		Gizmos.DrawWireCube(rc.center, new Vector3(rc.size.x, rc.size.y, 10.0f));
	}
}
