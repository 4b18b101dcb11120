/*
 * Names the voice lines in groups. Each group starts at an explicit value and the entries after it
 * count up by one; the groups never overlap, and ALL is 999999.
 */
using UnityEngine;

public enum VOICE_TYPE
{
	NONE = 0,
	MENU_HI = 1,
	MENU_ABC,

	TRUE = 100,
	FALSE,	

	HELLO = 110,

	SOUND = 120,
	MY_SOUND,
	MY_NUMBER,

	PAINT = 130,
	PAINT_READY,
	PAINT_LETTER,
	PAINT_NUMBER,

	REPEAT = 140,


	LETTER = 150,
	NUMBER,


	NEXT_LETTER = 160,
	NEXT_NUMBER = 170,

	ITEM_MOVE = 1000,
	PLAY = 1010,
	
	EAT = 1020,
	NO_EAT,
	NO_EAT_CACTUS,
	NO_EAT_TRASH,


	CATCH = 1030,
	CATCH_HE = 1040,
	CATCH_SHE,
	CATCH_HIM,
	CATCH_HER,


	/// <summary>
	/// CATCH_BAG to CATCH_WORM each have an explicit value, running from 1100 to 1110.
	/// </summary>
	CATCH_BAG = 1100,
	CATCH_BALL = 1101,
	CATCH_BURREL = 1102,
	CATCH_CHIKEN = 1103,
	CATCH_CLOUD = 1104,
	CATCH_LAMP = 1105,
	CATCH_MONKEY = 1106,
	CATCH_RABBIT = 1107,
	CATCH_TRASH = 1108,
	CATCH_WATER = 1109,
	CATCH_WORM = 1110,
	
	EAT_CATCH = 1120,

	FRUITS = 1130,

	HONEY = 1140,

	LATE_HEE = 1200,
	LATE_SHE = 1201,

	WHO = 1210,

	EAT_RIGHT_LETTER = 1300,

	CHOOSE = 1310,

	ALL = 999999
}
