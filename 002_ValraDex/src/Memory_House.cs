/*
 * Drives a single memory-game house and the teeth figure inside it. GenerateHouse builds the
 * figure from a skin, Show drops the house onto its slot, and Open/Close flip it with a two-stage
 * horizontal scale, swapping front and back textures at the edge-on midpoint. Hide shrinks it
 * away. Each animation ends by reporting show, open, close or hide through OnHouseAction to the
 * owning controller. isFlip, isShow, isSuccess and isAnimationFlipPlay carry the state the
 * controller reads to decide matches.
 */
using UnityEngine;

public class Memory_House : MonoBehaviour
{
    /// <summary>
    /// Owner's event handler. The show and hide completions call it without a null check, so it
    /// must be assigned before those animations finish.
    /// </summary>
    public actionOnHouseAction OnHouseAction;

    public SmoothMoves.Sprite spriteHouse;

    public Teeth_General prefab_Teeth;

    Memory_SkinInfo skinInfo;

    Teeth_General script_Teeth_General;

    /// <summary>
    /// Set once the drop-in bounce finishes; never cleared.
    /// </summary>
    bool isShow = false;

    /// <summary>
    /// Set as soon as Open is called and cleared only when a close flip completes, so a house
    /// counts as face-up for its whole closing animation.
    /// </summary>
    bool isFlip = false;

    bool isSuccess = false;

    /// <summary>
    /// True while either half of a flip is running; the owner skips such houses when looking for a
    /// pair partner.
    /// </summary>
    bool isAnimationFlipPlay = false;

    /// <summary>
    /// Magnitude of the x scale that flips return to; reseeded from the transform in GenerateHouse
    /// and overwritten through ScaleHouse.
    /// </summary>
    float scaleHouse = 0.5f;

    public enum ACTION_TYPE
    {
        open, close, show, hide
    }

    public delegate void actionOnHouseAction(Memory_House self, ACTION_TYPE action);


    public bool IsAnimationFlipPlay
    {
        get
        {
            return this.isAnimationFlipPlay;
        }
    }

    public Teeth_General Script_Teeth_General
    {
        get
        {
            return this.script_Teeth_General;
        }
    }

    public bool IsShow
    {
        get
        {
            return this.isShow;
        }
    }

    public float ScaleHouse
    {
        get
        {
            return scaleHouse;
        }
        set
        {
            scaleHouse = value;

            this.transform.localScale = Vector3.one * scaleHouse;
        }
    }

    public bool IsSuccess
    {
        get
        {
            return this.isSuccess;
        }
        // Setting true makes the figure happy and lets it jump. Setting false only clears the
        // flag.
        set
        {
            this.isSuccess = value;

            if (this.isSuccess)
            {
                this.script_Teeth_General.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy;
                this.script_Teeth_General.script_Teeth_Action.IsCanJump = true;
            }
        }
    }

    public bool IsFlip
    {
        get
        {
            return this.isFlip;
        }
        set
        {
            this.isFlip = value;
        }
    }

    public Memory_SkinInfo SkinInfo
    {
        get
        {
            return this.skinInfo;
        }
    }

    #region Show

    void OnShowComplete()
    {
        this.isShow = true;

        this.OnHouseAction(this, ACTION_TYPE.show);
    }

    void OnShowStart()
    {
        AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BELL);
    }

    /// <summary>
    /// Starts the house above the visible area at half the camera height plus half the sprite
    /// height, then drops it to pos. Fall time is distance/500, e.g. a 250-unit fall takes 0.5 s.
    /// </summary>
    public void Show(Vector3 pos, float delay)
    {
        this.transform.position = new Vector3(pos.x, UsefulFeatures.CameraSize.y / 2f + this.spriteHouse.size.y / 2f, pos.z); ;

        float time = (Vector2.Distance(this.transform.position, pos) / 500f);

        iTween.MoveTo(this.gameObject, iTween.Hash("delay", delay, "time", time, "y", pos.y, "easetype", iTween.EaseType.easeInSine, "onstart", "OnShowStart"));
        // Squashes to x-0.1 and y+0.1 during the fall, then springs back to the scale captured
        // here with easeOutBack over 0.25 s. OnShowComplete fires after that spring.
        iTween.ScaleTo(this.gameObject, iTween.Hash("delay", delay, "time", time, "x", this.transform.localScale.x - 0.1f, "y", this.transform.localScale.y + 0.1f, "easetype", iTween.EaseType.easeInSine));
        iTween.ScaleTo(this.gameObject, iTween.Hash("delay", delay + time, "time", 0.25f, "x", this.transform.localScale.x, "y", this.transform.localScale.y, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "OnShowComplete"));
    }

    #endregion

    #region Hide

    void OnHideComplete()
    {
        this.OnHouseAction(this, ACTION_TYPE.hide);
    }

    public void Hide(float delay)
    {
        // Shrinks to zero over 1 s; the owner destroys the object from the hide callback.
        iTween.ScaleTo(this.gameObject, iTween.Hash("delay", delay, "time", 1f, "x", 0, "y", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "OnHideComplete"));

    }

    #endregion

    /// <summary>
    /// Places the figure at local (0, -185) with scale 0.2, with per-suit tweaks for sub-skins 3,
    /// 5, 6 and 7. The sub-skin index is cast directly to the suit enum.
    /// </summary>
    void SetSuits()
    {
        float scaleTmp = 0.2f;

        Vector3 position = new Vector3(0, -185f, -0.1f);

        switch (skinInfo.iSubSkin)
        {
            case 3:
                scaleTmp = 0.18f;
                position.x = 12f;
                break;
            case 5:
                scaleTmp = 0.19f;
                position.x = -18f;
                break;
            case 6:
                scaleTmp = 0.19f;
                break;
            case 7:
                scaleTmp = 0.17f;
                break;
        }

        script_Teeth_General.script_Teeth_Skin.CurrentSuit = (Teeth_Skin_Suits.SUITS_TYPE)skinInfo.iSubSkin;

        script_Teeth_General.transform.localScale = new Vector3(scaleTmp, scaleTmp, 1);
        script_Teeth_General.transform.localPosition = position;
    }

    void SetVegetable()
    {
        float scaleTmp = 0.2f;
        Vector3 position = new Vector3(0, -185f, -0.1f);

        script_Teeth_General.script_Teeth_Skin.CurrentVegetable = (Teeth_Skin_Vegetables.VEGETABLES_TYPE)skinInfo.iSubSkin;

        script_Teeth_General.transform.localScale = new Vector3(scaleTmp, scaleTmp, 1);
        script_Teeth_General.transform.localPosition = position;
    }

    void SetFlower()
    {
        float scaleTmp = 0.2f;
        Vector3 position = new Vector3(0, -185f, -0.1f);

        script_Teeth_General.script_Teeth_Skin.CurrentFlowers = (Teeth_Skin_Flowers.FLOWERS_TYPE)skinInfo.iSubSkin;

        script_Teeth_General.transform.localScale = new Vector3(scaleTmp, scaleTmp, 1);
        script_Teeth_General.transform.localPosition = position;
    }

    /// <summary>
    /// Same placement as the other skins; only animal 4 gets the smaller 0.16 scale.
    /// </summary>
    void SetAnimal()
    {
        float scaleTmp = 0.2f;
        Vector3 position = new Vector3(0, -185f, -0.1f);

        switch (skinInfo.iSubSkin)
        {
            case 4:
                scaleTmp = 0.16f;
                break;
        }

        script_Teeth_General.script_Teeth_Skin.CurrentAnimal = (Teeth_Skin_Animals.ANIMALS_TYPE)skinInfo.iSubSkin;

        script_Teeth_General.transform.localScale = new Vector3(scaleTmp, scaleTmp, 1);
        script_Teeth_General.transform.localPosition = position;
    }

    #region Generate

    /// <summary>
    /// Must run before Show or ScaleHouse: it creates the teeth figure that IsSuccess and the
    /// owner's emotion changes depend on. It starts the figure happy but unable to jump.
    /// </summary>
    public void GenerateHouse(Memory_SkinInfo _skinInfo)
    {
        scaleHouse = this.transform.localScale.x;

        skinInfo = _skinInfo;

        script_Teeth_General = (Teeth_General)Instantiate(prefab_Teeth);
        script_Teeth_General.transform.parent = this.transform;

        switch (skinInfo.skinType)
        {
            case SKIN_TYPE.SUITS:
                this.SetSuits();
                break;
            case SKIN_TYPE.VEGETABLES:
                this.SetVegetable();
                break;
            case SKIN_TYPE.FLOWERS:
                this.SetFlower();
                break;
            case SKIN_TYPE.ANIMALS:
                this.SetAnimal();
                break;
        }

        script_Teeth_General.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy;
        script_Teeth_General.script_Teeth_Action.IsCanJump = false;
    }

    #endregion
    #region Actions Flip

    /// <summary>
    /// open shows the back texture at sprite z 0. Any other value shows the front texture at z -1.
    /// </summary>
    public void SetHouseStatus(ACTION_TYPE type)
    {
        if (type == ACTION_TYPE.open)
        {
            spriteHouse.SetTextureName("home_back");
            spriteHouse.transform.localPosition = new Vector3(spriteHouse.transform.localPosition.x, spriteHouse.transform.localPosition.y, 0);
        }
        else
        {
            spriteHouse.SetTextureName("home_front");
            spriteHouse.transform.localPosition = new Vector3(spriteHouse.transform.localPosition.x, spriteHouse.transform.localPosition.y, -1);
        }
    }

    void OnOpenComplete()
    {
        this.isAnimationFlipPlay = false;

        if (this.OnHouseAction != null)
        {
            this.OnHouseAction(this, ACTION_TYPE.open);
        }
    }

    void OnCloseComplete()
    {
        this.isAnimationFlipPlay = false;
        this.isFlip = false;

        if (OnHouseAction != null)
        {
            this.OnHouseAction(this, ACTION_TYPE.close);
        }
    }

    void OnMiddleClose()
    {
        this.SetHouseStatus(ACTION_TYPE.close);

        // Second half of a close: restores positive x scale, then reports close.
        this.StartScaling(scaleHouse, 0, "OnCloseComplete", string.Empty);
    }

    void OnMiddleOpen()
    {
        this.SetHouseStatus(ACTION_TYPE.open);

        // Second half of an open: the negative x scale mirrors the house, then reports open.
        this.StartScaling(-scaleHouse, 0, "OnOpenComplete", string.Empty);
    }

    void OnPlayAudioFlip()
    {
        // Skips the bubble sound if it is already playing, so houses flipping together do not
        // stack it.
        if (!AudioController.Instance.IsSoundPlayNow(SOUND_TYPE.BUBBLE))
        {
            AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BUBBLE);
        }
    }

    /// <summary>
    /// Each flip half tweens only the x scale over 0.25 s linearly and marks the flip as running
    /// until the next completion clears it.
    /// </summary>
    void StartScaling(float x, float delay, string oncomplete, string onstart)
    {
        this.isAnimationFlipPlay = true;

        iTween.ScaleTo(this.gameObject, iTween.Hash("time", 0.25f, "delay", delay, "x", x, "easetype", iTween.EaseType.linear, "onstart", onstart, "OnComplete", oncomplete));
    }

    public void Open(float delay)
    {	
		this.isFlip = true;
        // First half of the flip: collapses x to 0 edge-on, where OnMiddleOpen swaps the texture.
        this.StartScaling(0, delay, "OnMiddleOpen", "OnPlayAudioFlip");
    }

    public void Open()
    {
        this.Open(0);
    }

    public void Close(float delay)
    {
        this.StartScaling(0, delay, "OnMiddleClose", "OnPlayAudioFlip");
    }

    public void Close()
    {
        this.Close(0);
    }

    #endregion

    void Start()
    {
        SpriteTexturesController.ChangeTextures(spriteHouse.gameObject);
    }
}
