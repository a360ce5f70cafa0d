using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Resource.Load results are cached per path for the life of the app; instances are not cached.
/// </summary>
public class AlnotixTools {
	
	private static Dictionary<string,Object> prefabList = null;
	
	/// <summary>
	/// Loads the prefab.
	/// </summary>
	/// <returns>
	/// The prefab.
	/// </returns>
	/// <param name='path'>
	/// Path.
	/// </param>
	public static GameObject loadPrefab(string path)
	{
		return loadPrefab(path,null);
	}
	
	/// <summary>
	/// Loads the prefab.
	/// </summary>
	/// <returns>
	/// The prefab.
	/// </returns>
	/// <param name='path'>
	/// Path.
	/// </param>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	public static GameObject loadPrefab(string path,GameObject parent)
	{
		return loadPrefab(path,parent,Vector3.zero);
	}
	
	/// <summary>
	/// Loads the prefab.
	/// </summary>
	/// <returns>
	/// The prefab.
	/// </returns>
	/// <param name='path'>
	/// Path.
	/// </param>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	/// <param name='localPos'>
	/// Local position.
	/// </param>
	public static GameObject loadPrefab(string path,GameObject parent,Vector3 localPos)
	{
		return loadPrefab(path,parent,localPos,Vector3.one);
	}
	
	/// <summary>
	/// Loads the prefab.
	/// </summary>
	/// <returns>
	/// The prefab.
	/// </returns>
	/// <param name='path'>
	/// Path.
	/// </param>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	/// <param name='localPos'>
	/// Local position.
	/// </param>
	/// <param name='localScale'>
	/// Local scale.
	/// </param>
	public static GameObject loadPrefab(string path,GameObject parent,Vector3 localPos,Vector3 localScale)
	{
		if(prefabList == null){prefabList = new Dictionary<string, Object>();}
		if(!prefabList.ContainsKey(path) || prefabList[path] == null)
		{
			// A failed load is tried again on the next call, and this call returns null.
			prefabList[path] = Resources.Load(path);
			if(prefabList[path] == null){return null;}
		}
		GameObject instance = Object.Instantiate(prefabList[path]) as GameObject;
		
		// Parenting, position, scale and layer apply only when a parent is given; without one the
		// instance keeps the prefab's own transform.
		if(instance != null && parent != null)
		{
			Transform t = instance.transform;
			t.parent = parent.transform;
			t.localPosition = localPos;
			t.localScale = localScale;
			instance.layer = parent.layer;
		}
		return instance;
	}
}
