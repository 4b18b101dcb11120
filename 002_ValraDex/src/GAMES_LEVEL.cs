/*
 * Names the game levels; COUNT is 10, the number of levels listed before it, and Menu comes after
 * COUNT.
 */
using UnityEngine;


public enum GAMES_LEVEL
{
	none = -1,


	FindItem,
	Clean,
	Trash,
	Beach,
	Suits,
	HillsKing,


	ExtraItem,
	Image,
	Pices,
	Memory,


	COUNT,
	Menu
}
