/*
 * Names the music tracks: MUSIC_1 to MUSIC_4 take 10 to 13, and ALL is set apart at 999999.
 */
using UnityEngine;


public enum MUSIC_TYPE
{
	NONE = 0,

	MAIN_MENU = 1,

	MUSIC_1 = 10,
	MUSIC_2,
	MUSIC_3,
	MUSIC_4,


	ALL = 999999


}
