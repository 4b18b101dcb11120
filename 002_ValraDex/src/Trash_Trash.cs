/*
 * Controls the bin: a lid that animates open or closed, and a throw-out sequence. The sequence
 * flies a product to a drop point, plays a sound, shrinks and sinks it, then returns it to the
 * pool and closes the lid.
 */
using SmoothMoves;
using UnityEngine;

public class Trash_Trash : MonoBehaviour
{
    public GameObject objectThrowOutProduct;
    public BoneAnimation coverAnim;
    public BoxCollider2D boxCollider;

    private bool isOpen = false;

    public void Open()
    {
        // isOpen makes Open and Close cross-fade only when the state really changes.
        if(isOpen) { return; }
        isOpen = true;
        coverAnim.CrossFade("Open");
    }
    public void Close()
    {
        if (!isOpen) { return; }
        isOpen = false;
        coverAnim.CrossFade("Close");
    }
    public void ThrowOut(Trash_Product product)
    {
        // The completion message goes to this bin, with the product as its parameter, so
        // OnThrowOutStart runs here rather than on the product.
        iTween.MoveTo(product.gameObject,iTween.Hash(	"speed", 500,
                                                    "x", objectThrowOutProduct.transform.position.x,
                                                    "y", objectThrowOutProduct.transform.position.y,
                                                    "z", objectThrowOutProduct.transform.position.z,
                                                    "easetype",iTween.EaseType.linear,
                                                    "oncompletetarget",gameObject,"oncompleteparams",product,
                                                    "oncomplete","OnThrowOutStart"));
    }

    void OnThrowOutStart(Trash_Product product)
    {
        AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BUCKET);
        iTween.ScaleTo(product.gameObject, iTween.Hash("time", 1f, "x", 0f, "y", 0f, "easetype", iTween.EaseType.linear));
        iTween.MoveBy(product.gameObject, iTween.Hash("time", 0.5f, "y", -400, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncompleteparams", product, "oncomplete", "OnThrowOutComplete"));
    }
    private void OnThrowOutComplete(Trash_Product product)
    {
        // The 0.5 s move ends before the 1 s shrink, so the shrink tween that is still running is
        // stopped before the product is hidden.
        iTween.Stop(product.gameObject);
        product.HideProduct();
        Close();
    }
    void Start()
    {
        SpriteTexturesController.ChangeMaterials(coverAnim.gameObject);
    }
    void Update()
    {

    }
}
