/*
 * Holds inspector-set data for one composite item: sprites, skin type, group and subgroup ids, and
 * bone names.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;

public class Image_CompositeItems : MonoBehaviour 
{
  public SmoothMoves.Sprite[] spritesArr;
  public SKIN_TYPE skinType;
  public int groupId;
  public int subGroupId;
  public List<string> boneStrList;
}
