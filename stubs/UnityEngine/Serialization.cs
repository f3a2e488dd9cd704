// Stand-in for the Unity engine (not rebuilt): what its serializer does for the scripts. Inspector
// fields start filled (no null events, lists or strings), and Instantiate copies a whole object
// tree with its components' inspector fields, pointing references inside the tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Fields finds and caches each type's kept fields; Cloner builds the whole copied tree first,
	/// mapping each original object, transform and component to its copy, and only then copies
	/// component fields, so TryCopy can point any reference into the tree at its copy.
	/// </summary>
	internal static class Serialization
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>The fields Unity keeps: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
		public static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) fields.Add(f);
				}
			}
			return fieldCache[type] = fields.ToArray();
		}

		static bool IsSerializableClass(Type type)
		{
			return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type)
				&& !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
		}

		public static void FillDefaults(object target, int depth = 0)
		{
			// Nesting stops after five levels here; Unity's serializer goes ten deep.
			if (depth > 4) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (f.GetValue(target) != null) continue;
				Type type = f.FieldType;
				if (type == typeof(string)) f.SetValue(target, "");
				else if (type.IsArray) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(type));
				else if (IsSerializableClass(type))
				{
					object value = Activator.CreateInstance(type);
					FillDefaults(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}

		public static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(source.GetType()))
			{
				if (TryCopy(f.GetValue(source), f.FieldType, map, out object value)) f.SetValue(target, value);
			}
		}

		static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			if (value == null || value is string || type.IsPrimitive || type.IsEnum) return true;
			if (value is Object o)
			{
				if (map.TryGetValue(o, out Object mapped)) copy = mapped;
				return true;
			}
			// Any struct is copied here with its references remapped; Unity keeps a custom struct
			// only when it is marked Serializable.
			if (type.IsValueType)
			{
				CopyFields(value, value, map);
				return true;
			}
			if (type.IsArray)
			{
				Array array = (Array)value;
				Type element = type.GetElementType();
				Array result = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++)
					if (TryCopy(array.GetValue(i), element, map, out object item)) result.SetValue(item, i);
				copy = result;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				IList result = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					if (TryCopy(item, element, map, out object itemCopy)) result.Add(itemCopy);
				copy = result;
				return true;
			}
			if (IsSerializableClass(type))
			{
				object result = Activator.CreateInstance(type);
				CopyFields(value, result, map);
				copy = result;
				return true;
			}
			return false;
		}
	}

	internal static class Cloner
	{
		public static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = Host.loading;
			Host.loading = true;
			GameObject copy;
			try
			{
				copy = CopyTree(original, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) Serialization.CopyFields(pair.Key, pair.Value, map);
				copy.name = original.name + "(Clone)";
				copy.transform.localPosition = position;
				copy.transform.localRotation = rotation;
			}
			finally
			{
				Host.loading = wasLoading;
			}
			if (!Host.loading) Lifecycle.Activate(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActive(source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.Attach(c.GetType());
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}
	}
}
