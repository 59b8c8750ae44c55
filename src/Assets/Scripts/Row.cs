/*
 * Serializable holder for an array of transforms, so it can be edited in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Row
{
	public Transform[] row;
}
