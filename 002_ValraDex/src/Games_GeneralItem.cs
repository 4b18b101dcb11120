/*
 * Stores one item's on-screen and off-screen positions and tweens its x and y between them with
 * iTween. Games_General sets both positions before calling Show.
 */
using UnityEngine;

public class Games_GeneralItem : MonoBehaviour
{
    public SmoothMoves.Sprite selfSprite;

    private Vector3 showPos;
    public Vector3 ShowPos
    {
        get { return showPos; }
        set { showPos = value; }
    }

    private Vector3 hidePos;
    public Vector3 HidePos
    {
        get { return hidePos; }
        // The setter also moves the item to the position, while SetHidePos only stores it.
        set
        {
            hidePos = value;
            transform.position = hidePos;
        }
    }

    public void SetHidePos(Vector3 pos)
    {
        this.hidePos = pos;
    }

    private void OnShowStart()
    {
        AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BELL);
    }

    /// <summary>
    /// z is left unchanged. A bell sounds when the tween starts unless isPlaySound is false.
    /// </summary>
    public void Show(float time, float delay, bool isPlaySound = true)
    {
        iTween.MoveTo(gameObject, iTween.Hash("delay", delay, "time", time, "x", showPos.x, "y", showPos.y,
                                            "easetype", iTween.EaseType.easeOutSine, "onstart", isPlaySound ? "OnShowStart" : string.Empty));
    }

    public void Hide(float time, float delay)
    {
        iTween.MoveTo(gameObject, iTween.Hash("delay", delay, "time", time, "x", hidePos.x, "y", hidePos.y,
                                            "easetype", iTween.EaseType.easeInBack));
    }

}
