/*
 * Serializable holder for a texture array, so it can be edited in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Fun
{
	public Texture[] textures;
}
