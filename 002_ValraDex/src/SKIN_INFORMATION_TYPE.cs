/*
 * Names the kinds of skin detail, numbered from zero in the order listed.
 */
using UnityEngine;

public enum SKIN_INFORMATION_TYPE
{
	//описание кожи:
	teeth,
	sex, 
	emotion,
	vegetables,
	fruits,
	flowers,
	hairstyle,
	animals,
	suits,
	accessory,
	dirty,
	beach_skin,
	beach_parts,
}
