/*
 * A touchable button that grows to 1.15 scale while pressed and returns to its resting scale on
 * release. It raises OnButtonClick on touch up only if the touch down came while the button was
 * not disabled. With IsAnimation set, an endless pulse tweens the X and Y scales in opposite phase
 * between 0.95 and 1.0. The pulse values are kept in curScaleX and curScaleY so that release
 * returns to the current pulse size. A press pauses the pulse tweens, and the end of the release
 * tween resumes them.
 */
using UnityEngine;

public class ButtonsMain : touchableItem
{
    public delegate void actionButtonsEvent(ButtonsMain self);
    public actionButtonsEvent OnButtonClick;

    /// <summary>
    /// Target scale while pressed; timeScale is the time in seconds for the full 1.0 to 1.15
    /// travel.
    /// </summary>
    private float scaleTo = 1.15f;
    /// <summary>
    /// Last pulse values, updated from the pulse tweens; ScaleOut tweens back to these.
    /// </summary>
    private float curScaleX = 1.0f;
    private float curScaleY = 1.0f;
    private float timeScale = 0.15f;

    /// <summary>
    /// true if needed pulsation animation.
    /// </summary>
    public bool IsAnimation = false;
    /// <summary>
    /// Applies only to the pulse tweens; the press and release tweens always ignore time scale.
    /// </summary>
    public bool IsIngnoreTimeScale = true;
    private float scaleUp = 1.0f;
    private float scaleDown = 0.95f;
    private float time = 1f;

    /// <summary>
    /// Touch Down flag.
    /// </summary>
    private bool isTouchDown = false;

    /// <summary>
    /// Disable flag;
    /// </summary>
    private bool isDisable = false;

    /// <summary>
    /// Scale in flag (with animation).
    /// </summary>
    private bool isScaleIn = false;

    public bool IsDisable
    {
        get
        {
            return isDisable;
        }
        set
        {
            isDisable = value;
        }
    }

    #region scale in / scale out
    private void ScaleIn()
    {
        isScaleIn = true;
        // Duration is proportional to the distance still to cover, e.g. a local X of 1.0 gives
        // 0.15*0.15/0.15 = 0.15 s, and 1.075 gives 0.075 s.
        float curScaleVal = scaleTo - transform.localScale.x;
        float duration = curScaleVal * timeScale / (scaleTo - 1.0f);
       // Stops the pulse ValueTo tweens so they don't overwrite the pressed scale;
       // OnScaleOutComplete resumes them.
       iTween.Pause(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("ignoretimescale", true,
            "time", duration, "x", scaleTo, "y", scaleTo,
            "easetype", iTween.EaseType.easeOutQuint));
    }

    private void OnScaleOutComplete()
    {
        iTween.Resume(gameObject);
    }

    private void ScaleOut()
    {
        // Runs only after a ScaleIn, so a release after a disabled (ignored) touch down starts no
        // tween.
        if (!isScaleIn)
            return;
        else
            isScaleIn = false;
        float curScaleVal = 0f;
        // Uses world scale here, unlike ScaleIn. A scale below 1 gives a negative duration, e.g.
        // 0.95 gives -0.05, which becomes 0.05 s.
        curScaleVal = transform.lossyScale.x - 1f;
        float duration = curScaleVal * timeScale / (scaleTo - 1.0f);
        if (duration < 0)
            duration = 0.05f;
        iTween.ScaleTo(gameObject, iTween.Hash("ignoretimescale", true,
            "time", duration, "x", curScaleX, "y", curScaleY,
            "easetype", iTween.EaseType.easeOutQuint, "oncomplete", "OnScaleOutComplete"));
    }

    #endregion

    #region touchableItem implementation
    protected override void touchUp()
    {
        ScaleOut();
        // A click fires only when touchDown accepted the touch; the flag is cleared afterwards so
        // one press gives one click.
        if (!isTouchDown)
            return;
        if (OnButtonClick != null)
            OnButtonClick(this);
        isTouchDown = false;
    }

    protected override void touchDown()
    {
        if (isDisable)
            return;
        isTouchDown = true;
        ScaleIn();
    }

    protected override void touchUpOutside()
    {
        ScaleOut();
        isTouchDown = false;
    }
    #endregion

    #region scale up/down animation
    private void ScaleXUp()
    {
        iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", IsIngnoreTimeScale,
            "time", time, "from", scaleDown, "to", scaleUp,
            "easetype", iTween.EaseType.easeInSine, "onupdate", "UpdateScaleX", "oncomplete", "ScaleXDown"));
    }
    private void ScaleXDown()
    {
        iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", IsIngnoreTimeScale,
            "time", time, "from", scaleUp, "to", scaleDown,
            "easetype", iTween.EaseType.easeOutSine, "onupdate", "UpdateScaleX", "oncomplete", "ScaleXUp"));
    }

    private void ScaleYUp()
    {
        iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", IsIngnoreTimeScale,
            "time", time, "from", scaleDown, "to", scaleUp,
            "easetype", iTween.EaseType.easeInSine, "onupdate", "UpdateScaleY", "oncomplete", "ScaleYDown"));
    }

    private void ScaleYDown()
    {
        iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", IsIngnoreTimeScale,
            "time", time, "from", scaleUp, "to", scaleDown,
            "easetype", iTween.EaseType.easeOutSine, "onupdate", "UpdateScaleY", "oncomplete", "ScaleYUp"));
    }

    private void UpdateScaleX(float val)
    {
        transform.localScale = new Vector3(val, transform.localScale.y, transform.localScale.z);
        curScaleX = val;
    }

    private void UpdateScaleY(float val)
    {
        transform.localScale = new Vector3(transform.localScale.x, val, transform.localScale.z);
        curScaleY = val;
    }

    protected virtual void Start()
    {
        if (!IsAnimation)
            return;
        // Starting X downward and Y upward puts the axes in opposite phase; each tween's
        // oncomplete starts the reverse one, so the loop never ends by itself.
        ScaleXDown();
        ScaleYUp();
    }
    #endregion
}
