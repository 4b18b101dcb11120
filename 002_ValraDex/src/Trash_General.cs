/*
 * Runs a sorting minigame: products fall from the top one every two seconds, up to
 * MAX_PRODUCT_COUNT, and the player drags each one onto the teeth character on the left or into
 * the bin on the right. While an item is dragged, OnMoveObject opens the mouth or the bin lid
 * under it. On release, OnTouchUp feeds the item, throws it out or lets it fall. A useful item
 * lowers the teeth's dirt and runs the cleaning particles, while a harmful one raises the dirt.
 * Each product reports back through OnProductHide, and once all have spawned and none remain,
 * GameComplete is invoked after one second.
 */
using System.Collections.Generic;
using UnityEngine;

public class Trash_General : Games_General
{
    public Teeth_General script_Teeth_General;
    public Trash_Trash script_Trash_Trash;
    public ObjectPoolController script_ObjectPoolController;
    public ParticleSystem system_Clean;

    private int productCount = 0;
    public int MAX_PRODUCT_COUNT = 20;

    /// <summary>
    /// Holds the products still in play, while productCount counts every spawn so far and never
    /// goes down.
    /// </summary>
    private List<Trash_Product> list_products = new List<Trash_Product>();

    private void OnTeethActionComplete(Teeth_General teeth, Teeth_Action.ACTION_TYPE actionType)
    {
        if(actionType == Teeth_Action.ACTION_TYPE.eat)
        {
            // The eaten product is not passed in, so null selects the branch that prunes dead
            // entries.
            OnProductHide(null);
        }
    }
    private void OnProductHide(Trash_Product product)
    {
        if (product != null)
        {
            list_products.Remove(product);
        }
        else
        {
            // Removes entries that compare equal to null, as destroyed Unity objects do. Walking
            // backwards keeps the indices valid while removing.
            for (int i = list_products.Count - 1; i >= 0; i--)
            {
                if (list_products[i] == null)
                {
                    list_products.RemoveAt(i);
                }
            }
        }
        
        // The game ends only when every product has been spawned and none is left in the list.
        if (productCount < MAX_PRODUCT_COUNT) { return; }
        if (list_products.Count > 0) { return; }
        
        Invoke("GameComplete", 1f);

    }
    private void GenerateFallingItems()
    {
        // Spawning stops once productCount reaches the limit. With 20 items and a 2 s interval,
        // the last one appears about 38 s after the first.
        if (productCount >= MAX_PRODUCT_COUNT) { return; }
        productCount++;

        // The pool must hand out Trash_Product items for this cast to succeed.
        Trash_Product product = (Trash_Product)script_ObjectPoolController.getObject();
        product.OnProductHide = new Trash_Product.actionProduct(OnProductHide);
        script_TouchableObjectController.AddWatchObject(product.gameObject, product, true);
        list_products.Add(product);

        // Schedules itself again, forming the spawn loop that OnInit starts.
        Invoke("GenerateFallingItems", 2f);
    }
    protected override void OnInit()
    {
        float CLEAN_AREA_WIDTH = 300;
        float BG_WIDTH = 30;

        float MAX_SCALE_VALUE = 0.5f;

        script_Teeth_General.script_Teeth_Skin.SetRndSex();
        script_Teeth_General.script_Teeth_Skin.SetRndTeeth();

        // Teeth Position
        script_Teeth_General.script_Teeth_Action.OnTeethActionComplete = new Teeth_Action.actionTeethActionComplete(OnTeethActionComplete);

        // This is the width of each side strip, left after the central clean area and two borders,
        // halved: a 1920-wide camera gives (1920 - 300 - 60) / 2 = 780.
        float areawidth = (UsefulFeatures.CameraSize.x - CLEAN_AREA_WIDTH - BG_WIDTH * 2) / 2;
        // This is the factor that would make the teeth sprite fill its strip, measured before any
        // rescaling.
        float scale = areawidth / script_Teeth_General.script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x;
        // Caps the resulting local scale at 0.5. With localScale.x 0.4 and scale 1.3, the product
        // 0.52 is too big, so scale becomes 1.25.
        if (scale * script_Teeth_General.transform.localScale.x > MAX_SCALE_VALUE)
        {
            scale = MAX_SCALE_VALUE / script_Teeth_General.transform.localScale.x;
        }
        script_Teeth_General.transform.localScale *= scale;

        // The two width terms add up to areawidth / 2, so the teeth sit in the middle of the left
        // strip: -960 + 30 + 390 = -540 for the example above.
        script_Teeth_General.transform.position = new Vector3(-UsefulFeatures.CameraSize.x / 2f + BG_WIDTH + (areawidth - script_Teeth_General.script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x) / 2 + script_Teeth_General.script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x / 2, script_Teeth_General.transform.position.y, script_Teeth_General.transform.position.z);

        // Trash Position
        script_Trash_Trash.transform.position = new Vector3(UsefulFeatures.CameraSize.x / 2f - BG_WIDTH - (areawidth - script_Trash_Trash.boxCollider.size.x) / 2 - script_Trash_Trash.boxCollider.size.x / 2, script_Trash_Trash.transform.position.y, script_Trash_Trash.transform.position.z);


        GenerateFallingItems();

        // Parenting the clean particles to the Body bone makes them follow the teeth animation.
        system_Clean.gameObject.transform.parent = script_Teeth_General.script_Teeth_Skin.selfAnim.GetBoneTransform("Body").transform;
        script_TouchableObjectController.AddWatchObject(script_Teeth_General.gameObject, script_Teeth_General, touchType.touchTestBy_skinnedmesh, false);
    }

    private bool CheckTrash(Vector2 pos)
    {
        var boundBox = script_Trash_Trash.boxCollider.bounds;

        // z is taken from the collider itself, so only the x and y of the point decide the result.
        return boundBox.Contains(new Vector3(pos.x, pos.y, script_Trash_Trash.boxCollider.transform.position.z));
    }
    protected override void GenerateTeeth(int count)
    {

    }
    protected override void OnTouchDown()
    {
        CheckTeathTouchDown();
        base.OnTouchDown();
    }
    protected override void OnTouchUp()
    {
        // Only the first released object is handled.
        if (script_TouchableObjectController.List_untouched_objects.Count == 0) { return; }

		GameObject productObject = script_TouchableObjectController.List_untouched_objects[0].SelfObj;
        Trash_Product product = (Trash_Product) script_TouchableObjectController.List_untouched_objects[0].SelfComponent;

        // Stops the item's falling tween, so it stays where it was dropped while the outcome
        // plays.
        iTween.Stop(productObject);
        Vector2 pos = productObject.transform.position;
        Teeth_General teeth = CheckTeethPosition(pos, new List<Teeth_General>() { script_Teeth_General });

        if (teeth != null)
        {
            script_TouchableObjectController.RemoveWatchObject(productObject);

            if (product.isProductUseful)
            {
                // Looping clean particles start only when the dirt depth is 0 at the moment of
                // eating.
                if (script_Teeth_General.script_Teeth_Skin.CurrentDirtyDepth == 0)
                {
                    var mainModule = system_Clean.main;
                    var emission = system_Clean.emission;
                    mainModule.loop = true;
                    emission.enabled = true;

                    system_Clean.Play();
                }
                script_Teeth_General.script_Teeth_Skin.DirtyDecrease();

                script_Teeth_General.script_Teeth_Action.EatEmotionComplete = Teeth_Skin_Emotion.EMOTION_TYPE.happy;

            }
            else
            {
                // A harmful item turns looping and emission off, so the cleaning effect dies out.
                var mainModule = system_Clean.main;
                var emission = system_Clean.emission;

                mainModule.loop= false;
                emission.enabled = false;

                script_Teeth_General.script_Teeth_Skin.DirtyIncrease(false);

                script_Teeth_General.script_Teeth_Action.EatEmotionComplete = Teeth_Skin_Emotion.EMOTION_TYPE.sad;
            }
            script_Teeth_General.script_Teeth_Action.EatItem(productObject);
        }
        else if (CheckTrash(productObject.transform.position))
        {
            script_TouchableObjectController.RemoveWatchObject(productObject);
            script_Trash_Trash.ThrowOut(product);

            // Throwing away a useful item makes the teeth sad, while discarding a harmful one has
            // no reaction.
            if (product.isProductUseful)
            {
                script_Teeth_General.script_Teeth_Skin.SetEmotion(Teeth_Skin_Emotion.EMOTION_TYPE.sad);
            }
        }
        else
        {
            // An item dropped elsewhere falls away and then hides, reporting back through
            // OnProductHide.
            product.FallDown();
        }
    }
    protected override void OnMoveObject()
    {
        // Only the first dragged object steers the mouth and the bin.
        if (script_TouchableObjectController.List_moving_objects.Count == 0) { return; }

        Vector3 pos = script_TouchableObjectController.List_moving_objects[0].SelfObj.transform.position;

        Teeth_General teeth = CheckTeethPosition(pos, new List<Teeth_General>() { script_Teeth_General });
        if (teeth == null)
        {
            // Checking CurrentAction first avoids restarting the mouth animation on every frame.
            if (script_Teeth_General.script_Teeth_Action.CurrentAction == Teeth_Action.ACTION_TYPE.mouth_open)
            {
                script_Teeth_General.script_Teeth_Action.MouthClose();
            }
        }
        else
        {
            if(script_Teeth_General.script_Teeth_Action.CurrentAction != Teeth_Action.ACTION_TYPE.mouth_open)
            {
                script_Teeth_General.script_Teeth_Action.MouthOpen();
            }
        }

        // Open and Close animate only on a change of state, so calling them each frame adds
        // nothing.
        if (CheckTrash(pos))
        {
            script_Trash_Trash.Open();
        }
        else
        {
            script_Trash_Trash.Close();
        }
    }
}
