/*
 * Names the touch-test options, numbered from zero: none, collider, mesh, skinned mesh and
 * object-size getter.
 */
using UnityEngine;

public enum touchType
{
	touchTestBy_none,
	touchTestBy_collider,
	touchTestBy_mesh,
	touchTestBy_skinnedmesh,
	touchTestBy_objectSizeGetter,
}
