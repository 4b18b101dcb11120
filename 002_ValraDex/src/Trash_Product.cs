/*
 * A pooled falling item that, on each enable, picks a random good or bad texture, shrinks to at
 * most 250 units wide and glides from just above the screen to just below it. Reaching the bottom,
 * or finishing FallDown, calls HideProduct, which notifies OnProductHide, resets the scale and
 * returns the item to the pool.
 */
using UnityEngine;
using SmoothMoves;

public class Trash_Product : ObjectPoolItem {

    public delegate void actionProduct(Trash_Product self);
    
    public actionProduct OnProductHide;

    public SmoothMoves.Sprite selfSprite;
    public bool isProductUseful = false;
    public FallDownObject script_FallDownObject;

    const int GOOD_COUNT = 10;
    const int BAD_COUNT = 7;

    private void OnEnable()
    {
        float PRODUCT_SIZE = 250;

        isProductUseful = UsefulFeatures.GenerateRndBool();
        int textureCount = !isProductUseful ? BAD_COUNT : GOOD_COUNT;

        // The int overload of Range excludes its upper bound, so good items use good_1 to good_10
        // and bad items use bad_1 to bad_7.
        int index = UnityEngine.Random.Range(1, textureCount + 1);

        string tex_name = !isProductUseful ? "bad_" : "good_";
        tex_name += index;
        selfSprite.SetTextureName(tex_name);

        float scale = PRODUCT_SIZE / selfSprite._meshRenderer.bounds.size.x;
        // This only shrinks: a 500-wide sprite gets scale 0.5, and a 200-wide one keeps its size.
        if (scale < 1f)
        {
            selfSprite.SetScale(selfSprite.scale * scale);
        }
        transform.localEulerAngles = Vector3.zero;
        transform.position = new Vector3(	0f, 
											UsefulFeatures.CameraSize.y / 2f + selfSprite._meshRenderer.bounds.size.y / 2f, 
											-4f);

        iTween.MoveTo(gameObject, iTween.Hash("speed", 250, "y", -UsefulFeatures.CameraSize.y / 2f - selfSprite._meshRenderer.bounds.size.y / 2f, "easetype", iTween.EaseType.linear, "oncomplete", "OnMoveComplete"));
    }
    public void FallDown()
    {
        script_FallDownObject.OnFallDownObjectComplete = new FallDownObject.actionFallDownObject(OnMoveComplete);
        script_FallDownObject.FallDown(new Vector2(selfSprite._meshRenderer.bounds.size.x, selfSprite._meshRenderer.bounds.size.y));
    }

    public void HideProduct()
    {
        if (OnProductHide != null)
        {
            OnProductHide(this);
        }

        // Undoes the scaling done here and by the bin's shrink tween before the item is reused.
        selfSprite.scale = Vector2.one * 0.5f;
        transform.localScale = Vector3.one;
        ObjectPool.addObject(this);
    }
    private void OnMoveComplete()
    {
        HideProduct();    
    }
    void Start()
    {
        SpriteTexturesController.ChangeTextures(gameObject);
    }
}
