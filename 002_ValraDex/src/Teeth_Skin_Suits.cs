/*
 * Dresses a character in a suit made of up to six bone slots: top, bottom and four items. Image
 * names are built as the suit name plus a per-suit part suffix and taken from the suits atlas.
 * SetSuits applies these images through the base class, then places each chosen slot from a
 * hard-coded table of position, rotation, scale and depth for each suit. A second, coarser
 * grouping maps top, bottom and accesory to bone names, which ShowSuitPart uses to toggle
 * visibility. GetSuitsRect resolves one slot's texture rect from the same names.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;


public class Teeth_Skin_Suits : Teeth_Skin_General
{
    /// <summary>
    /// The suit value picks the image prefix, the part suffixes and the layout in SetSuits; none
    /// and COUNT match no case in any of them.
    /// </summary>
    public enum SUITS_TYPE
    {
        none,

        cowboy,
        gnome,
        injun,
        king,
        mage,
        mexican,
        pirat,
        sailor,

        COUNT
    };

    /// <summary>
    /// Each value doubles as an index into the per-part arrays in SetSuits, so this order and COUNT
    /// must match the six slots those loops walk.
    /// </summary>
    public enum SUITS_BONE_PART
    {
        top,
        bottom,
        item1,
        item2,
        item3,
        item4,

        COUNT
    };

    /// <summary>
    /// Coarser grouping used by GetSuitPartBoneStr, where one part can cover several bone slots.
    /// </summary>
    public enum SUITS_PART
    {
        none,
        top,
        bottom,
        accesory,

        COUNT
    }

    /// <summary>
    /// Example: gnome with item3 gives "gnome" + "_item_3" = "gnome_item_3". A part with no suffix
    /// for that suit, such as king with item3, yields just "king".
    /// </summary>
    public static string GetFullSuitsStr(SUITS_TYPE suits_type, SUITS_BONE_PART suits_part)
    {
        return GetSuitsStr(suits_type) + GetSuitsPartStr(suits_type, suits_part);
    }
    //---------------------------------------------------------------------------------------------
    private static string GetSuitsStr(SUITS_TYPE type)
    {
        switch (type)
        {
            case SUITS_TYPE.cowboy:
                return "cowboy";
            case SUITS_TYPE.gnome:
                return "gnome";
            case SUITS_TYPE.injun:
                return "injun";
            case SUITS_TYPE.king:
                return "king";
            case SUITS_TYPE.mage:
                return "mage";
            case SUITS_TYPE.mexican:
                return "mexican";
            case SUITS_TYPE.pirat:
                return "pirat";
            case SUITS_TYPE.sailor:
                return "sailor";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Suffixes are chosen per suit because suits differ in how many item images they have. Cowboy
    /// and injun map both item1 and item2 to "_item_1" and item3 to "_item_2". SetSuits gives their
    /// item1 and item2 opposite X scale signs, so one image shows mirrored on both sides. Parts not
    /// listed for a suit fall through to the empty string at the end.
    /// </summary>
    private static string GetSuitsPartStr(SUITS_TYPE suits_type, SUITS_BONE_PART suits_part)
    {
        if (suits_type == SUITS_TYPE.cowboy)
        {
            switch (suits_part)
            {
                case SUITS_BONE_PART.top:
                    return "_top";
                case SUITS_BONE_PART.bottom:
                    return "_bottom";
                case SUITS_BONE_PART.item1:
                    return "_item_1";
                case SUITS_BONE_PART.item2:
                    return "_item_1";
                case SUITS_BONE_PART.item3:
                    return "_item_2";
            }
        }
        else if (suits_type == SUITS_TYPE.gnome)
        {
            switch (suits_part)
            {
                case SUITS_BONE_PART.top:
                    return "_top";
                case SUITS_BONE_PART.bottom:
                    return "_bottom";
                case SUITS_BONE_PART.item1:
                    return "_item_1";
                case SUITS_BONE_PART.item2:
                    return "_item_2";
                case SUITS_BONE_PART.item3:
                    return "_item_3";
            }
        }
        else if (suits_type == SUITS_TYPE.injun)
        {
            switch (suits_part)
            {
                case SUITS_BONE_PART.top:
                    return "_top";
                case SUITS_BONE_PART.bottom:
                    return "_bottom";
                case SUITS_BONE_PART.item1:
                    return "_item_1";
                case SUITS_BONE_PART.item2:
                    return "_item_1";
                case SUITS_BONE_PART.item3:
                    return "_item_2";
            }
        }
        else if (suits_type == SUITS_TYPE.king)
        {
            switch (suits_part)
            {
                case SUITS_BONE_PART.top:
                    return "_top";
                case SUITS_BONE_PART.bottom:
                    return "_bottom";
                case SUITS_BONE_PART.item1:
                    return "_item_1";
                case SUITS_BONE_PART.item2:
                    return "_item_2";
            }
        }
        else if (suits_type == SUITS_TYPE.mage)
        {
            switch (suits_part)
            {
                case SUITS_BONE_PART.top:
                    return "_top";
                case SUITS_BONE_PART.bottom:
                    return "_bottom";
                case SUITS_BONE_PART.item1:
                    return "_item_1";
                case SUITS_BONE_PART.item2:
                    return "_item_2";
            }
        }
        else if (suits_type == SUITS_TYPE.mexican)
        {
            switch (suits_part)
            {
                case SUITS_BONE_PART.top:
                    return "_top";
                case SUITS_BONE_PART.bottom:
                    return "_bottom";
                case SUITS_BONE_PART.item1:
                    return "_item_1";
                case SUITS_BONE_PART.item2:
                    return "_item_2";
            }
        }
        else if (suits_type == SUITS_TYPE.pirat)
        {
            switch (suits_part)
            {
                case SUITS_BONE_PART.top:
                    return "_top";
                case SUITS_BONE_PART.bottom:
                    return "_bottom";
                case SUITS_BONE_PART.item1:
                    return "_item_1";
                case SUITS_BONE_PART.item2:
                    return "_item_2";
                case SUITS_BONE_PART.item3:
                    return "_item_3";
                case SUITS_BONE_PART.item4:
                    return "_item_4";
            }
        }
        else if (suits_type == SUITS_TYPE.sailor)
        {
            switch (suits_part)
            {
                case SUITS_BONE_PART.top:
                    return "_top";
                case SUITS_BONE_PART.bottom:
                    return "_bottom";
                case SUITS_BONE_PART.item1:
                    return "_item_1";
                case SUITS_BONE_PART.item2:
                    return "_item_2";
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Maps a slot to its bone name in the animation; COUNT or any other value leaves the empty
    /// string.
    /// </summary>
    public static string GetSuitsBoneStr(SUITS_BONE_PART type)
    {
        string strBone = string.Empty;
        switch (type)
        {
            case SUITS_BONE_PART.bottom:
                strBone = "Suits_Bottom";
                break;
            case SUITS_BONE_PART.top:
                strBone = "Suits_Top";
                break;
            case SUITS_BONE_PART.item1:
                strBone = "Suits_Item1";
                break;
            case SUITS_BONE_PART.item2:
                strBone = "Suits_Item2";
                break;
            case SUITS_BONE_PART.item3:
                strBone = "Suits_Item3";
                break;
            case SUITS_BONE_PART.item4:
                strBone = "Suits_Item4";
                break;
        }

        return strBone;
    }

    /// <summary>
    /// Looks the bone up by name on every call, so SetSuits resolves the same slot's bone several
    /// times.
    /// </summary>
    private static AnimationBone GetSuitsBone(BoneAnimation selfAnim, SUITS_BONE_PART type)
    {
        string strBone = GetSuitsBoneStr(type);
        return SmoothMoviesController.GetBone(selfAnim, strBone);
    }

    /// <summary>
    /// Returns the bone names for one coarse part and, through the out list, the matching slots in
    /// the same order, so index i in both refers to the same bone. Top and bottom add their own
    /// bone for every suit. The suit branch then adds items: gnome puts item3 under bottom, injun's
    /// accesory covers three items, and the other suits' accesory covers item1 and item2. Example:
    /// injun with accesory returns Suits_Item1, Suits_Item2, Suits_Item3. A none part gives empty
    /// results.
    /// </summary>
    public static string[] GetSuitPartBoneStr(SUITS_TYPE suitType, SUITS_PART suitPart, out List<SUITS_BONE_PART> list_BonePartOut)
    {
        list_BonePartOut = new List<SUITS_BONE_PART>();
        // Bone names are collected in step with list_BonePartOut; each pair of Add calls below
        // must stay together to keep both lists in the same order.
        List<string> listBoneAdded = new List<string>();
        switch (suitPart)
        {
            case SUITS_PART.top:
                listBoneAdded.Add("Suits_Top");
                list_BonePartOut.Add(SUITS_BONE_PART.top);
                break;
            case SUITS_PART.bottom:
                listBoneAdded.Add("Suits_Bottom");
                list_BonePartOut.Add(SUITS_BONE_PART.bottom);
                break;
        }

        // Items are added after the top or bottom bone, so gnome bottom returns Suits_Bottom
        // followed by Suits_Item3.
        if (suitType == SUITS_TYPE.cowboy)
        {
            if (suitPart == SUITS_PART.accesory)
            {
                listBoneAdded.Add("Suits_Item1");
                listBoneAdded.Add("Suits_Item2");
                list_BonePartOut.Add(SUITS_BONE_PART.item1);
                list_BonePartOut.Add(SUITS_BONE_PART.item2);
            }
        }
        else if (suitType == SUITS_TYPE.gnome)
        {
            switch (suitPart)
            {
                case SUITS_PART.bottom:
                    listBoneAdded.Add("Suits_Item3");
                    list_BonePartOut.Add(SUITS_BONE_PART.item3);
                    break;
                case SUITS_PART.accesory:
                    listBoneAdded.Add("Suits_Item1");
                    listBoneAdded.Add("Suits_Item2");
                    list_BonePartOut.Add(SUITS_BONE_PART.item1);
                    list_BonePartOut.Add(SUITS_BONE_PART.item2);
                    break;
            }
        }
        else if (suitType == SUITS_TYPE.injun)
        {
            if (suitPart == SUITS_PART.accesory)
            {
                listBoneAdded.Add("Suits_Item1");
                listBoneAdded.Add("Suits_Item2");
                listBoneAdded.Add("Suits_Item3");
                list_BonePartOut.Add(SUITS_BONE_PART.item1);
                list_BonePartOut.Add(SUITS_BONE_PART.item2);
                list_BonePartOut.Add(SUITS_BONE_PART.item3);
            }
        }
        else if (suitType == SUITS_TYPE.king)
        {
            if (suitPart == SUITS_PART.accesory)
            {
                listBoneAdded.Add("Suits_Item1");
                listBoneAdded.Add("Suits_Item2");
                list_BonePartOut.Add(SUITS_BONE_PART.item1);
                list_BonePartOut.Add(SUITS_BONE_PART.item2);
            }
        }
        else if (suitType == SUITS_TYPE.mage)
        {
            if (suitPart == SUITS_PART.accesory)
            {
                listBoneAdded.Add("Suits_Item1");
                listBoneAdded.Add("Suits_Item2");
                list_BonePartOut.Add(SUITS_BONE_PART.item1);
                list_BonePartOut.Add(SUITS_BONE_PART.item2);
            }
        }
        else if (suitType == SUITS_TYPE.mexican)
        {
            if (suitPart == SUITS_PART.accesory)
            {
                listBoneAdded.Add("Suits_Item1");
                listBoneAdded.Add("Suits_Item2");
                list_BonePartOut.Add(SUITS_BONE_PART.item1);
                list_BonePartOut.Add(SUITS_BONE_PART.item2);
            }
        }
        else if (suitType == SUITS_TYPE.pirat)
        {
            if (suitPart == SUITS_PART.accesory)
            {
                listBoneAdded.Add("Suits_Item1");
                listBoneAdded.Add("Suits_Item2");
                list_BonePartOut.Add(SUITS_BONE_PART.item1);
                list_BonePartOut.Add(SUITS_BONE_PART.item2);
            }
        }
        else if (suitType == SUITS_TYPE.sailor)
        {
            if (suitPart == SUITS_PART.accesory)
            {
                listBoneAdded.Add("Suits_Item1");
                listBoneAdded.Add("Suits_Item2");
                list_BonePartOut.Add(SUITS_BONE_PART.item1);
                list_BonePartOut.Add(SUITS_BONE_PART.item2);
            }
        }

        return listBoneAdded.ToArray();
    }

    /// <summary>
    /// Convenience overload that drops the slot list.
    /// </summary>
    public static string[] GetSuitPartBoneStr(SUITS_TYPE suitType, SUITS_PART suitPart)
    {
        List<SUITS_BONE_PART> list;
        return GetSuitPartBoneStr(suitType, suitPart, out list);
    }

    /// <summary>
    /// Sets visible only on the bones of the given part; all other bones keep their state, so
    /// showing top leaves the item bones unchanged.
    /// </summary>
    public static void ShowSuitPart(BoneAnimation selfAnim, SUITS_TYPE suitType, SUITS_PART suitPart, bool isShow)
    {
        string[] pathArr = GetSuitPartBoneStr(suitType, suitPart);
        for (int i = 0; i < pathArr.Length; i++)
        {
            // The names come from GetSuitPartBoneStr and match GetSuitsBoneStr's bone names, so
            // both resolve the same bones.
            AnimationBone bone = SmoothMoviesController.GetBone(selfAnim, pathArr[i]);
            bone.visible = isShow;
        }
    }

    //---------------------------------------------------------------------------------------------
    private static bool IsPartExist(SUITS_BONE_PART[] arrPart, SUITS_BONE_PART curPart)
    {
        foreach (var item in arrPart)
        {
            if (item == curPart)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Order matters. Images for the selected slots are gathered and applied through SetBone first,
    /// and then each selected slot gets its final transform and depth from the per-suit table. For
    /// slots not in arrPart, the entry in arrImages stays at the array's default value and the
    /// transforms are not touched here.
    /// </summary>
    public static void SetSuits(BoneAnimation selfAnim, SUITS_TYPE type, SUITS_BONE_PART[] arrPart)
    {
        string suitStr = GetSuitsStr(type);
        // Indexed by slot value, so arrImages[i] belongs to slot i; every image comes from the
        // suits atlas.
        BoneImagesStruct[] arrImages = new BoneImagesStruct[(int)SUITS_BONE_PART.COUNT];
        for (int i = 0; i < (int)SUITS_BONE_PART.COUNT; i++)
        {
            if (IsPartExist(arrPart, (SUITS_BONE_PART)i))
            {
                // Example: mage with item2 gives bone Suits_Item2 and image "mage" + "_item_2" =
                // "mage_item_2".
                arrImages[i] = new BoneImagesStruct(GetSuitsBoneStr((SUITS_BONE_PART)i),
                suitStr + GetSuitsPartStr(type, (SUITS_BONE_PART)i), TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.suits));

                // Before the images go on, each selected bone is reset to unit scale, zero
                // rotation and depth 0. The final loop then overwrites these values with the
                // suit's layout.
                GetSuitsBone(selfAnim, (SUITS_BONE_PART) i).boneTransform.localScale = Vector3.one;
                GetSuitsBone(selfAnim, (SUITS_BONE_PART)i).boneTransform.eulerAngles = Vector3.zero;
                SmoothMoviesController.UpdateBoneDepth(selfAnim, GetSuitsBoneStr((SUITS_BONE_PART)i), 0);
            }
        }

        // Applies all gathered image entries in one call through the base class.
        SetBone(selfAnim, arrImages);

        //--Set Position------------------------------------        
        Vector3[] arrPos = new Vector3[(int)SUITS_BONE_PART.COUNT];
        int[] arrDepth = new int[(int)SUITS_BONE_PART.COUNT];
        Vector3[] arrScale = new Vector3[(int)SUITS_BONE_PART.COUNT];
        Vector3[] arrRota = new Vector3[(int)SUITS_BONE_PART.COUNT];
        for (int i = 0; i < (int)SUITS_BONE_PART.COUNT; i++)
        {
            arrPos[i] = Vector3.zero;
            arrDepth[i] = 0;
            arrScale[i] = Vector3.one;
            arrRota[i] = Vector3.zero;
        }
        // Per-suit layout in the bone's local space. A negative X scale flips an image
        // horizontally, and depth values are passed unchanged to UpdateBoneDepth.
        switch (type)
        {
            case SUITS_TYPE.cowboy:
                {
                    // Cowboy's item1 and item2 sit at nearly mirrored X positions with the same Y
                    // and opposite X scale, showing the same "_item_1" image on both sides.
                    arrPos[(int)SUITS_BONE_PART.bottom] = new Vector3(6.756623f, 1263.489f, 0.0f);
                    arrPos[(int)SUITS_BONE_PART.top] = new Vector3(9.216287f, 175.1095f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.top] = 10;
                    arrPos[(int)SUITS_BONE_PART.item1] = new Vector3(-517.0512f, 281.5671f, 0.0f);
                    arrScale[(int)SUITS_BONE_PART.item1] = new Vector3(0.7f, 0.7f, 0.0f);
                    arrPos[(int)SUITS_BONE_PART.item2] = new Vector3(535.3815f, 281.5671f, 0.0f);
                    arrScale[(int)SUITS_BONE_PART.item2] = new Vector3(-0.7f, 0.7f, 0.0f);
                    arrPos[(int)SUITS_BONE_PART.item3] = new Vector3(32.26517f, 442.4938f, 0.0f);
                    arrDepth[(int)SUITS_BONE_PART.item3] = 1;
                }
                break;
            case SUITS_TYPE.gnome:
                {
                    arrPos[(int)SUITS_BONE_PART.bottom] = new Vector3(50.65769f, 1224.465f, 0f);

                    arrPos[(int)SUITS_BONE_PART.top] = new Vector3(4.499525f, 130.3002f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.top] = 10;

                    arrPos[(int)SUITS_BONE_PART.item1] = new Vector3(-360.9829f, 336.0876f, 0f);

                    arrPos[(int)SUITS_BONE_PART.item2] = new Vector3(10.48594f, 477.337f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.item2] = 19;

                    arrPos[(int)SUITS_BONE_PART.item3] = new Vector3(11.22607f, 357.0352f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.item3] = 2;
                }
                break;
            case SUITS_TYPE.injun:
                {
                    arrPos[(int)SUITS_BONE_PART.bottom] = new Vector3(0.1181412f, 1290.855f, 0.0f);
                    arrDepth[(int)SUITS_BONE_PART.bottom] = 10;

                    arrPos[(int)SUITS_BONE_PART.top] = new Vector3(8.648754f, 275.5233f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.top] = 10;

                    // Injun mirrors the other way, with the negative X scale on item1 and the
                    // positive one on item2.
                    arrPos[(int)SUITS_BONE_PART.item1] = new Vector3(-650.6751f, 860.588f, 0f);
                    arrScale[(int)SUITS_BONE_PART.item1] = new Vector3(-0.8f, 0.8f, 0f);
                    arrPos[(int)SUITS_BONE_PART.item2] = new Vector3(652.4304f, 858.5334f, 0f);
                    arrScale[(int)SUITS_BONE_PART.item2] = new Vector3(0.8f, 0.8f, 0f);

                    arrPos[(int)SUITS_BONE_PART.item3] = new Vector3(-613.8471f, 383.2802f, 0f);
                }
                break;
            case SUITS_TYPE.king:
                {
                    arrPos[(int)SUITS_BONE_PART.bottom] = new Vector3(12.09565f, 1382.552f, 0.0f);

                    arrPos[(int)SUITS_BONE_PART.top] = new Vector3(-1.503068f, 311.0546f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.top] = 10;

                    arrPos[(int)SUITS_BONE_PART.item1] = new Vector3(-470.6846f, 346.5912f, 0f);
                    arrScale[(int)SUITS_BONE_PART.item1] = new Vector3(0.7f, 0.7f, 0.0f);
                    arrPos[(int)SUITS_BONE_PART.item2] = new Vector3(485.0811f, 337.0753f, 0f);
                    arrScale[(int)SUITS_BONE_PART.item2] = new Vector3(0.7f, 0.7f, 0f);
                }
                break;
            case SUITS_TYPE.mage:
                {
                    arrPos[(int)SUITS_BONE_PART.bottom] = new Vector3(-3.878131f, 1354.038f, 0.0f);

                    arrPos[(int)SUITS_BONE_PART.top] = new Vector3(5.959333f, 292.3986f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.top] = 10;

                    arrPos[(int)SUITS_BONE_PART.item1] = new Vector3(641.0478f, 377.3544f, 0f);
                    arrScale[(int)SUITS_BONE_PART.item1] = new Vector3(0.8f, 0.8f, 0f);

                    arrPos[(int)SUITS_BONE_PART.item2] = new Vector3(-550.119f, 295.5185f, 0f);
                    arrScale[(int)SUITS_BONE_PART.item2] = new Vector3(0.8f, 0.8f, 0f);
                }
                break;
            case SUITS_TYPE.mexican:
                {
                    arrPos[(int)SUITS_BONE_PART.bottom] = new Vector3(11.38847f, 1296.788f, 0.0f);

                    arrPos[(int)SUITS_BONE_PART.top] = new Vector3(3.320929f, 355.7203f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.top] = 10;

                    arrPos[(int)SUITS_BONE_PART.item1] = new Vector3(-595.152f, 460.6046f, 0f);
                    arrScale[(int)SUITS_BONE_PART.item1] = new Vector3(0.8f, 0.8f, 0f);
                    // Rotation is in Euler degrees about Z, tilting the two items in opposite
                    // directions (-23.1 and 15.9).
                    arrRota[(int)SUITS_BONE_PART.item1] = new Vector3(0f, 0f, -23.1f);

                    arrPos[(int)SUITS_BONE_PART.item2] = new Vector3(611.772f, 456.9792f, 0f);
                    arrScale[(int)SUITS_BONE_PART.item2] = new Vector3(0.8f, 0.8f, 0f);
                    arrRota[(int)SUITS_BONE_PART.item2] = new Vector3(0f, 0f, 15.9f);
                }
                break;
            case SUITS_TYPE.pirat:
                {
                    // Pirat is the only suit that places item4, and its item3 and item4 also have
                    // their own image suffixes.
                    arrPos[(int)SUITS_BONE_PART.bottom] = new Vector3(8.640924f, 1217.109f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.bottom] = 1;

                    arrPos[(int)SUITS_BONE_PART.top] = new Vector3(8.512566f, 83.42799f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.top] = 1;

                    arrPos[(int)SUITS_BONE_PART.item1] = new Vector3(523.6415f, 443.028f, 0f);

                    arrPos[(int)SUITS_BONE_PART.item2] = new Vector3(-409.306f, 257.4694f, 0f);
                    arrRota[(int)SUITS_BONE_PART.item2] = new Vector3(0f, 0f, -9f);

                    arrPos[(int)SUITS_BONE_PART.item3] = new Vector3(121.6979f, 826.0239f, 0f);

                    arrPos[(int)SUITS_BONE_PART.item4] = new Vector3(2.610797f, 366.8396f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.item4] = 10;
                }
                break;
            case SUITS_TYPE.sailor:
                {
                    arrPos[(int)SUITS_BONE_PART.bottom] = new Vector3(8.640924f, 1135.369f, 0f);

                    arrPos[(int)SUITS_BONE_PART.top] = new Vector3(4.464142f, 289.8982f, 0f);
                    arrDepth[(int)SUITS_BONE_PART.top] = 1;

                    arrPos[(int)SUITS_BONE_PART.item1] = new Vector3(435.7827f, 235.7513f, 0f);

                    arrPos[(int)SUITS_BONE_PART.item2] = new Vector3(-557.9586f, 265.0206f, 0f);
                }
                break;
        }


        // Applies the table only to the selected slots. eulerAngles is set in world space, while
        // position and scale are local.
        for (int i = 0; i < (int)SUITS_BONE_PART.COUNT; i++)
        {
            if (IsPartExist(arrPart, (SUITS_BONE_PART)i))
            {
                AnimationBone bone = GetSuitsBone(selfAnim, (SUITS_BONE_PART)i);
                bone.boneTransform.localPosition = arrPos[i];
                bone.boneTransform.eulerAngles = arrRota[i];
                bone.boneTransform.localScale = arrScale[i];
                SmoothMoviesController.UpdateBoneDepth(selfAnim, GetSuitsBoneStr((SUITS_BONE_PART)i), arrDepth[i]);
            }
        }
    }

    /// <summary>
    /// Applies every slot, so each bone gets its suit image and layout, including slots the suit
    /// has no suffix for.
    /// </summary>
    public static void SetSuits(BoneAnimation selfAnim, SUITS_TYPE type)
    {
        SetSuits(selfAnim, type, new[] { SUITS_BONE_PART.top, SUITS_BONE_PART.bottom, SUITS_BONE_PART.item1, 
            SUITS_BONE_PART.item2, SUITS_BONE_PART.item3, SUITS_BONE_PART.item4 });
    }

    /// <summary>
    /// Uses the same name builders as SetSuits, so the rect belongs to the image SetSuits would put
    /// on that bone; the lookup itself is in the base class.
    /// </summary>
    public static Rect GetSuitsRect(BoneAnimation selfAnim, SUITS_TYPE suitType, SUITS_BONE_PART suitPart)
    {
        TextureAtlas targetAtlas = TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.suits);
        string strImage = GetFullSuitsStr(suitType, suitPart);
        string strBone = GetSuitsBoneStr(suitPart);

        return GetBoneTextureRect(selfAnim, strImage, strBone, targetAtlas);
    }

    public static int[] GetSubItemIdArray(int itemGroupID, Teeth_Skin_Sex.SEX_TYPE sexType)
    {
        return new[] { 1, 2 };
    }

    
}
