// Stand-in for the EZObjectPools plug-in (not available here): a pool of copies of one template.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
	public class EZObjectPool : MonoBehaviour
	{
		public GameObject Template;
		public int PoolSize;

		readonly List<GameObject> objects = new List<GameObject>();

		void Awake()
		{
			for (int i = 0; i < PoolSize; i++) objects.Add(MakeCopy());
		}

		GameObject MakeCopy()
		{
			GameObject copy = Instantiate(Template);
			copy.SetActive(false);
			copy.transform.SetParent(transform, false);
			return copy;
		}

		/// <summary>Places and activates an inactive copy; a new one is made when all are in use.</summary>
		public bool TryGetNextObject(Vector3 position, Quaternion rotation, out GameObject obj)
		{
			obj = objects.Find(o => o != null && !o.activeSelf);
			if (obj == null)
			{
				obj = MakeCopy();
				objects.Add(obj);
			}
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.SetActive(true);
			return true;
		}
	}
}
