/*
 * Names the sound effects in groups: emotion sounds start at 10, other effects at 100, and ALL is
 * 999999.
 */
using UnityEngine;


public enum SOUND_TYPE
{
	//emotions
	NONE = 0,
	EMOTION_NEUTRAL =10,
	EMOTION_NO,
	EMOTION_YES,

	BELL = 100,
	BUCKET,
	CLOTH,
	EAT,
	MICROB,
	STEP,
	TOOTH_CLEAN,
	STONE,
	BUBBLE,


	AHH,
	LAUGH,

	GUN,
	MOCKING,
	CLAPPING,

	ALL = 999999

}
