/*
 * Pairs a renderer's object with the lightmap scale/offset vector that sceneManager applies to it.
 */
using System;
using UnityEngine;

[Serializable]
public class myLightMapData
{
	public GameObject prob;

	public Vector4 tOfset;
}
