/*
 * A dress-up screen built on Games_General. Two jaws are shown and the player taps one to keep;
 * the other is hidden, and once it reports its action complete the panels, bottom buttons and a
 * vertical scroll of skin items are built. Items are created per skin type and group, fitted to
 * one grid column, registered with the touch controller and flown into the scroll. Dropping an
 * item on the jaw wears it and returns any displaced item to the scroll, and touching a worn
 * item's bone takes it off for dragging. list_Items is kept index-aligned with the scroll's cells,
 * and list_WearingItems tracks what is worn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;

public class Image_General : Games_General {

    #region --- Fields ---

    /// <summary>
    /// Bottom buttons; each is placed by its selfButtonType in ShowBottomButtons and wired to
    /// OnButtonBottomTouch in OnInit.
    /// </summary>
    public Image_ButtonBottom[] buttonsBottomArr;
    public Image_Panels script_Image_Panels;
    public UIScrollController script_ScrollController;
    /// <summary>
    /// Searched linearly by skin type, group and subgroup; the first match wins.
    /// </summary>
    public List<Image_CompositeItems> list_CompositeItemPrefabs;

    /// <summary>
    /// Width of one scroll cell; CreateScroll replaces this initial value with the side panel's
    /// inner width before any item is created.
    /// </summary>
    private float gridW = 300f;
    /// <summary>
    /// Items currently worn on the kept jaw; WearingItem evicts any entry sharing a bone string
    /// before adding, so worn entries do not overlap on bones.
    /// </summary>
    private List<Image_Item> list_WearingItems = new List<Image_Item>();
    /// <summary>
    /// Set by HideItem and cleared by SetScrollEnable; while true, SetScrollItems ignores requests.
    /// </summary>
    private bool isItemShow = false;
    /// <summary>
    /// Last scroll percent handled by SetActiveItemGroupe, so an unchanged value skips the cell
    /// scan.
    /// </summary>
    private float prevScrollPercent = 0f;

    #endregion


    #region --- Buttons ---

    /// <summary>
    /// Builds six anchors, one start and one show position for each of three columns: starts sit
    /// just below the screen's bottom edge, show positions rest a margin above it. The nacked
    /// column sits right of the side panel, ok in the rightmost column, and photo one button width
    /// plus margin left of ok. A button whose type matches none of the three uses zero vectors for
    /// both positions.
    /// </summary>
    private void ShowBottomButtons()
    {
        Vector2 bottomButtonSize = buttonsBottomArr[0].selfSprite.size;
        Vector2 bottomButtonsMargin = Vector2.one * 10f;
        
        // Example with camera width 1024, side panel Wide 200 and an 80x80 button: x = -512 + 200
        // + 10 + 40 = -262, and y is half a button below the bottom edge, so the button starts
        // fully off screen.
        Vector3 pos1 = new Vector3(-UsefulFeatures.CameraSize.x / 2 + script_Image_Panels.script_Image_PanelSide.Wide + bottomButtonsMargin.x + bottomButtonSize.x / 2, -UsefulFeatures.CameraSize.y / 2 - bottomButtonSize.y / 2, -5f);
        // Bottom edge plus half a button plus margin, so the button's lower side ends 10 units
        // above the edge.
        Vector3 pos2 = new Vector3(pos1.x, -UsefulFeatures.CameraSize.y / 2 + bottomButtonSize.y / 2 + bottomButtonsMargin.y, pos1.z);

        Vector3 pos6 = new Vector3(UsefulFeatures.CameraSize.x / 2 - bottomButtonsMargin.x - bottomButtonSize.x / 2, pos1.y, pos1.z);
        Vector3 pos5 = new Vector3(pos6.x, pos2.y, pos2.z);

        Vector3 pos4 = new Vector3(pos6.x - bottomButtonSize.x - bottomButtonsMargin.x, pos1.y, pos1.z);
        Vector3 pos3 = new Vector3(pos4.x, pos2.y, pos2.z);


        for (int i = 0; i < buttonsBottomArr.Length; i++)
        {
            Vector3 startPos = Vector3.zero;
            Vector3 showPos = Vector3.zero;

            if (buttonsBottomArr[i].selfButtonType == Image_ButtonBottom.BUTTON_TYPE.nacked)
            {
                startPos = pos1;
                showPos = pos2;
            }
            else if (buttonsBottomArr[i].selfButtonType == Image_ButtonBottom.BUTTON_TYPE.ok)
            {
                startPos = pos6;
                showPos = pos5;
            }
            else if (buttonsBottomArr[i].selfButtonType == Image_ButtonBottom.BUTTON_TYPE.photo)
            {
                startPos = pos4;
                showPos = pos3;
            }

            // Each button is staggered by 0.1 s times its array index, so the third button starts
            // 0.2 s after the first.
            buttonsBottomArr[i].Show(startPos, showPos, 0.1f * i);
        }

    }

    #endregion

    #region --- Items ---


    /// <summary>
    /// Fits the item into area while keeping its aspect by taking the smaller of the two axis
    /// factors. Each factor is first capped so the resulting local scale on that axis does not
    /// exceed 1, which stops small items from being enlarged. Example: rect 600x150, area 300x300,
    /// localScale 1 gives scaleX 0.5 and scaleY 2, which is capped to 1; the minimum, 0.5, is
    /// applied.
    /// </summary>
    private void SetItemSize(Image_Item item, Vector2 area)
    {
        float scaleX = area.x / item.script_objectSizeGetter.ObjectRect.size.x;
        float scaleY = area.y / item.script_objectSizeGetter.ObjectRect.size.y;
        float itemMaxScaleW = 1f;

        if (item.transform.localScale.x * scaleX > itemMaxScaleW)
        {
            scaleX = itemMaxScaleW / item.transform.localScale.x;
        }
        if (item.transform.localScale.y * scaleY > itemMaxScaleW)
        {
            scaleY = itemMaxScaleW / item.transform.localScale.y;
        }

        float scale = (scaleY < scaleX) ? scaleY : scaleX;
        item.transform.localScale *= scale;
    }

    /// <summary>
    /// Called by name through Invoke at the end of ShowItems, once the fly-in has had time to
    /// finish; releases scrolling and touch input.
    /// </summary>
    private void SetScrollEnable()
    {
        isItemShow = false;
        script_ScrollController.IsScrollEnable = true;
        script_TouchableObjectController.IsWait = false;
    }

    /// <summary>
    /// Returns null when no prefab matches, and AddItems passes that result straight to
    /// SetItemInfo.
    /// </summary>
    private Image_CompositeItems GetCompositeItem(SKIN_TYPE skinType, int groupeId, int subGoupeId)
    {
        foreach (Image_CompositeItems tmp in list_CompositeItemPrefabs)
        {
            if (tmp.skinType == skinType)
            {
                if (tmp.groupId == groupeId)
                {
                    if (tmp.subGroupId == subGoupeId)
                    {
                        return tmp;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Lets AddItems skip creating a scroll copy of an item that is already worn, matched by type,
    /// group and subgroup.
    /// </summary>
    private bool IsItemExistOnTeeth(SKIN_TYPE _skinType, int _groutId, int _subGroupId)
    {
        foreach (Image_Item tmp in list_WearingItems)
        {
            if (tmp.SkinType == _skinType)
            {
                if (tmp.SkinGroupID == _groutId)
                {
                    if (tmp.SkinSubGroupID == _subGroupId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// For each group, asks Teeth_Skin_General for the subitem ids of the current sex, and skips
    /// the group when it gets null. New items are only appended to list_Items; they join the scroll
    /// when ShowItems runs.
    /// </summary>
    private void AddItems(SKIN_TYPE selectedSkinType, int[] selectedItemGroupIdArr)
    {
        for (int j = 0; j < selectedItemGroupIdArr.Length; j++)
        {
            int itemGroupId = selectedItemGroupIdArr[j];
            int[] itemSubGroupId = Teeth_Skin_General.GetSubItemIdArray(selectedSkinType, itemGroupId, GetTeethSex());
            if (itemSubGroupId == null) continue;

            for (int i = 0; i < itemSubGroupId.Length; i++)
            {
                int _subGroupId = itemSubGroupId[i];
                if (IsItemExistOnTeeth(selectedSkinType, itemGroupId, _subGroupId)) continue;

                Image_Item item = GameObject.Instantiate(prefab_Item) as Image_Item;
                Image_CompositeItems compositeItem = GetCompositeItem(selectedSkinType, itemGroupId, _subGroupId);
                // list_Items.Count becomes the item's ItemIdInTheList, so ids follow creation
                // order across every AddItems call; AddUndressedItemToScroll relies on that order
                // to reinsert an item where it came from.
                item.SetItemInfo(selectedSkinType, itemGroupId, _subGroupId, GetTeethSex(), compositeItem, list_Items.Count);
                item.SetTexture();
                SetItemSize(item, new Vector2(gridW, gridW));

                list_Items.Add(item);

                // Scroll items are hit-tested by collider, unlike the jaws, which OnInit sets up
                // for skinned-mesh testing.
                script_TouchableObjectController.AddWatchObject(item.gameObject, item, touchType.touchTestBy_collider, true);
            }
        }
    }

    /// <summary>
    /// Reinserts a taken-off item into the scroll at the position its creation id implies.
    /// </summary>
    private void AddUndressedItemToScroll(Image_Item undressItem)
    {
        // находим нужный индекс для предмета 
        List<UIScrollItem> items = script_ScrollController.GetItemsList();
        int indexInsert = 0;
        // The scan stops at the first cell with a larger id, so indexInsert is one past the last
        // smaller-or-equal id. Example: cell ids 0, 2, 5 and an item with id 3 give index 2.
        for (int i = 0; i < items.Count; i++)
        {
            if(((Image_Item)items[i].ChildComponent).ItemIdInTheList > undressItem.ItemIdInTheList) break;
            indexInsert = i + 1;
        }

        // добавляем элемент в scrollView
        script_ScrollController.AddItems(1, new UnityEngine.Vector2(gridW, undressItem.script_objectSizeGetter.ObjectRect.size.y), indexInsert, 0.5f);
        items[indexInsert].ChildObj = undressItem.gameObject;
        items[indexInsert].ChildComponent = undressItem;
        // Same -Offset correction that ShowItems and CheckTouchItemUp apply, so items placed by
        // any path line up alike in their cells.
        undressItem.transform.localPosition = new Vector3(undressItem.transform.localPosition.x - undressItem.script_objectSizeGetter.Offset.x, undressItem.transform.localPosition.y - undressItem.script_objectSizeGetter.Offset.y, undressItem.transform.localPosition.z);

        // Inserting at the same index as the new cell keeps list_Items aligned with the scroll's
        // cells.
        list_Items.Insert(indexInsert, undressItem);

        undressItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Locks scrolling and input, unregisters every item from touch, and flies each item out to its
    /// HidePos x at its current height. Items wholly above or below the view hide instantly, while
    /// visible ones are staggered by 0.1 s each. Returns the total wait: with three visible items
    /// the delay reaches 0.3, giving 0.8. An empty list returns 0 but leaves the lock set.
    /// </summary>
    private float HideItem()
    {
        isItemShow = true;
        script_ScrollController.IsScrollEnable = false;
        script_TouchableObjectController.IsWait = true;
        if (list_Items.Count == 0) return 0f;

        float delay = 0f;
        for (int i = 0; i < list_Items.Count; i++)
        {
            script_TouchableObjectController.RemoveWatchObject(list_Items[i].gameObject);

            float flyTime = 0.5f;
            float flyDelay = delay;
            if (list_Items[i].transform.position.y + ((Image_Item)list_Items[i]).script_objectSizeGetter.ObjectRect.size.y / 2 < -UsefulFeatures.CameraSize.y / 2 || list_Items[i].transform.position.y - ((Image_Item)list_Items[i]).script_objectSizeGetter.ObjectRect.size.y / 2 > UsefulFeatures.CameraSize.y / 2)
            {
                flyTime = 0;
                flyDelay = 0;
            }
            else
            {
                delay += 0.1f;
            }

            list_Items[i].SetHidePos(new UnityEngine.Vector3(list_Items[i].HidePos.x, list_Items[i].transform.position.y, list_Items[i].transform.position.z));
            list_Items[i].Hide(flyTime, flyDelay);
        }
        return delay + 0.5f;
    }

    /// <summary>
    /// Rebuilds the scroll from list_Items, one cell per item with width gridW and the item's
    /// height. Each cell is linked to the item at the same index, and each item gets a ShowPos in
    /// its cell and a HidePos beyond the nearer side edge. The item is placed at HidePos and flown
    /// in, and input is released through SetScrollEnable.
    /// </summary>
    protected override void ShowItems()
    {
        // для отображения берем только те элементы, которые существуют
        List<UnityEngine.Vector2> sizeList = new List<UnityEngine.Vector2>();
        for (int i = 0; i < list_Items.Count; i++)
        {
            sizeList.Add(new UnityEngine.Vector2(gridW, ((Image_Item)list_Items[i]).script_objectSizeGetter.ObjectRect.size.y));
        }

        // устанавливаем карусель
        script_ScrollController.RemoveItemAll();
        script_ScrollController.AddItems(sizeList);
        script_ScrollController.IsScrollEnable = false;

        // показываем элементы
        float delay = 0f;
        // Indexes list_Items by cell index, so it depends on the cell count equalling
        // list_Items.Count as built just above.
        for (int i = 0; i < script_ScrollController.GetItemsList().Count; i++)
        {
            script_ScrollController.GetItemsList()[i].ChildObj = list_Items[i].gameObject;
            script_ScrollController.GetItemsList()[i].ChildComponent = list_Items[i];

            list_Items[i].ShowPos = new Vector3(
                script_ScrollController.GetItemsList()[i].ChildObj.transform.position.x - ((Image_Item)list_Items[i]).script_objectSizeGetter.Offset.x,
                script_ScrollController.GetItemsList()[i].ChildObj.transform.position.y - ((Image_Item)list_Items[i]).script_objectSizeGetter.Offset.y,
                script_ScrollController.GetItemsList()[i].ChildObj.transform.position.z);

            // An item left of x 0 hides past the left edge, otherwise past the right edge.
            // Example: camera x 0, width 1024, item width 200, ShowPos.x -300 gives -512 - 100 =
            // -612, fully off screen.
            float hidePosX = (list_Items[i].ShowPos.x < 0) ? 
                UnityEngine.Camera.main.transform.position.x - UsefulFeatures.CameraSize.x / 2 - ((Image_Item)list_Items[i]).script_objectSizeGetter.ObjectRect.size.x / 2 : 
                UnityEngine.Camera.main.transform.position.x + UsefulFeatures.CameraSize.x / 2 + ((Image_Item)list_Items[i]).script_objectSizeGetter.ObjectRect.size.x / 2;
            
            list_Items[i].HidePos = new Vector3(
                hidePosX - ((Image_Item)list_Items[i]).script_objectSizeGetter.Offset.x,
                list_Items[i].ShowPos.y,
                list_Items[i].ShowPos.z);

            list_Items[i].transform.position = list_Items[i].HidePos;

            // flyDelay stays 0 for every item, so delay ends at 0 and SetScrollEnable runs 0.5 s
            // after this call.
            float flyTime = 1f, flyDelay = 0f;
            // Only items wholly below the visible bottom jump into place instantly; items above
            // the top still fly.
            if (list_Items[i].ShowPos.y + ((Image_Item)list_Items[i]).script_objectSizeGetter.ObjectRect.size.y / 2 < -UsefulFeatures.CameraSize.y / 2)
            {
                flyTime = 0;
                flyDelay = 0;
            }
            else
            {
                delay = flyDelay;
            }

            list_Items[i].Show(flyTime, flyDelay, false);
        }
        delay += 0.5f;
        Invoke("SetScrollEnable", delay);
        AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BELL);
    }

    /// <summary>
    /// Holds input and switches the controller to collider testing before adding items; input is
    /// released later by SetScrollEnable after ShowItems.
    /// </summary>
    private void SetScrollItems(SKIN_TYPE skinType, int[] itemGroupIdArr)
    {
        if (isItemShow) return;
        script_TouchableObjectController.IsWait = true;
        script_TouchableObjectController.useTouchBy = touchType.touchTestBy_collider;

        AddItems(skinType, itemGroupIdArr);
    }

    /// <summary>
    /// Lays out the scroll container at the left camera edge plus margin, gridW wide and the full
    /// height minus margins, with the touch area equal to it. Items are added as hair, suits,
    /// animals, then accessories, and that order fixes both the creation ids and the order of the
    /// cells. ShowItems runs only after every group is added, and the scroll event handler is
    /// attached last.
    /// </summary>
    private void CreateScroll()
    {
        Vector2 margin = new Vector2(10f, 10f);
        // Set here, before any AddItems, so SetItemSize and the cells use the panel width; an
        // inner width of 220 gives 200.
        gridW = script_Image_Panels.script_Image_PanelSide.GetInnerSize().x - margin.x * 2;

        script_ScrollController.RectScrollConteiner = new Rect(-UsefulFeatures.CameraSize.x / 2 + margin.x, -UsefulFeatures.CameraSize.y / 2 + margin.y, gridW, UsefulFeatures.CameraSize.y - margin.y * 2);
        script_ScrollController.distanceBetweenItems = new Vector2(40f, 40f);
        script_ScrollController.RectScrollTouch = script_ScrollController.RectScrollConteiner;

        AddScrollHair();
        AddScrollSuits();
        AddScrollAnimals();


        List<int> itemGroupIdArr = new List<int>();
        // Accessory groups and their order depend on the sex of the kept jaw; the listed order
        // becomes the display order.
        if (GetTeethSex() == Teeth_Skin_Sex.SEX_TYPE.famale)
        {
            // for female
            itemGroupIdArr.Add(1);
            itemGroupIdArr.Add(6);
            itemGroupIdArr.Add(7);
            itemGroupIdArr.Add(4);
            itemGroupIdArr.Add(3);
            itemGroupIdArr.Add(2);
            itemGroupIdArr.Add(9);
            itemGroupIdArr.Add(5);
        }
        else
        {
            // for male

            itemGroupIdArr.Add(10);
            itemGroupIdArr.Add(6);
            itemGroupIdArr.Add(11);
            itemGroupIdArr.Add(9);
            itemGroupIdArr.Add(8);
            itemGroupIdArr.Add(2);
            itemGroupIdArr.Add(5);
        }

        AddScrollAccessory(itemGroupIdArr.ToArray());
        



        ShowItems();


        script_ScrollController.OnUIScrollEvent = new UIScrollController.actionUIScrollEvent(OnUIScrollEvent);
    }

    #endregion

    #region --- Touch ---

    /// <summary>
    /// Acts only when the first touched object is an Image_Item and the touched object's name is
    /// one of that item's bone strings, meaning a bone of a worn item was hit. Takes the item off
    /// the kept jaw, drops the first worn entry sharing its bone strings along with its bone
    /// colliders, and starts dragging that entry from the touch point. Worn items were detached
    /// from the scroll when put on, so releasing this one away from a jaw sends it to
    /// AddUndressedItemToScroll.
    /// </summary>
    private void ChechTouchWearingItem()
    {
        if (!UsefulFeatures.IsObjectHasType(script_TouchableObjectController.List_touched_objects[0].SelfComponent.GetType(), typeof(Image_Item))) return;

        WatchTouchableObjects tmpWatch_obj = script_TouchableObjectController.List_touched_objects[0];
        Image_Item tmpItem = (Image_Item)tmpWatch_obj.SelfComponent;
        GameObject tmpObj = tmpWatch_obj.SelfObj;
        // Only one jaw is left at this stage, so index 0 is the kept jaw.
        Teeth_General tmpTeeth = list_Teeths[0];

        if (!tmpItem.IsBoneStrExist(tmpObj.name)) return;


        AudioController.Instance.PlaySoundEffect(SOUND_TYPE.CLOTH);

        tmpItem.UnWearingItem(tmpTeeth.script_Teeth_Skin);
        Image_Item tmpRemoveItem = null;
        for (int i = 0; i < list_WearingItems.Count; i++)
        {
            if (list_WearingItems[i].IsBoneStrExist(tmpItem.BoneStrList))
            {
                tmpRemoveItem = list_WearingItems[i];
                UnwearingBoneColliderObjects(tmpRemoveItem);
                list_WearingItems.RemoveAt(i);
                break;
            }
        }

        // add Udressend item to scroll
        WatchTouchableObjects tmpWatch = new WatchTouchableObjects(tmpRemoveItem.gameObject, script_TouchableObjectController.useTouchBy, tmpRemoveItem, true);
        // The watch start and previous positions are recorded at the raw touch point; the object
        // itself is then shifted by -Offset, the same correction used for scroll cells.
        Vector3 tmpPos = UnityEngine.Camera.main.ScreenToWorldPoint(tmpWatch_obj.PointTouchDown);
        tmpRemoveItem.gameObject.transform.position = new Vector3(tmpPos.x, tmpPos.y, script_TouchableObjectController.defZorder);
        tmpWatch.PointPrevPosition = tmpRemoveItem.gameObject.transform.position;
        tmpWatch.PointStartPosition = tmpRemoveItem.gameObject.transform.position;
        tmpRemoveItem.gameObject.transform.position = new Vector3(tmpPos.x - tmpRemoveItem.script_objectSizeGetter.Offset.x, tmpPos.y - tmpRemoveItem.script_objectSizeGetter.Offset.y, script_TouchableObjectController.defZorder);

        script_TouchableObjectController.AddWatchObject(tmpWatch);
        // Putting the new watch entry straight onto the moving list makes the item follow the
        // current drag without a new touch-down.
        script_TouchableObjectController.AddMovingObjectToList(tmpWatch);

        tmpRemoveItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// After the choice, the kept jaw is the only entry, so its sex drives the top panel and the
    /// accessory groups.
    /// </summary>
    private Teeth_Skin_Sex.SEX_TYPE GetTeethSex()
    {
        return list_Teeths[0].script_Teeth_Skin.CurrentSex;
    }

    /// <summary>
    /// Keeps each base start x and z and moves y to -330 (that is, -290 + 20 - 60).
    /// </summary>
    protected override List<Vector3> GetTeethStartShowPos()
    {
        List<Vector3> pos_list = base.GetTeethStartShowPos();

        for (int i = 0; i < pos_list.Count; i++)
        {
            pos_list[i] = new Vector3(pos_list[i].x, -290 + 20 - 60, pos_list[i].z);
        }
        return pos_list;
    }

    /// <summary>
    /// Balances the sexes: female when fewer jaws in the list are female, male when fewer are male,
    /// otherwise a coin flip whose 0 or 1 is cast straight to the enum. Example: with one male
    /// already listed, the next jaw is female. A female always gets incisor, and a male gets
    /// incisor or molar at even odds.
    /// </summary>
    protected override void SetTeethRndSkin(Teeth_General tmp)
    {
        int countFemale = 0, countMale = 0;
        foreach (Teeth_General tmpTeeth in list_Teeths)
        {
            if (tmpTeeth.script_Teeth_Skin.CurrentSex == Teeth_Skin_Sex.SEX_TYPE.famale)
            {
                countFemale++;
            }
            else
            {
                countMale++;
            }
        }
        int rndSexId = (UnityEngine.Random.Range(0, 100) < 50) ? 0 : 1;
        Teeth_Skin_Sex.SEX_TYPE tmpSex = (Teeth_Skin_Sex.SEX_TYPE)(rndSexId);
        if (countFemale < countMale) tmpSex = Teeth_Skin_Sex.SEX_TYPE.famale;
        else if (countFemale > countMale) tmpSex = Teeth_Skin_Sex.SEX_TYPE.male;
        tmp.script_Teeth_Skin.CurrentSex = tmpSex;
        if (tmpSex == Teeth_Skin_Sex.SEX_TYPE.famale)
        {
            tmp.script_Teeth_Skin.CurrentTeeth = Teeth_Skin_Teeth.TEETH_TYPE.incisor;
        }
        else
        {
            tmp.script_Teeth_Skin.CurrentTeeth = (UnityEngine.Random.Range(0, 100) >= 50) ? Teeth_Skin_Teeth.TEETH_TYPE.incisor : Teeth_Skin_Teeth.TEETH_TYPE.molar;
        }

        // Registered without a touch type argument, so the jaw is tested the way the controller's
        // useTouchBy is set in OnInit.
        script_TouchableObjectController.AddWatchObject(tmp.gameObject, tmp, false);
    }


    protected override void TeethStartPosComplete()
    {
        // Input stays held from OnInit until the jaws reach their start positions.
        script_TouchableObjectController.IsWait = false;
    }

    protected override int GetTeethCount()
    {
        return 2;
    }

    /// <summary>
    /// Jaws are picked by skinned-mesh testing, and input waits until TeethStartPosComplete. Panels
    /// are calculated before anything is positioned against them.
    /// </summary>
    protected override void OnInit()
    {
        script_TouchableObjectController.useTouchBy = touchType.touchTestBy_skinnedmesh;
        script_TouchableObjectController.IsWait = true;

        script_Image_Panels.CalculatioPanels();
        foreach (Image_ButtonBottom tmpButton in buttonsBottomArr)
        {
            tmpButton.OnButtonBottomTouch = new Image_ButtonBottom.actionOnButtonBottomTouch(OnButtonBottomTouch);
        }
    }

    /// <summary>
    /// Assigned only to the jaw that was not chosen: it is removed and destroyed, leaving
    /// list_Teeths[0] as the kept jaw. The top panel's sex and callback are set before ShowPanels,
    /// then the bottom buttons appear, and CreateScroll reads the remaining jaw's sex.
    /// </summary>
    private void OnTeethActionComplete(Teeth_General teeth, Teeth_Action.ACTION_TYPE actionType)
    {
        list_Teeths.Remove(teeth);
        Destroy(teeth.gameObject);

        script_Image_Panels.script_Image_PanelTop.SexType = list_Teeths[0].script_Teeth_Skin.CurrentSex;
        script_Image_Panels.script_Image_PanelTop.OnPanelTopButtonTouch = new Image_PanelTop.actionOnPanelTopButtonTouch(OnPanelTopButtonTouch);
        script_Image_Panels.ShowPanels();
        ShowBottomButtons();

        // create skin items scroll
        CreateScroll();
    }

    /// <summary>
    /// Runs only while more than one jaw remains.
    /// </summary>
    private void ChechTouchTeeth()
    {
        // если осталась одна челюсть, не удалять
        if (list_Teeths.Count == 1) return;
        
        // если не челюсть, то ничего не делать
        if (!UsefulFeatures.IsObjectHasType(script_TouchableObjectController.List_touched_objects[0].SelfComponent.GetType(), typeof(Teeth_General)))
        {
            return;
        }

        Teeth_General touchedTeeth = (Teeth_General)script_TouchableObjectController.List_touched_objects[0].SelfComponent;
        if (touchedTeeth == null) return;

        // Every watch object is dropped so nothing else reacts while the jaws move; items and
        // bones register again when the scroll is built.
        script_TouchableObjectController.RemoveAllWatchObject();

        // удаляем челюсти с выполнением активности на действия
        foreach (Teeth_General tmp in list_Teeths)
        {
            if (tmp == touchedTeeth)
            {
                tmp.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy;
                
                // The chosen jaw moves horizontally to the top panel's x and keeps its own y.
                tmp.script_Teeth_Action.MoveAction(new Vector2(script_Image_Panels.script_Image_PanelTop.transform.position.x, tmp.transform.position.y), 200f);
            }
            else
            {
                tmp.script_Teeth_Action.OnTeethActionComplete = new Teeth_Action.actionTeethActionComplete(OnTeethActionComplete);
                tmp.Hide();
            }
        }
    }
    

    /// <summary>
    /// Looks for a jaw at the item's offset-corrected position. With no jaw, a detached item (one
    /// taken off a jaw) goes back into the scroll and an item still in its cell snaps back to its
    /// cell position. With a jaw, the item is worn, its cell takes the displaced item or is
    /// removed, and the dragged object is hidden, parked and unregistered.
    /// </summary>
    private void CheckTouchItemUp(MonoBehaviour touchedComponent)
    {
        if(touchedComponent == null) return;
        if (!UsefulFeatures.IsObjectHasType(touchedComponent.GetType(), typeof(Image_Item)))
        {
            return;
        }

        Teeth_General tmpFindTeeth = null;
        Image_Item tmpItem = (Image_Item)touchedComponent;

        // поиск челюсти
        tmpFindTeeth = CheckTeethPosition(new Vector2(tmpItem.transform.position.x + tmpItem.script_objectSizeGetter.Offset.x, tmpItem.transform.position.y + tmpItem.script_objectSizeGetter.Offset.y));

        // возобновление карусели(пролистывание)
        script_ScrollController.IsScrollEnable = true;

        if (tmpFindTeeth == null)
        {
            // если объект из scroll'а, вернуть на место
            // если объект вытащили из челюсти, добавить его в scroll
            if (touchedComponent.transform.parent == null)
            {
                AddUndressedItemToScroll(tmpItem);
            }
            else
            {
                touchedComponent.transform.localPosition = -tmpItem.script_objectSizeGetter.Offset;
            }

            return;
        }

        AudioController.Instance.PlaySoundEffect(SOUND_TYPE.CLOTH);

        // Range over ints yields 0 to 99, so 49 values give happy and 51 give think.
        if (UnityEngine.Random.Range(0, 100) > 50)
        {
            tmpFindTeeth.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy;
        }
        else
        {
            tmpFindTeeth.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.think;
        }

        // надеваем элемент
        Image_Item replacedItem = WearingItem(tmpItem, tmpFindTeeth);
        // Detaching from the cell is what later marks a worn item as detached, the parent == null
        // case above.
        tmpItem.gameObject.transform.parent = null;


        // меняем объект на скроле и его размер
        for (int i = 0; i < script_ScrollController.GetItemsList().Count; i++)
        {
            if (script_ScrollController.GetItemsList()[i].ChildObj == tmpItem.gameObject)
            {
                if (replacedItem != null)
                {
                    script_ScrollController.GetItemsList()[i].ChildObj = replacedItem.gameObject;
                    script_ScrollController.GetItemsList()[i].ChildComponent = replacedItem;
                    replacedItem.transform.localPosition = -replacedItem.script_objectSizeGetter.Offset;
                    script_ScrollController.ChangeItemSize(i, new UnityEngine.Vector2(
                        script_ScrollController.GetItemsList()[i].ItemSize.x,
                        replacedItem.script_objectSizeGetter.ObjectRect.size.y
                    ), 0.5f);
                    script_TouchableObjectController.AddWatchObject(replacedItem.gameObject, replacedItem, true);
                    replacedItem.gameObject.SetActive(true);
                    // The replacement is inserted at i while tmpItem still sits at i and moves to
                    // i+1, so removing tmpItem below restores alignment with the cells.
                    list_Items.Insert(i, replacedItem);
                }
                else
                {
                    script_ScrollController.RemoveItem(i, 0.5f);
                }
                break;
            }
        }
        list_Items.Remove(tmpItem);
        tmpItem.gameObject.SetActive(false);
        tmpItem.gameObject.transform.position = new Vector3(1000f, 1000f, -10f);

        script_TouchableObjectController.RemoveWatchObject(tmpItem.gameObject);
    }

    /// <summary>
    /// Stops touch watching for every bone of the item, so a taken-off item's bones can no longer
    /// be hit.
    /// </summary>
    private void UnwearingBoneColliderObjects(Image_Item item)
    {
        // снимаем коллайдеры

        foreach (AnimationBone tmpBone in item.BoneList)
        {
            script_TouchableObjectController.RemoveWatchObject(tmpBone.gameObject);
        }
    }

    /// <summary>
    /// Evicts the first worn item whose bones overlap the new one, undoes it on the skin and
    /// unregisters its bones. The new item is then recorded and worn, and each bone of the worn
    /// result is registered with wornItem as its component, which ChechTouchWearingItem reads back
    /// through SelfComponent. Returns the evicted item, or null if none.
    /// </summary>
    private Image_Item WearingItem(Image_Item item, Teeth_General teeth)
    {
        Image_Item replacedItem = null;
        for (int i = 0; i < list_WearingItems.Count; i++)
        {
            if (list_WearingItems[i].IsBoneStrExist(item.BoneStrList))
            {
                replacedItem = list_WearingItems[i];
                replacedItem.UnWearingItem(teeth.script_Teeth_Skin);
                UnwearingBoneColliderObjects(replacedItem);
                list_WearingItems.RemoveAt(i);
                break;
            }
        }

        list_WearingItems.Add(item);
        Image_Item wornItem = item.WearingItem(teeth.script_Teeth_Skin);

        for (int i = 0; i < wornItem.BoneList.Count; i++)
        {
            script_TouchableObjectController.AddWatchObject(wornItem.BoneList[i].gameObject, wornItem, touchType.touchTestBy_collider, false);
        }

        return replacedItem;
    }

    protected override void OnTouchUpOutside()
    {
        OnTouchUp();
    }

    protected override void OnTouchUp()
    {
        // Only the first released object is checked.
        if (script_TouchableObjectController.List_untouched_objects.Count == 0) return;
        CheckTouchItemUp(script_TouchableObjectController.List_untouched_objects[0].SelfComponent);   // действия по проверке касания объекта
    }

    #region --- Events ---

    /// <summary>
    /// While the scroll is enabled and an item is being dragged, moves within 50 units horizontally
    /// of the item's ShowPos keep its current y and follow only x. Beyond that, scrolling is turned
    /// off and the full position passes through, which the first check keeps doing for the rest of
    /// the drag. Example: ShowPos.x -300 with the finger at -270 holds y; at -240 the item moves
    /// freely.
    /// </summary>
    protected override Vector3 OnMoveObjectToPosition(Vector3 pos)
    {
        if (!script_ScrollController.IsScrollEnable) return pos;

        // остановка картусели если двигаем объект из scroll
        if (script_TouchableObjectController.List_moving_objects.Count == 0) return pos;
        Image_Item tmpItem = (Image_Item)script_TouchableObjectController.List_moving_objects[0].SelfComponent;
        if (tmpItem == null) return pos;

        // если расстояние от 0 меньше 50 то не двигать по оси X
        if (Mathf.Abs(pos.x - tmpItem.ShowPos.x) < 50f)
        {
            return new Vector3(pos.x, tmpItem.transform.position.y, pos.z);
        }
        script_ScrollController.IsScrollEnable = false;

        return pos;
    }

    #endregion


    protected override void OnTouchDown()
    {
        if (script_TouchableObjectController.List_touched_objects.Count == 0) return;

        // The jaw check runs first; each check returns early when the touched component is not its
        // type.
        ChechTouchTeeth();
        ChechTouchWearingItem();
    }

    #endregion

    /// <summary>
    /// ID1 is the first cell whose top lies below the container top, and ID2 is the last cell whose
    /// bottom lies above the container bottom. A negative scroll direction highlights the group of
    /// the ID2 cell, a positive one the group of the ID1 cell, and zero changes nothing.
    /// </summary>
    private void SetActiveItemGroupe(float scrollPercent)
    {
        if (prevScrollPercent == scrollPercent) return;
        prevScrollPercent = scrollPercent;

        // выделить группу которая находится посередине scoll area. если группа целиком в area, выделить обе
        int buttonActivatedID1 = -1, buttonActivatedID2 = -1;
        for (int i = 0; i < script_ScrollController.GetItemsList().Count; i++)
        {
            float pos1 = script_ScrollController.GetItemsList()[i].transform.position.y + script_ScrollController.GetItemsList()[i].ItemSize.y / 2;
            float pos2 = script_ScrollController.GetItemsList()[i].transform.position.y - script_ScrollController.GetItemsList()[i].ItemSize.y / 2;

            // center.y + height / 2 is the container's top edge, and center.y - height / 2 below
            // is its bottom edge.
            if (pos1 < script_ScrollController.RectScrollConteiner.center.y + script_ScrollController.RectScrollConteiner.height / 2)
            {
                if(buttonActivatedID1 == -1) buttonActivatedID1 = i;
            }
            if (pos2 > script_ScrollController.RectScrollConteiner.center.y - script_ScrollController.RectScrollConteiner.height / 2)
            {
                buttonActivatedID2 = i;
            }
        }
        if (buttonActivatedID1 == -1 || buttonActivatedID2 == -1) return;

        Image_Item firstItem = (Image_Item)script_ScrollController.GetItemsList()[buttonActivatedID1].ChildComponent;
        Image_Item lastItem = (Image_Item)script_ScrollController.GetItemsList()[buttonActivatedID2].ChildComponent;

        if (script_ScrollController.Scroll_direction < 0)
        {
            script_Image_Panels.script_Image_PanelTop.SetActiveButton(lastItem);
        }
        else if(script_ScrollController.Scroll_direction > 0)
        {
            script_Image_Panels.script_Image_PanelTop.SetActiveButton(firstItem);
        }
    }
    private void OnUIScrollEvent(UIScrollController.UISCROLL_EVENT scrollEvent)
    {
        // Only scrollUpdate events are handled; the percent drives both the side panel position
        // and the highlighted group button.
        if (scrollEvent != UIScrollController.UISCROLL_EVENT.scrollUpdate) return;
        float scrollPercent = script_ScrollController.GetScrolPositionInPercent();
        script_Image_Panels.script_Image_PanelSide.SetScrollPos(scrollPercent);
        SetActiveItemGroupe(scrollPercent);
    }

    /// <summary>
    /// Called by iTween on each update of the tween started in OnPanelTopButtonTouch, so the panels
    /// follow the programmatic scroll.
    /// </summary>
    private void OnScrollingUpdate()
    {
        OnUIScrollEvent(UIScrollController.UISCROLL_EVENT.scrollUpdate);
    }
    private void OnScrollListComplete()
    {
        // Called when that tween completes; it releases the lock set at the end of
        // OnPanelTopButtonTouch.
        script_ScrollController.IsScrollEnable = true;
        script_TouchableObjectController.IsWait = false;
    }

    /// <summary>
    /// Finds the first cell whose item matches the button's skin type and group, then computes an
    /// offset that brings that cell's top to the container top.
    /// </summary>
    private void OnPanelTopButtonTouch(Image_ButtonTop tmpButton)
    {
        Image_Item tmpItem = null;
        UIScrollItem tmpUIScrollItem = null;
        foreach (UIScrollItem tmp in script_ScrollController.GetItemsList())
        {
            if (((Image_Item)tmp.ChildComponent).SkinType == tmpButton.SkinType)
            {
                if (((Image_Item)tmp.ChildComponent).SkinGroupID == tmpButton.SkinGroupID)
                {
                    tmpItem = ((Image_Item)tmp.ChildComponent);
                    tmpUIScrollItem = tmp;
                    break;
                }
            }
        }

        if (tmpItem == null) return;


        // high item touch item
        float pos1, pos2, lOffset;
        pos1 = tmpItem.transform.position.y + tmpUIScrollItem.ItemSize.y / 2;
        pos2 = script_ScrollController.RectScrollConteiner.center.y + script_ScrollController.RectScrollConteiner.height / 2;
        lOffset = pos2 - pos1;
        // Clamps the offset so the scroll view's bottom does not rise above the container bottom.
        // Example: the cell top at 100 and the container top at 300 give 200; with the view at y
        // 100, height 500 and the container bottom at -300, -400 + 200 = -200 is too high, so the
        // offset becomes -300 - 100 + 500 = 100.
        if (script_ScrollController.UIScrollView.transform.position.y - script_ScrollController.UIScrollView.ScrollViewSize.height + lOffset > script_ScrollController.RectScrollConteiner.center.y - script_ScrollController.RectScrollConteiner.height / 2)
        {
            lOffset = (script_ScrollController.RectScrollConteiner.center.y - script_ScrollController.RectScrollConteiner.height / 2) - script_ScrollController.UIScrollView.transform.position.y + script_ScrollController.UIScrollView.ScrollViewSize.height;
        }


        iTween.MoveBy(script_ScrollController.UIScrollView.gameObject, iTween.Hash("time", 0.5f, "y", lOffset, "easetype", iTween.EaseType.easeInOutSine, "oncompletetarget", gameObject, "oncomplete", "OnScrollListComplete", "onupdatetarget", gameObject, "onupdate", "OnScrollingUpdate"));
        script_ScrollController.IsScrollEnable = false;
        script_TouchableObjectController.IsWait = true;
    }

    private void OnButtonBottomTouch(Image_ButtonBottom tmpButton)
    {
        // nacked sets the kept jaw's beach skin from the button's IsNacked, ok ends the game, and
        // photo captures the screen.
        if (tmpButton.selfButtonType == Image_ButtonBottom.BUTTON_TYPE.nacked)
        {
            list_Teeths[0].script_Teeth_Skin.CurrentBeachNaked = (tmpButton.IsNacked) ? Teeth_Skin_BeachSkin.NAKED_TYPE.naked : Teeth_Skin_BeachSkin.NAKED_TYPE.none;
        }
        else if (tmpButton.selfButtonType == Image_ButtonBottom.BUTTON_TYPE.ok)
        {
            GameComplete();
        }
        else if (tmpButton.selfButtonType == Image_ButtonBottom.BUTTON_TYPE.photo)
        {
            // The camera sits at z -5 only for the capture and is placed at -50 afterwards.
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -5);

            // Renders one frame into a render texture sized to CameraSize (truncated to int),
            // reads it into an RGB24 texture, then detaches and destroys the render texture.
            RenderTexture screenTexture = new RenderTexture((int)UsefulFeatures.CameraSize.x, (int)UsefulFeatures.CameraSize.y, 24);
            Camera.main.targetTexture = screenTexture;
            Texture2D renderedTexture = new Texture2D((int)UsefulFeatures.CameraSize.x, (int)UsefulFeatures.CameraSize.y, TextureFormat.RGB24, false);
            Camera.main.Render();
            RenderTexture.active = screenTexture;
            renderedTexture.ReadPixels(new Rect(0, 0, UsefulFeatures.CameraSize.x, UsefulFeatures.CameraSize.y), 0, 0);
            Camera.main.targetTexture = null;
            RenderTexture.active = null;
            Destroy(screenTexture);


            // The PNG bytes and their length go to Bonjour.SaveScreenShots; CameraFadeOut is then
            // called with translucent white.
            byte[] bytes = renderedTexture.EncodeToPNG();
            Bonjour.SaveScreenShots(bytes, bytes.Length);
            Destroy(renderedTexture);
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -50);
            CameraFadeController.CameraFadeOut(0f, null, string.Empty, new Color(1f, 1f, 1f, 0.35f));
        }
    }

    private void AddScrollHair()
    {
        // Hair groups 1 and 2.
        SetScrollItems(SKIN_TYPE.HAIRSTYLE, new int[] { 1, 2 });
    }

    private void AddScrollAnimals()
    {
        // Animal groups 1 to 4.
        SetScrollItems(SKIN_TYPE.ANIMALS, new int[] { 1, 2, 3, 4 });
    }

    private void AddScrollAccessory(int[] arr)
    {
        SetScrollItems(SKIN_TYPE.ACCESSORY, arr);
    }
    /// <summary>
    /// Suit groups 1 to 8, generated in ascending order.
    /// </summary>
    private void AddScrollSuits()
    {
        int[] arr = new int[8];
        for (int i = 0; i < arr.Length; i++)
            arr[i] = i + 1;
        SetScrollItems(SKIN_TYPE.SUITS, arr);
    }

    private void OnGUI()
    {
    }
}
