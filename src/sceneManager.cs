/*
 * Switches baked lighting between car setups. Each SetCarNN gives every listed renderer its stored
 * lightmap scale/offset and lightmap index 0, then replaces the far texture in lightmap slot 0.
 * SetCar01 and SetCar02 also show their own car object and hide the other. Start applies car 01 at
 * once and queues timed switches.
 */
using System.Collections.Generic;
using UnityEngine;

public class sceneManager : MonoBehaviour
{
	/// <summary>
	/// Lists, lightmap textures and objects pair up by number; each list holds the renderers baked
	/// into that car's lightmap.
	/// </summary>
	public List<myLightMapData> car01;
	public List<myLightMapData> car02;
	
	public List<myLightMapData> car03;
	public List<myLightMapData> car04;
	
	public List<myLightMapData> car05;
	public List<myLightMapData> car06;
	
	public Texture2D car01_lightmap;
	public Texture2D car02_lightmap;
	
	public Texture2D car03_lightmap;
	public Texture2D car04_lightmap;
	
	public Texture2D car05_lightmap;
	public Texture2D car06_lightmap;
	
	public GameObject car01_obj;
	public GameObject car02_obj;
	public GameObject car03_obj;
	public GameObject car04_obj;
	public GameObject car05_obj;
	public GameObject car06_obj;
	
	void Start()
	{
		this.SetCar01();
		// Timeline from Start: car01 at 0 s, car02 at 5 s, car01 at 10 s and car02 at 15 s, after
		// which car02 stays.
		Invoke("SetCar02",5f);
		Invoke("SetCar01",10f);
		Invoke("SetCar02",15f);

	}
	
	void Update()
	{
		
	}
	
	private void SetCar01()
	{
		for (int i = 0; i != this.car01.Count; i++)
		{
			// Vector4 with scale in x,y and offset in z,w locating this renderer inside the
			// lightmap texture.
			this.car01[i].prob.GetComponent<MeshRenderer>().lightmapTilingOffset = this.car01[i].tOfset;
			// Index 0 points the renderer at the lightmap slot replaced below.
			this.car01[i].prob.GetComponent<MeshRenderer>().lightmapIndex = 0;
		}
		// The array throws if no lightmaps are loaded; after slot 0 is edited it must be assigned
		// back for Unity to apply it.
		LightmapData[] array = LightmapSettings.lightmaps;
		array[0].lightmapFar = car01_lightmap;
		LightmapSettings.lightmaps = array;
		car01_obj.SetActive(true);
		car02_obj.SetActive(false);
	}

	private void SetCar02()
	{
		for (int i = 0; i != this.car02.Count; i++)
		{
			this.car02[i].prob.GetComponent<MeshRenderer>().lightmapTilingOffset = this.car02[i].tOfset;
			this.car02[i].prob.GetComponent<MeshRenderer>().lightmapIndex = 0;
		}
		LightmapData[] array = LightmapSettings.lightmaps;
		array[0].lightmapFar = car02_lightmap;
		LightmapSettings.lightmaps = array;
		

		car01_obj.SetActive(false);
		car02_obj.SetActive(true);
	}
	
	private void SetCar03()
	{
		// Same steps as SetCar01 in the opposite order, without toggling any car object.
		LightmapData[] array = LightmapSettings.lightmaps;
		array[0].lightmapFar = car03_lightmap;
		LightmapSettings.lightmaps = array;
		for (int i = 0; i != this.car03.Count; i++)
		{
			this.car03[i].prob.GetComponent<MeshRenderer>().lightmapTilingOffset = this.car03[i].tOfset;
			this.car03[i].prob.GetComponent<MeshRenderer>().lightmapIndex = 0;
		}
	}
	
	private void SetCar04()
	{
		LightmapData[] array = LightmapSettings.lightmaps;
		array[0].lightmapFar = car04_lightmap;
		LightmapSettings.lightmaps = array;
		for (int i = 0; i != this.car04.Count; i++)
		{
			this.car04[i].prob.GetComponent<MeshRenderer>().lightmapTilingOffset = this.car04[i].tOfset;
			this.car04[i].prob.GetComponent<MeshRenderer>().lightmapIndex = 0;
		}
	}
	
	private void SetCar05()
	{
		LightmapData[] array = LightmapSettings.lightmaps;
		array[0].lightmapFar = car05_lightmap;
		LightmapSettings.lightmaps = array;
		for (int i = 0; i != this.car05.Count; i++)
		{
			this.car05[i].prob.GetComponent<MeshRenderer>().lightmapTilingOffset = this.car05[i].tOfset;
			this.car05[i].prob.GetComponent<MeshRenderer>().lightmapIndex = 0;
		}
	}
	
	private void SetCar06()
	{
		LightmapData[] array = LightmapSettings.lightmaps;
		array[0].lightmapFar = car06_lightmap;
		LightmapSettings.lightmaps = array;
		for (int i = 0; i != this.car06.Count; i++)
		{
			this.car06[i].prob.GetComponent<MeshRenderer>().lightmapTilingOffset = this.car06[i].tOfset;
			this.car06[i].prob.GetComponent<MeshRenderer>().lightmapIndex = 0;
		}
	}
}
