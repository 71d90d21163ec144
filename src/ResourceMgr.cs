/*
 * Caches prefabs and textures loaded by path from Resources, keyed by name and number, so each
 * path is loaded once. Prefabs come back as new instances, while textures come back as the shared
 * cached object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceMgr : SingleTon<ResourceMgr>
{
	Dictionary<string, GameObject> _Prefab = new Dictionary<string, GameObject>();

	Dictionary<string, Texture2D> _Textures = new Dictionary<string, Texture2D>(); 
	
	public GameObject GetPrefab(string _Type, string _SubType, int _Num)
	{
		// The key joins subtype, type and number, which is also the asset's file name inside the
		// Prefabs/{type} folder.
		string _key = string.Format("{1}{0}{2}", _Type, _SubType, _Num);
		string _Location = string.Format("Prefabs/{0}/{1}{0}{2}", _Type, _SubType, _Num);
		if(_Prefab.ContainsKey(_key) == false)
		{
			_Prefab.Add(_key, Resources.Load(_Location) as GameObject);
		}
		return GameObject.Instantiate(_Prefab[_key]);
	}

	public Texture2D GetTexture(string _Type, int _Num)
	{
		string _key = string.Format("{0}{1}", _Type, _Num);
		string _Location = string.Format("Textures/{0}/{0}{1}",_Type, _Num);
		if(_Textures.ContainsKey(_key) == false)
		{
			_Textures.Add(_Type+_Num, Resources.Load(_Location) as Texture2D);
		}
		return _Textures[_Type+_Num];
	}

}
