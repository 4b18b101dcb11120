/*
 * On construction, picks one of four skin types at random and then a random sub-skin index for
 * that type.
 */
using System.Collections.Generic;
using UnityEngine;

public class Memory_SkinInfo
{
	public SKIN_TYPE skinType;
	public int iSubSkin;

	public Memory_SkinInfo()
	{
		List<SKIN_TYPE> list_SkinType = new List<SKIN_TYPE>();
		list_SkinType.Add(SKIN_TYPE.SUITS);
		list_SkinType.Add(SKIN_TYPE.VEGETABLES);
		list_SkinType.Add(SKIN_TYPE.FLOWERS);
		list_SkinType.Add(SKIN_TYPE.ANIMALS);

		skinType = list_SkinType[Random.Range(0, list_SkinType.Count)];

		switch (skinType)
		{
			case SKIN_TYPE.SUITS:
				// Unity's integer Random.Range excludes the maximum, so suits get 1 to 8 and the
				// other three types get 1 to 4.
				iSubSkin = Random.Range(1, 9);
				break;
			case SKIN_TYPE.VEGETABLES:
				iSubSkin = Random.Range(1, 5);
				break;
			case SKIN_TYPE.FLOWERS:
				iSubSkin = Random.Range(1, 5);
				break;
			case SKIN_TYPE.ANIMALS:
				iSubSkin = Random.Range(1, 5);
				break;
		}
	}
}
