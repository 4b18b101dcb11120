/*
 * Runs one mini-game scene. It spawns a random number of teeth, scales them and lays them out in a
 * row or a grid, tweens them in, and then drops a shuffled row of items below them. Start sets up
 * the music, the OnInit hook, the menu button and the touch callbacks, and then calls StartGame. A
 * round ends when RemoveItem empties list_Items, which leads to MoveAway and then OnRoundComplete.
 * Steps are chained through Invoke by method name, so renaming one of those methods breaks the
 * chain. After MAX_ROUND_COUNT rounds, GameComplete plays sounds and loads the next level through
 * the Loading scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Games_General : MonoBehaviour
{
    /// <summary>
    /// Teeth of the current round in creation order. Layout, show positions and hit tests all walk
    /// this list in that order, and StartGame destroys and clears it.
    /// </summary>
    protected System.Collections.Generic.List<Teeth_General> list_Teeths = new List<Teeth_General>();
    public System.Collections.Generic.List<Teeth_General> List_Teeths
    {
        get { return list_Teeths; }
    }

    /// <summary>
    /// Items of the current round, one per tooth. RemoveItem shrinks this list, and an empty list
    /// ends the round.
    /// </summary>
    protected System.Collections.Generic.List<Games_GeneralItem> list_Items = new List<Games_GeneralItem>();
    public System.Collections.Generic.List<Games_GeneralItem> List_Items
    {
        get { return list_Items; }
    }

    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    public static Games_General instance;

    /// <summary>
    /// line puts every tooth in a single row, while fill splits them into the multi-row grid from
    /// GetTeethGrid across the whole camera area.
    /// </summary>
    public enum TEETH_FILL_TYPE
    {
        line = 0,
        fill
    }

    public TEETH_FILL_TYPE teethFillType;

    public TouchableObjectController script_TouchableObjectController;

    public Teeth_General prefab_Teeth;

    public Games_GeneralItem prefab_Item;

    public PopUp_Buttons prefab_ButtonsMainMenu;

    public GAMES_LEVEL currentLevel;

    public Games_CompleteEffect script_CompleteEffect;

    /// <summary>
    /// Number of rounds played in the scene before GameComplete.
    /// </summary>
    public int MAX_ROUND_COUNT = 4;

    protected int wrongAnswerConsecutiveCount;

    protected int wrongAnswerTotalCount;

    protected int MAX_WRONG_ANSWER_CONSECUTIVE_COUNT = 3;

    /// <summary>
    /// Checked by OnRoundComplete: a round with this many wrong answers or more does not raise the
    /// difficulty.
    /// </summary>
    protected int MAX_WRONG_ANSWER_TOTAL_COUNT = 3;

    /// <summary>
    /// Starts at 0 and rises by one after each round with few enough wrong answers. GetTeethCount
    /// treats 3 and above alike.
    /// </summary>
    protected int levelDifficult;

    protected int levelCompleteCount;

    private PopUp_Buttons btnMainMenu;

    protected bool isStartGameAfterFadeOut = true;

    /// <summary>
    /// Runs after the completion sounds. Free builds go back to the menu with the buy pop-up flag
    /// once the next level index reaches FREE_GAME_COUNT. For example, with a count of 3, finishing
    /// level 2 gives 3 &gt;= 3. Otherwise the next GAMES_LEVEL in enum order is stored in
    /// Loading_General.loadingLevel.
    /// </summary>
    void OnGameCompleteFadeIn()
    {
        SpriteTexturesController.removeAllTextures();
        if (ConfigMain.FREE_VERSION_APP && (int)currentLevel + 1 >= ConfigMain.FREE_GAME_COUNT)
        {
            Loading_General.loadingLevel = GAMES_LEVEL.Menu;
            MainMenu_General.isShowBuyPopUp = true;
        }
        else
            Loading_General.loadingLevel = (GAMES_LEVEL)((int)currentLevel + 1);

        SceneManager.LoadScene("Loading");
    }

    public virtual void GameComplete()
    {
        // PlaySoundEffect returns a delay. The clap is started after the laugh's delay, and the
        // value returned by the second call is the wait before leaving the scene.
        float delay = AudioController.Instance.PlaySoundEffect(SOUND_TYPE.LAUGH);
        delay = AudioController.Instance.PlaySoundEffect(SOUND_TYPE.CLAPPING, delay);

        script_CompleteEffect.Launch();
        Invoke("OnGameCompleteFadeIn", delay);
    }

    #region Actions

    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    protected virtual void OnTeethTouchActions(Teeth_General teeth, TouchPhase touchPhase)
    {
        
    }

    #endregion

    #region Main Actions

    /// <summary>
    /// Row lengths from top to bottom. Line mode, or fewer than three teeth, gives one row holding
    /// all teeth. Fill mode splits 3 to 9 teeth, for example 7 as 3,1,3, and other counts yield
    /// null. The row lengths sum to the tooth count, which the callers rely on when they walk
    /// list_Teeths with one running index.
    /// </summary>
    private int[] GetTeethGrid()
    {
        if (teethFillType == TEETH_FILL_TYPE.line || list_Teeths.Count < 3)
        {
            return new int[] {list_Teeths.Count};
        }
        switch (list_Teeths.Count)
        {
            case 3:
                return new[] { 2, 1 };
            case 4:
                return new[] { 2, 2 };
            case 5:
                return new[] { 3, 2 };
            case 6:
                return new[] { 3, 3 };
            case 7:
                return new[] { 3, 1, 3 };
            case 8:
                return new[] { 3, 2, 3 };
            case 9:
                return new[] { 3, 3, 3 };
            default:
                return null;
        }
    }

    /// <summary>
    /// Area the teeth may fill. Line mode gives the full width minus side margins, and a height of
    /// twice (a third of the camera height minus offset.y). For example, CameraSize (1024, 768)
    /// with offset 12.5 gives 999 by (256 - 12.5) * 2 = 487. Fill mode gives 999 by 743.
    /// </summary>
    private Vector2 GetMaxAreaSize(Vector2 offset)
    {
        if (teethFillType == TEETH_FILL_TYPE.line)
        {
            return new Vector2(
                UsefulFeatures.CameraSize.x - offset.x * 2,
                (UsefulFeatures.CameraSize.y / 3 - offset.y) * 2
            );
        }
        else
        {
            return new Vector2(
                UsefulFeatures.CameraSize.x - offset.x * 2,
                UsefulFeatures.CameraSize.y - offset.y * 2
            );
        }
    }

    /// <summary>
    /// Returns one size per grid row. The width is the sum of the scaled renderer widths plus
    /// offset.x between neighbours, and the height is that of the tallest tooth in the row.
    /// Renderer bounds are in world space, so they already include each tooth's current transform
    /// scale.
    /// </summary>
    private System.Collections.Generic.List<Vector2> GetTeethGridSize(float scale, Vector2 offset)
    {
        System.Collections.Generic.List<Vector2> rowSizes = new System.Collections.Generic.List<Vector2>();

        int[] grid = GetTeethGrid();

        int k = 0;
        for (int i = 0; i < grid.Length; i++)
        {
            Vector2 rowSize = Vector2.zero;

            for (int j = 0; j < grid[i]; j++)
            {
                Vector2 size = list_Teeths[k++].script_Teeth_Skin.selfAnim.mRenderer.bounds.size * scale;

                rowSize.x += size.x;
                if (j < grid[i] - 1)
                    rowSize.x += offset.x;
                if (rowSize.y < size.y)
                    rowSize.y = size.y;
            }

            rowSizes.Add(rowSize);
        }

        return rowSizes;
    }

    /// <summary>
    /// Bounding size of the whole grid: the widest row by the sum of the row heights plus offset.y
    /// between rows. Returns (0,0) when there are no teeth.
    /// </summary>
    private Vector2 GetTeethsAreaSize(float scale, Vector2 offset)
    {
        Vector2 size = Vector2.zero;

        if (list_Teeths.Count == 0)
        {
            return size;
        }

        System.Collections.Generic.List<Vector2> grid = GetTeethGridSize(scale, offset);

        for (int i = 0; i < grid.Count; i++)
        {
            if (size.x < grid[i].x)
                size.x = grid[i].x;

            size.y += grid[i].y;
            if (i < grid.Count - 1)
                size.y += offset.y;

        } // for

        return size;
    }

    /// <summary>
    /// Each tooth works out its hide position from the whole list. GenerateTeethPos calls this only
    /// after every ShowPos is set.
    /// </summary>
    protected virtual void GetTeethStartHidePos()
    {
        for (int i = 0; i < list_Teeths.Count; i++)
        {
            list_Teeths[i].GenerateHidePos(list_Teeths, true);
        } // for
    }

    /// <summary>
    /// Base gap between teeth, scaled along with them. CUR_OFFSET records the scaled gap of the
    /// last layout.
    /// </summary>
    protected Vector2 OFFSET = new Vector2(50, 50);
    protected Vector2 CUR_OFFSET;

    /// <summary>
    /// Shrinks the teeth until the grid fits, then returns one show position per tooth in list
    /// order. The loop tries scale 1.0 first and steps down by 0.05. Gaps scale with the teeth, so
    /// a grid 10% too large at scale 1 stops at 0.9, since 1.1 × 0.9 = 0.99.
    /// </summary>
    protected virtual System.Collections.Generic.List<Vector3> GetTeethStartShowPos()
    {
        Vector2 offset = OFFSET;
        Vector2 teethAreaSize = Vector2.zero;

        // The fit area keeps only a quarter of OFFSET as its margin.
        Vector2 maxAreaSize = GetMaxAreaSize(offset / 4);

        float scale = 1.05f;
        do
        {
            scale -= 0.05f;
            offset = OFFSET * scale;
            teethAreaSize = GetTeethsAreaSize(scale, offset);
        } while (teethAreaSize.x > maxAreaSize.x || teethAreaSize.y > maxAreaSize.y);

        for (int n = 0; n < list_Teeths.Count; n++)
        {
            // localScale is multiplied, so the factor compounds with the prefab's own scale.
            list_Teeths[n].transform.localScale *= scale;
        }

        Vector3 pos = Vector2.zero;
        pos.z = -1;

        // Line mode raises its single row above the camera centre by half of (a third of the
        // camera height minus the grid height). Fill mode starts at the top of the fit area and
        // steps down row by row.
        if (teethFillType == TEETH_FILL_TYPE.line)
        {
            pos.y = Camera.main.transform.position.y + (UsefulFeatures.CameraSize.y / 3 - teethAreaSize.y) / 2;
        }
        else if (teethFillType == TEETH_FILL_TYPE.fill)
        {
            pos.y = Camera.main.transform.position.y + (maxAreaSize.y) / 2;
        }

        // Scale 1 is used here because the renderer bounds already carry the new scale. The offset
        // is the scaled one from the loop.
        System.Collections.Generic.List<Vector2> gridSize = GetTeethGridSize(1, offset);

        int[] teethGrid = GetTeethGrid();
        System.Collections.Generic.List<Vector3> showPositions = new System.Collections.Generic.List<Vector3>();

        int k = 0;
        for (int i = 0; i < teethGrid.Length; i++)
        {
            // Each row is centred horizontally on the camera.
            pos.x = Camera.main.transform.position.x - gridSize[i].x / 2;

            if (teethFillType == TEETH_FILL_TYPE.fill)
            {
                // A single fill row is placed at camera y minus half its height instead of being
                // stepped down from the top.
                if (teethGrid.Length == 1)
                {
                    pos.y = Camera.main.transform.position.y - gridSize[i].y / 2;
                }
                else
                {
                    pos.y -= gridSize[i].y;
                }
            }

            for (int j = 0; j < teethGrid[i]; j++)
            {
                // Advances half a width to reach the tooth's centre and records it, then advances
                // the other half plus the gap to reach the next tooth's left edge.
                pos.x += list_Teeths[k].script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x / 2;
                showPositions.Add(pos);

                pos.x += list_Teeths[k].script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x / 2;
                pos.x += offset.x;

                // Each later tooth gets a z 0.1 lower, so no two teeth share a depth.
                pos.z -= 0.1f;

                k++;
            }

            // Drops by the gap between rows. The next fill row then subtracts its own height.
            pos.y -= offset.y;
        }
        CUR_OFFSET = offset;

        return showPositions;
    }

    protected virtual void TeethStartPosComplete()
    {
        GenerateItem();
    }

    protected float delayGenerateTeethPos = 0.5f;

    /// <summary>
    /// Invoked after the spawn delay. Sets each show position, computes the hide positions and
    /// starts every Show. It then waits for the longest returned duration before
    /// TeethStartPosComplete creates the items.
    /// </summary>
    protected virtual void GenerateTeethPos()
    {
        System.Collections.Generic.List<Vector3> showPositions = GetTeethStartShowPos();

        float delay = 0;

        for (int i = 0; i < list_Teeths.Count; i++)
        {
            // showPositions holds one position per tooth in the same order, so ShowPos has to be set
            // before the hide positions are worked out.
            list_Teeths[i].ShowPos = showPositions[i];
        }

        GetTeethStartHidePos();

        for (int i = 0; i < list_Teeths.Count; i++)
        {
            float showDelay = list_Teeths[i].Show();
            if (delay < showDelay)
            {
                delay = showDelay;
            }
        }

        Invoke("TeethStartPosComplete", delay);
    }

    /// <summary>
    /// Fresh hide positions are computed at the end of the round. OnRoundComplete runs 0.15 s after
    /// the longest Hide duration.
    /// </summary>
    protected virtual void MoveAway()
    {
        float maxTime = 0;
        for (int i = 0; i < list_Teeths.Count; i++)
        {
            list_Teeths[i].GenerateHidePos(list_Teeths);

            float delay = list_Teeths[i].Hide();
            if (maxTime < delay)
                maxTime = delay;
        }

        Invoke("OnRoundComplete", maxTime + 0.15f);
    }

    /// <summary>
    /// Each tooth gets a random tooth and sex plus the subclass skin, and is parked a full camera
    /// height above the camera centre until layout. GenerateTeethPos runs after
    /// delayGenerateTeethPos, which is 0.5 s by default.
    /// </summary>
    protected virtual void GenerateTeeth(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Teeth_General teeth = Instantiate(prefab_Teeth);
            teeth.script_Teeth_Skin.SetRndTeeth();
            teeth.script_Teeth_Skin.SetRndSex();
            SetTeethRndSkin(teeth);

            list_Teeths.Add(teeth);
            teeth.transform.position = new Vector3(0, Camera.main.transform.position.y + UsefulFeatures.CameraSize.y, -1);
        }

        Invoke("GenerateTeethPos", this.delayGenerateTeethPos);
    }

    /// <summary>
    /// Returns the first tooth in list order whose renderer bounds contain the point, or null. The
    /// test point takes that tooth's bounds-centre z, so only x and y decide.
    /// </summary>
    protected Teeth_General CheckTeethPosition(Vector2 pos, System.Collections.Generic.List<Teeth_General> _list_Teeths)
    {
        for (int i = 0; i < _list_Teeths.Count; i++)
        {
            Bounds bounds = _list_Teeths[i].script_Teeth_Skin.selfAnim.mRenderer.bounds;

            if (bounds.Contains(new Vector3(pos.x, pos.y, _list_Teeths[i].script_Teeth_Skin.selfAnim.mRenderer.bounds.center.z)))
            {
                return _list_Teeths[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Keeps at most one mouth open. It closes every other open mouth, then opens the given tooth's
    /// mouth if it is not already open. Passing null closes them all.
    /// </summary>
    protected void MouthOpenClose(Teeth_General teeth)
    {
        for (int i = 0; i < list_Teeths.Count; i++)
        {
            if (list_Teeths[i] != teeth && list_Teeths[i].script_Teeth_Action.CurrentAction == Teeth_Action.ACTION_TYPE.mouth_open)
            {
                list_Teeths[i].script_Teeth_Action.MouthClose();
            }
        }

        if (teeth != null && teeth.script_Teeth_Action.CurrentAction != Teeth_Action.ACTION_TYPE.mouth_open)
        {
            teeth.script_Teeth_Action.MouthOpen();
        }
    }

    protected Teeth_General CheckTeethPosition(Vector2 pos)
    {
        return CheckTeethPosition(pos, list_Teeths);
    }

    /// <summary>
    /// Creates one item per tooth and registers each with the touch controller.
    /// </summary>
    protected virtual void CreateItems()
    {
        for (int i = 0; i < list_Teeths.Count; i++)
        {
            Games_GeneralItem item = Instantiate(prefab_Item);
            list_Items.Add(item);

            script_TouchableObjectController.AddWatchObject(item.gameObject, item, true);
        }
    }

    /// <summary>
    /// Puts the items in one row in random order, with equal gaps including both margins. The gap
    /// is (camera width - total item width) / (count + 1). For example, a camera width of 10 and
    /// three items 2 wide give a total of 6, a gap of 1, a span of 8 and a first left edge at
    /// camera x - 4. The row sits halfway between the first tooth and the bottom edge of the view.
    /// This relies on at least one tooth and one item.
    /// </summary>
    protected virtual void ShowItems()
    {
        float size = 0;
        for (int i = 0; i < list_Items.Count; i++)
        {
            size += list_Items[i].selfSprite._meshRenderer.bounds.size.x;
        }

        float offset = (UsefulFeatures.CameraSize.x - size) / (list_Items.Count + 1);

        size += (list_Items.Count - 1) * offset;

        Vector3 pos = new Vector3();

        pos.x = Camera.main.transform.position.x - size / 2;
        pos.y = (list_Teeths[0].transform.position.y + Camera.main.transform.position.y - UsefulFeatures.CameraSize.y / 2) / 2;
        pos.z = -1;

        int shownCount = 0;
        // Drains a copy, so list_Items keeps its order while positions are handed out randomly.
        List<Games_GeneralItem> itemsToPlace = new List<Games_GeneralItem>(list_Items);
        do
        {
            int rnd = UnityEngine.Random.Range(0, itemsToPlace.Count);

            pos.x += itemsToPlace[rnd].selfSprite._meshRenderer.bounds.size.x / 2;
            itemsToPlace[rnd].ShowPos = pos;
            pos.x += itemsToPlace[rnd].selfSprite._meshRenderer.bounds.size.x / 2;

            pos.x += offset;

            // HidePos is half an item below the bottom edge. Its setter moves the item there at
            // once, so each item starts off screen before its tween.
            itemsToPlace[rnd].HidePos = new Vector3(itemsToPlace[rnd].ShowPos.x, Camera.main.transform.position.y - UsefulFeatures.CameraSize.y / 2 - itemsToPlace[rnd].selfSprite._meshRenderer.bounds.size.y / 2,0);
            // Each item starts 0.15 s after the previous one, giving a staggered 0.75 s rise.
            itemsToPlace[rnd].Show(0.75f, 0.15f * shownCount++);

            itemsToPlace.RemoveAt(rnd);

        } while (itemsToPlace.Count > 0);
    }

    protected virtual void GenerateItem()
    {
        // Without an item prefab no items appear, so RemoveItem never ends the round.
        if (prefab_Item == null)
            return;

        CreateItems();
        SetItemRndSkin();
        ShowItems();
    }

    /// <summary>
    /// Removes the first matching entry and stops watching the item. Once the last item is gone,
    /// MoveAway runs after 3 s.
    /// </summary>
    protected void RemoveItem(Games_GeneralItem item)
    {
        for (int i = 0; i < list_Items.Count; i++)
        {
            if (list_Items[i] == item)
            {
                list_Items.RemoveAt(i);
                break;
            }
        }

        script_TouchableObjectController.RemoveWatchObject(item.gameObject);

        if (list_Items.Count != 0)
            return;

        Invoke("MoveAway", 3);
    }

    /// <summary>
    /// Empty hook that runs after CreateItems and before ShowItems.
    /// </summary>
    protected virtual void SetItemRndSkin()
    {

    }

    /// <summary>
    /// Empty hook, called for each new tooth before it is added to list_Teeths.
    /// </summary>
    protected virtual void SetTeethRndSkin(Teeth_General teeth)
    {

    }

    #endregion

    #region Main Events

    protected virtual void OnInit()
    {
        
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound. So level 0 gives 2 or 3 teeth,
    /// level 1 gives 3 or 4, level 2 gives 4 or 5, and level 3 and above give 5 or 6.
    /// </summary>
    protected virtual int GetTeethCount()
    {
        switch (levelDifficult)
        {
            case 0:
                return UnityEngine.Random.Range(2, 4);
            case 1:
                return UnityEngine.Random.Range(3, 5);
            case 2:
                return UnityEngine.Random.Range(4, 6);
            case 3:
            default:
                return UnityEngine.Random.Range(5, 7);
        } // switch
    }

    protected void RemoveTeethFromWatch()
    {
        for (int i = 0; i < list_Teeths.Count; i++)
        {
            script_TouchableObjectController.RemoveWatchObject(list_Teeths[i].gameObject);
        }
    }

    /// <summary>
    /// Teeth are hit-tested against their skinned mesh.
    /// </summary>
    protected virtual void AddTeethToWatch()
    {
        for (int i = 0; i < list_Teeths.Count; i++)
        {
            script_TouchableObjectController.AddWatchObject(list_Teeths[i].gameObject, list_Teeths[i], touchType.touchTestBy_skinnedmesh, false);
        }
    }

    /// <summary>
    /// Each finished round counts toward MAX_ROUND_COUNT. Difficulty rises only below
    /// MAX_WRONG_ANSWER_TOTAL_COUNT wrong answers, so 2 raise it and 3 keep it. With the default
    /// settings, the 4th round completes the game.
    /// </summary>
    protected virtual void OnRoundComplete()
    {
        levelCompleteCount++;
        if (wrongAnswerTotalCount < MAX_WRONG_ANSWER_TOTAL_COUNT)
        {
            levelDifficult++;
        }

        if (levelCompleteCount >= MAX_ROUND_COUNT)
        {
            GameComplete();
        } else
        {
            StartGame();
        }
    }

    /// <summary>
    /// Resets the wrong answer total for the round, so it never carries over. Then it destroys the
    /// previous teeth and spawns a new set sized by the current difficulty.
    /// </summary>
    protected virtual void StartGame()
    {
        wrongAnswerTotalCount = 0;
        for (int i = 0; i < list_Teeths.Count; i++)
        {
            if (list_Teeths[i].gameObject != null)
                Destroy(list_Teeths[i].gameObject);
        }

        list_Teeths.Clear();

        GenerateTeeth(GetTeethCount());
    }

    /// <summary>
    /// Does nothing for a happy tooth. Otherwise it plays Stay_1 or Stay_4 with even odds, marks
    /// the tooth as laughing and plays the laugh sound.
    /// </summary>
    protected virtual void OnTeathTouchDown(Teeth_General selfTeeth)
    {
        if (selfTeeth.script_Teeth_Skin.CurrentEmotion == Teeth_Skin_Emotion.EMOTION_TYPE.happy)
            return;

        string anim = "Stay_1";

        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            anim = "Stay_4";
        }

        selfTeeth.script_Teeth_Skin.selfAnim.Play(anim);
        selfTeeth.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.laugh;

        AudioController.Instance.PlaySoundEffect(SOUND_TYPE.LAUGH);
    }

    /// <summary>
    /// Handles only the first touched object whose component passes the Teeth_General type check.
    /// </summary>
    protected void CheckTeathTouchDown()
    {
        foreach (WatchTouchableObjects item in script_TouchableObjectController.List_touched_objects)
        {
            if (UsefulFeatures.IsObjectHasType(item.SelfComponent.GetType(), typeof (Teeth_General)))
            {
                OnTeathTouchDown((Teeth_General)item.SelfComponent);
                break;
            }
        }
    }

    /// <summary>
    /// Stops any iTween running on the first object in the controller's moving list, so that object
    /// is no longer driven by a tween.
    /// </summary>
    protected virtual void OnTouchDown()
    {
        if (script_TouchableObjectController.List_moving_objects.Count == 0)
            return;

        iTween.Stop(script_TouchableObjectController.List_moving_objects[0].SelfObj);
    }

    protected virtual void OnTouchUp()
    {

    }

    protected virtual void OnTouchUpOutside()
    {

    }

    protected virtual void OnMoveObject()
    {
        
    }

    protected virtual Vector3 OnMoveObjectToPosition(Vector3 pos)
    {
        return pos;
    }

    #endregion

    #region Buttons Events

    /// <summary>
    /// Does nothing when no menu button was created.
    /// </summary>
    private void SetButtonsActive(bool isActive)
    {
        if (btnMainMenu != null)
            btnMainMenu.IsDisable = !isActive;
    }

    void OnLoadMainMenu()
    {
        SpriteTexturesController.removeAllTextures();
        Loading_General.loadingLevel = GAMES_LEVEL.Menu;
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// Disables the button first, then loads the menu after 0.25 s.
    /// </summary>
    void OnBtnMainMenuUp(ButtonsMain self)
    {
        SetButtonsActive(false);
        Invoke("OnLoadMainMenu", 0.25f);
    }

    

    private void GenerateButtons()
    {
        if (prefab_ButtonsMainMenu != null)
        {
            btnMainMenu = Instantiate(prefab_ButtonsMainMenu);
            btnMainMenu.OnButtonClick = new ButtonsMain.actionButtonsEvent(OnBtnMainMenuUp);
        }
    }

    #endregion

    /// <summary>
    /// Picks a music track per level, and levels not listed keep MUSIC_TYPE.NONE. Music volume is
    /// set to 0 before the fade-in, so the track starts silent.
    /// </summary>
    void PlaySound()
    {
        MUSIC_TYPE music = MUSIC_TYPE.NONE;

        switch (currentLevel)
        {
            case GAMES_LEVEL.Beach:
                music = MUSIC_TYPE.MUSIC_4;
                break;
            case GAMES_LEVEL.Clean:
                music = MUSIC_TYPE.MUSIC_2;
                break;
            case GAMES_LEVEL.ExtraItem:
                music = MUSIC_TYPE.MUSIC_4;
                break;
            case GAMES_LEVEL.FindItem:
                music = MUSIC_TYPE.MUSIC_1;
                break;
            case GAMES_LEVEL.HillsKing:
                    music = MUSIC_TYPE.MUSIC_3;
                break;
            case GAMES_LEVEL.Image:
                music = MUSIC_TYPE.MUSIC_1;
                break;
            case GAMES_LEVEL.Memory:
                music = MUSIC_TYPE.MUSIC_3;
                break;
            case GAMES_LEVEL.Pices:
                music = MUSIC_TYPE.MUSIC_2;
                break;
            case GAMES_LEVEL.Suits:
                music = MUSIC_TYPE.MUSIC_1;
                break;
            case GAMES_LEVEL.Trash:
                music = MUSIC_TYPE.MUSIC_3;
                break;
        } // switch

        AudioController.Instance.PlayMusic(music);
        AudioController.Instance.SetVolume(PlaySoundClass.AUDIO_TYPE.music, VOICE_TYPE.NONE, SOUND_TYPE.NONE, MUSIC_TYPE.ALL, 0);
        AudioController.Instance.FadeAudioByType(MUSIC_TYPE.ALL, AudioController.FADE_TYPE.fadeIn, 1f, 0);
    }

    // Use this for initialization
    void Start ()
    {
        SpriteTexturesController.ChangeAllTexturesInScene();

        PlaySound();
        // OnInit runs before the touch callbacks are wired and before StartGame, so subclass setup
        // is in place for the first round.
        OnInit();
        GenerateButtons();

        // Controller events go to the virtual handlers, so subclasses override those rather than
        // re-wiring.
        script_TouchableObjectController.OnTouchDown = OnTouchDown;
        script_TouchableObjectController.OnTouchUp = OnTouchUp;
        script_TouchableObjectController.OnTouchUpOutside = OnTouchUpOutside;
        script_TouchableObjectController.OnMoveObject = OnMoveObject;
        script_TouchableObjectController.OnMoveObjectToPosition = OnMoveObjectToPosition;
        if (isStartGameAfterFadeOut)
        {
            StartGame();
        }
        else
            StartGame();
    }

    void AtlasLoading()
    {
        SpriteTexturesController.GetLoadTextureCount();
    }

    void Awake()
    {
        instance = this;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    // Pressing Space completes the game at once.
	    if (Input.GetKeyDown(KeyCode.Space))
            GameComplete();
	}
}
