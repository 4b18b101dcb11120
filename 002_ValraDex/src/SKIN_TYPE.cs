/*
 * Names the skin categories after NONE = 0; COUNT is 9, one past DIRTY.
 */
using UnityEngine;


public enum SKIN_TYPE
{
	NONE = 0,

	FRUITS,
	VEGETABLES,
	FLOWERS,
	ANIMALS,
	SUITS,
	HAIRSTYLE,
	ACCESSORY,
	DIRTY,

	COUNT
}
