/*
 * Serializable containers for an array of translated words and an array of Vector3 sizes.
 */
using UnityEngine;
using System;

[Serializable]
public class TranslationsClass {
	public string[] words;

	public TranslationsClass(string[] strs){
		words = strs;
	}
}

[Serializable]
public class TranslationsSizesClass {
	public Vector3[] size;
}
