/*
 * Keeps the chosen look of one animated character and applies each change to its SmoothMoves bone
 * rig. Each property setter stores the new value and passes it, with related current values, to a
 * matching static Teeth_Skin_* helper. It then replays a clip: UpdateSkin for outfit changes,
 * which also schedules a texture swap, or UpdateAnimation for teeth, sex and emotion. Some setters
 * read values stored earlier, so ids, teeth and sex should be set before the parts that use them.
 * Every emotion other than normal goes back to normal after two seconds through named Invoke
 * calls.
 */
using UnityEngine;

public class Teeth_Skin : MonoBehaviour {

    /// <summary>
    /// Rig that every helper call, bone lookup and clip replay in this class acts on.
    /// </summary>
    public SmoothMoves.BoneAnimation selfAnim;
    /// <summary>
    /// Used only to supply list_LoadingTexture to the delayed texture swap.
    /// </summary>
    public Teeth_General script_TeethGeneral;

    private Teeth_Skin_Sex.SEX_TYPE                 currentSex;
    private Teeth_Skin_Teeth.TEETH_TYPE             currentTeeth;

    private Teeth_Skin_Emotion.EMOTION_TYPE         currentEmotion;

    private Teeth_Skin_Fruits.FRUITS_TYPE           currentFruits;
    private Teeth_Skin_Vegetables.VEGETABLES_TYPE   currentVegetable;
    private Teeth_Skin_Flowers.FLOWERS_TYPE         currentFlowers;

    //current hairstyle
    private Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE currentHairstyle;
    /// <summary>
    /// Ids for hair and beard; their setters only store them, and CurrentHairstyle reads the one
    /// that matches its type.
    /// </summary>
    private int currentHairstyleHair;
    private int currentHairstyleBeard;

    private Teeth_Skin_Animals.ANIMALS_TYPE         currentAnimal;
    private Teeth_Skin_Suits.SUITS_TYPE             currentSuit;

    private Teeth_Skin_Accessory.ACCESSORY_TYPE     currentAccessory;
    /// <summary>
    /// Read by CurrentAccessory's setter; storing it alone changes nothing on the rig.
    /// </summary>
    private int                                     currentAccessoryId;

    /// <summary>
    /// Dirt level; only the Dirty methods change it, and only when Teeth_Skin_Dirty.SetDirty
    /// reports success.
    /// </summary>
    private int                                     currentDirtyDepth;

    /// <summary>
    /// Also passed to Teeth_Skin_Emotion.SetEmotion on every emotion change.
    /// </summary>
    private Teeth_Skin_BeachSkin.NAKED_TYPE currentBeachNaked;
    private Teeth_Skin_BeachSkin.PART_TYPE  currentBeachPart;


    //------------------------------------------------------------------------------------------
    public Teeth_Skin_BeachSkin.PART_TYPE CurrentBeachPart
    {
        set
        {
            currentBeachPart = value;
            // SetBeachParts gets whatever teeth type is stored at this moment, so CurrentTeeth
            // should be set first.
            Teeth_Skin_BeachSkin.SetBeachParts(selfAnim, currentTeeth, currentBeachPart);
            UpdateSkin();
        }
        get
        {
            return currentBeachPart;
        }
    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_BeachSkin.NAKED_TYPE CurrentBeachNaked
    {
        set
        {
            currentBeachNaked = value;
            // Also depends on the stored teeth type; later emotion changes reuse the naked type
            // stored here.
            Teeth_Skin_BeachSkin.SetBeachSkin(selfAnim, currentTeeth, currentBeachNaked);
            UpdateSkin();
        }
        get
        {
            return currentBeachNaked;
        }
    }
    //------------------------------------------------------------------------------------------
    public int CurrentDirtyDepth
    {
        get
        {
            return currentDirtyDepth;
        }
    }
    //------------------------------------------------------------------------------------------
    public int CurrentAccessoryId
    {
        set
        {
            // Only stores the id. Example: setting CurrentAccessoryId = 2 and then
            // CurrentAccessory calls SetAccessory with id 2.
            currentAccessoryId = value;
        }
        get
        {
            return currentAccessoryId;
        }
    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_Accessory.ACCESSORY_TYPE CurrentAccessory
    {
        set
        {
            currentAccessory = value;
            // Drawn with the current sex; a later CurrentSex change does not redo the accessory.
            Teeth_Skin_Accessory.SetAccessory(selfAnim, currentSex, currentAccessory, currentAccessoryId);
            UpdateSkin();
        }
        get
        {
            return currentAccessory;
        }

    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_Suits.SUITS_TYPE CurrentSuit
    {
        set
        {
            currentSuit = value;

            // Clears the rig before the new suit goes on; see SetEmptySkin for what is cleared and
            // what is kept.
            SetEmptySkin();

            Teeth_Skin_Suits.SetSuits(selfAnim, currentSuit);

            UpdateSkin();

        }
        get
        {
            return currentSuit;
        }
    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_Animals.ANIMALS_TYPE CurrentAnimal
    {
        set
        {
            currentAnimal = value;

            // Same clear-then-apply order as CurrentSuit; CurrentSuit still returns the earlier
            // suit afterwards, though the rig no longer shows it.
            SetEmptySkin();

            Teeth_Skin_Animals.SetAnimals(selfAnim, currentAnimal);

            UpdateSkin();            
        }
        get
        {
            return currentAnimal;
        }
    }
    //------------------------------------------------------------------------------------------
    public int CurrentHairstyleHair
    {
        set
        {
            // Only stores the id; the rig changes the next time CurrentHairstyle is set to hair.
            currentHairstyleHair = value;
        }
        get
        {
            return currentHairstyleHair;
        }
    }
    //------------------------------------------------------------------------------------------
    public int CurrentHairstyleBeard
    {
        set
        {
            // Only stores the id; it is used the next time CurrentHairstyle is set to beard.
            currentHairstyleBeard = value;
        }
        get
        {
            return currentHairstyleBeard;
        }
    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE CurrentHairstyle
    {
        set
        {
            currentHairstyle = value;
            // Picks the id that matches the type: with CurrentHairstyleHair = 3 and
            // CurrentHairstyleBeard = 1, setting beard calls SetHairstyle with id 1. No
            // SetEmptySkin runs here, so hair and beard are added on top of a suit or animal.
            Teeth_Skin_Hairstyle.SetHairstyle(
				selfAnim,
				currentHairstyle ==  Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE.hair ? CurrentHairstyleHair : CurrentHairstyleBeard,
				currentSex, 
               	currentHairstyle
            );
            
            UpdateSkin();
        }
        get
        {
            return currentHairstyle;
        }
    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_Flowers.FLOWERS_TYPE CurrentFlowers
    {
        set
        {
            currentFlowers = value;
            SetEmptySkin();
            Teeth_Skin_Flowers.SetFlowers(selfAnim, currentFlowers);
            UpdateSkin();
        }
        get
        {
            return currentFlowers;
        }
    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_Fruits.FRUITS_TYPE CurrentFruits
    {
        set
        {
            currentFruits = value;
            // SetEmptySkin does not touch fruits or vegetables, so only SetFruits decides what
            // happens to a vegetable already shown.
            SetEmptySkin();
            Teeth_Skin_Fruits.SetFruits(selfAnim, currentFruits);
            UpdateSkin();
        }
        get
        {
            return currentFruits;
        }
    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_Vegetables.VEGETABLES_TYPE CurrentVegetable
    {
        set
        {
            currentVegetable = value;

            SetEmptySkin();

            Teeth_Skin_Vegetables.SetVegetable(selfAnim, currentVegetable);

            UpdateSkin();

        }
        get
        {
            return currentVegetable;
        }
    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_Emotion.EMOTION_TYPE CurrentEmotion
    {
        set
        {
            currentEmotion = value;

            // Only happy, agly and sad have a sound; every other emotion leaves NONE and plays
            // nothing.
            SOUND_TYPE soundType = SOUND_TYPE.NONE;

            switch (currentEmotion)
            {
                case Teeth_Skin_Emotion.EMOTION_TYPE.happy:
                    soundType = SOUND_TYPE.EMOTION_YES;
                    break;

                case Teeth_Skin_Emotion.EMOTION_TYPE.agly:
                case Teeth_Skin_Emotion.EMOTION_TYPE.sad:
                    soundType = SOUND_TYPE.EMOTION_NO;
                    break;
            }

            if (soundType != SOUND_TYPE.NONE)
            {
                // Skips the sound while the same effect is still playing, so quick repeats do not
                // stack.
                if (!AudioController.Instance.IsSoundPlayNow(soundType))
                {
					AudioController.Instance.PlaySoundEffect(soundType);
                }
            }

            // The emotion is drawn with the beach naked state, and the sex parts are redrawn for
            // the new emotion, before the clip replays.
            Teeth_Skin_Emotion.SetEmotion(selfAnim, currentEmotion, currentBeachNaked);
			Teeth_Skin_Sex.SetSex(selfAnim, currentSex, currentEmotion);
			
			UpdateAnimation();

            // Applied after UpdateAnimation has restarted the emotion clip.
            Teeth_Skin_Emotion.SetCunningEyes(selfAnim, currentEmotion);

            // Normal schedules nothing, so this cannot loop. Each new non-normal emotion cancels
            // the pending SetEmotionNormal and restarts the wait: happy at 0 s, then sad at 1.5 s,
            // gives normal at 3.5 s.
            if (currentEmotion != Teeth_Skin_Emotion.EMOTION_TYPE.normal)
            {
                SetEmotion(Teeth_Skin_Emotion.EMOTION_TYPE.normal, 2f);
            }
        }
        get
        {
            return currentEmotion;
        }
    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_Teeth.TEETH_TYPE CurrentTeeth
    {
        set
        {
            currentTeeth = value;
            Teeth_Skin_Teeth.SetTeeth(selfAnim, currentTeeth);
            // Teeth and sex changes replay the emotion clip but, unlike the outfit setters,
            // schedule no texture swap.
            UpdateAnimation();
        }
        get
        {
            return currentTeeth;
        }
    }
    //------------------------------------------------------------------------------------------
    public Teeth_Skin_Sex.SEX_TYPE CurrentSex
    {
        set
        {
            currentSex = value;
			// Redraws only the sex parts; an accessory or hairstyle applied with the old sex is
			// not redone.
			Teeth_Skin_Sex.SetSex(selfAnim, currentSex, currentEmotion);
			UpdateAnimation();
        }
        get
        {
            return currentSex;
        }
    }

	//-------------------------------------------------------------------------------
	private void UpdateClipAnim(string animName)
	{
		// Shared by UpdateSkin and UpdateAnimation to replay a clip by name.
		SmoothMoviesController.PlayAnimation(selfAnim, animName);
		// Rewinding to the first frame restarts the clip even when it is already playing.
		selfAnim.mAnimation[animName].normalizedTime = 0f;
		// Runs the rig's late frame update at once instead of waiting for the next one.
		selfAnim.LateFrameUpdate();
	}

    //-------------------------------------------------------------------------------
    public void ShowBone(string boneStr, bool isShow)
    {
     
        // Looks the bone up by name and sets only its visibility; nothing is replayed here, so
        // callers such as ShowSuitPart refresh the clip afterwards.
        SmoothMoves.AnimationBone bone = SmoothMoviesController.GetBone(selfAnim, boneStr);
        bone.visible = isShow;
    
    }

    //-------------------------------------------------------------------------------
    public void DirtySet(int dirtyLevel, bool isDirtyIfPlay, float speedKoef)
    {
        // SetDirty gets both the new and the current level, and the stored depth changes only when
        // it returns true, so any bounds on the level are decided there.
        if (Teeth_Skin_Dirty.SetDirty(dirtyLevel, currentDirtyDepth, currentTeeth, selfAnim, isDirtyIfPlay, speedKoef))
        {
            currentDirtyDepth = dirtyLevel;
        }
    }
    //-------------------------------------------------------------------------------
    public void DirtySet(int dirtyLevel)
    {
        // Shorthand with isDirtyIfPlay false and a speed factor of 1.0.
        DirtySet(dirtyLevel, false, 1.0f);
    }
    //-------------------------------------------------------------------------------
    public void DirtyIncrease(bool isDirtyIfPlay, float speedKoef)
    {
        // Example: at depth 2 this asks SetDirty for 3 and stores 3 on success; on failure the
        // depth stays 2.
        if (Teeth_Skin_Dirty.SetDirty(currentDirtyDepth + 1, currentDirtyDepth, currentTeeth, selfAnim, isDirtyIfPlay, speedKoef))
        {
            currentDirtyDepth++;
        }
    }
    //-------------------------------------------------------------------------------
    public void DirtyIncrease(bool isDirtyIfPlay = false)
    {
        // Uses a speed factor of 1.0.
        DirtyIncrease(isDirtyIfPlay, 1.0f);
    }
    //-------------------------------------------------------------------------------
    public void DirtyDecrease(bool isDirtyIfPlay, float speedKoef)
    {
        // Same as DirtyIncrease, but one level down.
        if (Teeth_Skin_Dirty.SetDirty(currentDirtyDepth - 1, currentDirtyDepth, currentTeeth, selfAnim, isDirtyIfPlay, speedKoef))
        {
            currentDirtyDepth--;
        }
    }
    //-------------------------------------------------------------------------------
    public void DirtyDecrease()
    {
        DirtyDecrease(false, 1.0f);
    }
    //-------------------------------------------------------------------------------
    public void ShowSuitPart(string[] boneArr, bool isShow)
    {
        // Sets every listed bone first, then replays the emotion clip once at the end rather than
        // once per bone.
        foreach (string curBone in boneArr)
        {
            ShowBone(curBone, isShow);
        }

        UpdateAnimation();
    }
    //-------------------------------------------------------------------------------
    public void ShowSuitPart(Teeth_Skin_Suits.SUITS_TYPE suitType, Teeth_Skin_Suits.SUITS_PART suitPart, bool isShow)
    {
        // The helper works on the suit type passed in, which need not be the suit that is worn.
        Teeth_Skin_Suits.ShowSuitPart(selfAnim, suitType, suitPart, isShow);

        UpdateAnimation();
    }
    //-------------------------------------------------------------------------------
    public void ShowSuitPart(Teeth_Skin_Suits.SUITS_PART suitPart, bool isShow)
    {
        // Targets the stored suit, which stays set even after an animal, flower, fruit or
        // vegetable has cleared it from the rig.
        ShowSuitPart(CurrentSuit, suitPart, isShow);
    }
    //-------------------------------------------------------------------------------
    private void ChangeTexture()
    {
        // Runs 0.25 s after the latest UpdateSkin and swaps this object's materials using the
        // texture list from script_TeethGeneral.
        SpriteTexturesController.ChangeMaterials(gameObject, script_TeethGeneral.list_LoadingTexture);
    }

    //-------------------------------------------------------------------------------
    public void UpdateSkin()
    {
        // Restarts the UpdateSkin clip from its first frame.
        UpdateClipAnim("UpdateSkin");

        // Cancel followed by Invoke spreads out nothing but the last request: three outfit setters
        // called within 0.25 s of each other give one ChangeTexture, 0.25 s after the last.
        CancelInvoke("ChangeTexture");
        Invoke("ChangeTexture", 0.25f);
    }
    //-------------------------------------------------------------------------------
    public void UpdateAnimation()
    {
        // Plays the clip whose name the emotion helper returns for the stored emotion, restarted
        // from frame zero.
        UpdateClipAnim(Teeth_Skin_Emotion.GetCurrentEmotionStr(currentEmotion));
    }
    //-------------------------------------------------------------------------------
    private void SetEmptySkin()
    {
        // Clears the suit, hair and beard (id 0, with the current sex), animal and flowers on the
        // rig only. Fruits, vegetables, accessory, beach parts and dirt are kept, and no stored
        // field is reset. No clip is replayed here; the calling setter does that.
        Teeth_Skin_Suits.SetSuits(selfAnim, Teeth_Skin_Suits.SUITS_TYPE.none);
        
        Teeth_Skin_Hairstyle.SetHairstyle(selfAnim, 0, currentSex, Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE.hair);
        Teeth_Skin_Hairstyle.SetHairstyle(selfAnim, 0, currentSex, Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE.beard);

        Teeth_Skin_Animals.SetAnimals(selfAnim, Teeth_Skin_Animals.ANIMALS_TYPE.none);

        Teeth_Skin_Flowers.SetFlowers(selfAnim, Teeth_Skin_Flowers.FLOWERS_TYPE.none);
    }
    //-------------------------------------------------------------------------------
    private void SetEmotionNormal()
    {
        // Goes through the CurrentEmotion setter, so the full sound, draw and clip steps run;
        // these private methods are what SetEmotion invokes by name.
        CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.normal;
    }
    //-------------------------------------------------------------------------------
    private void SetEmotionHappy()
    {
        CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy;
    }
    //-------------------------------------------------------------------------------
    private void SetEmotionHappyWithoutJump()
    {
        CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy_without_jump;
    }
    //-------------------------------------------------------------------------------
    private void SetEmotionSad()
    {
        CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.sad;
    }
    //-------------------------------------------------------------------------------
    private void SetEmotionThink()
    {
        CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.think;
    }
    //-------------------------------------------------------------------------------
    public void SetEmotion(Teeth_Skin_Emotion.EMOTION_TYPE type)
    {
        // A delay of 0 still goes through Invoke instead of setting CurrentEmotion directly.
        SetEmotion(type, 0);
    }
    //-------------------------------------------------------------------------------
    public void SetEmotion(Teeth_Skin_Emotion.EMOTION_TYPE type, float delay )
    {
        // Only the five emotions below map to a method; any other type leaves the name empty.
        string methodStr = string.Empty;

        switch(type)
        {
            case Teeth_Skin_Emotion.EMOTION_TYPE.happy:
                methodStr = "SetEmotionHappy";
                break;

            case Teeth_Skin_Emotion.EMOTION_TYPE.happy_without_jump:
                methodStr = "SetEmotionHappyWithoutJump";
                break;

            case Teeth_Skin_Emotion.EMOTION_TYPE.normal:
                methodStr = "SetEmotionNormal";
                break;

            case Teeth_Skin_Emotion.EMOTION_TYPE.sad:
                methodStr = "SetEmotionSad";
                break;

            case Teeth_Skin_Emotion.EMOTION_TYPE.think:
                methodStr = "SetEmotionThink";
                break;
        }

        // Cancels only a pending call to the same method, so a different pending emotion still
        // fires; for example, scheduling happy does not cancel a queued SetEmotionNormal.
        CancelInvoke(methodStr);
        Invoke(methodStr, delay);
    }
    //-------------------------------------------------------------------------------
    public void SetRndTeeth()
    {
        // The integer Random.Range excludes its upper bound, so this gives 0, 1 or 2, cast to the
        // teeth type.
        CurrentTeeth = (Teeth_Skin_Teeth.TEETH_TYPE)Random.Range(0, 3);
    }
    //-------------------------------------------------------------------------------
    public void SetRndSex()
    {
        // Gives 0 or 1.
        CurrentSex = (Teeth_Skin_Sex.SEX_TYPE)Random.Range(0, 2);
    }
    //-------------------------------------------------------------------------------
    private void OnTriggerEvent(SmoothMoves.UserTriggerEvent triggerEvent)
    {
		// Plays a step sound for rig trigger events tagged OnStep; other tags are ignored.
		if (triggerEvent.tag == "OnStep")
		{
			AudioController.Instance.PlaySoundEffect(SOUND_TYPE.STEP);
		}
    }
    //-------------------------------------------------------------------------------
    void Start()
    {
        // Starts in normal through the full setter, so no sound plays and no return is scheduled.
        SetEmotionNormal();

        // Registers OnTriggerEvent so the clips' trigger events reach this object.
        selfAnim.RegisterUserTriggerDelegate(OnTriggerEvent);
    }

    void Update()
    {
    
    }
}
