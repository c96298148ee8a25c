/*
 * Saves every PoolObject in the scene as a flat comma-separated list of five numbers per object
 * (id, x, y, scale x, scale y), and rebuilds a scene from such a list. SaveLevel and Clear both
 * refresh the object list through FindAllObjects first. LoadLevel clears the scene, maps prefabs
 * by id, then instantiates each record under this object.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Globalization;

public class LevelEditor : MonoBehaviour
{
	string savedLevel;
	public string SavedLevel { get { return savedLevel; } }

	public PoolObject[] Objects;
	/// <summary>
	/// LoadLevel fills this from Objects, so each prefab id must be below 100 or indexing throws.
	/// </summary>
	public PoolObject[] ObjectsByID = new PoolObject[100];
	List<PoolObject> objects = new List<PoolObject>();
	GameObject mounts;
	public bool ZeroZ = true;

	public void SaveLevel()
	{
		FindAllObjects();
		if (objects != null)
		{
			string s = string.Empty;
			foreach (var o in objects)
			{
				// Example: id 3 at (1.234, 2.5) with scale 1 adds "3,1.2,2.5,1,1,"; the invariant
				// culture keeps a dot as decimal mark so LoadLevel parses it back.
				s += o.id + "," + System.Math.Round(o.transform.position.x, 1).ToString(CultureInfo.InvariantCulture) + "," + System.Math.Round(o.transform.position.y, 1).ToString(CultureInfo.InvariantCulture) + "," + System.Math.Round(o.transform.localScale.x, 2).ToString(CultureInfo.InvariantCulture) + "," + System.Math.Round(o.transform.localScale.y, 2).ToString(CultureInfo.InvariantCulture) + ",";
			}
			// An empty scene leaves an empty string here.
			s = s.TrimEnd(',');
			savedLevel = s;
			print(savedLevel);
		}
	}
	public void Clear()
	{
		FindAllObjects();
		foreach (var o in objects)
		{
			if (o != null)
			{
				DestroyImmediate(o.gameObject);
			}
		}
	}
	public void LoadLevel(string level)
	{
		Clear();
		if (mounts == null)
		{
			mounts = new GameObject();
			mounts.transform.parent = transform;
			mounts.name = "_mounts";
		}
		foreach (var o in Objects)
		{
			ObjectsByID[o.id] = o;
		}
		// An empty string still yields one empty entry, which float.Parse rejects with an
		// exception.
		float[] buffer = level.Split(',').Select(e => float.Parse(e, CultureInfo.InvariantCulture)).ToArray();
		// Integer division drops any trailing values that do not fill a whole five-value record.
		int len = buffer.Length / 5;
		for (int i = 0; i < len; ++i)
		{
			var go = Instantiate(ObjectsByID[(int)buffer[i * 5]].gameObject, new Vector3(buffer[i * 5 + 1], buffer[i * 5 + 2], ZeroZ ? 0 : buffer[i * 5 + 2]), Quaternion.identity) as GameObject;
			go.transform.localScale = new Vector3(buffer[i * 5 + 3], buffer[i * 5 + 4], 1);
			go.transform.parent = transform;
			// Clone names keep the prefab name, so any prefab whose name contains "mount" is
			// grouped under the "_mounts" child.
			if (go.name.Contains("mount"))
			{
				go.transform.parent = mounts.transform;
			}
		}
	}

	public void FindAllObjects()
	{
		PoolObject[] buffer = FindObjectsOfType(typeof(PoolObject)) as PoolObject[];
		// Sorted by descending y, so saves list objects from the top of the level down.
		objects = buffer.OrderBy(o => o.transform.position.y).Reverse().ToList();
	}
}
