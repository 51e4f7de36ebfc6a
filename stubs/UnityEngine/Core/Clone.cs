// Stands in for the Unity engine's Instantiate: a deep copy of a hierarchy with references inside it remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class Cloner
	{
		internal readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
		readonly Dictionary<object, object> copied = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		readonly List<Component> sources = new List<Component>();
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal Transform CopyTree(Transform src, Transform parent)
		{
			GameObject from = src.gameObject;
			GameObject go = new GameObject(from.name, src is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = from.tag;
			go.layer = from.layer;
			go.activeFlag = from.activeFlag;
			Transform t = go.transform;
			t.localPosition = src.localPosition;
			t.localScale = src.localScale;
			t.localRotation = src.localRotation;
			if (src is RectTransform r) ((RectTransform)t).sizeDelta = r.sizeDelta;
			if (parent != null) { t.parentRef = parent; parent.children.Add(t); }
			map[from] = go;
			map[src] = t;
			foreach (Component c in from.components)
			{
				if (c is Transform) continue;
				Component copy = go.Attach(c.GetType());
				if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
				map[c] = copy;
				sources.Add(c);
			}
			foreach (Transform child in src.children) CopyTree(child, t);
			return t;
		}

		internal void CopyFields()
		{
			foreach (Component c in sources)
			{
				Component copy = (Component)map[c];
				// Copies every instance field of the script, private and non-serialized ones
				// included, while Unity's Instantiate copies only serialized fields and leaves the
				// rest at their constructor values.
				for (Type t = c.GetType(); !IsEngineBase(t); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Fields))
						f.SetValue(copy, Copy(f.GetValue(c)));
			}
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object);
		}

		Object Remap(Object o)
		{
			Object r;
			return o != null && map.TryGetValue(o, out r) ? r : o;
		}

		object Copy(object v)
		{
			if (v == null) return null;
			if (v is Object o) return Remap(o);
			if (v is ICloneableStandIn cs) return cs.CloneFor(Remap);
			Type type = v.GetType();
			if (type.IsValueType || v is string || v is Delegate) return v;
			object done;
			if (copied.TryGetValue(v, out done)) return done;
			if (v is Array a)
			{
				Array arr = Array.CreateInstance(type.GetElementType(), a.Length);
				copied[v] = arr;
				for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i)), i);
				return arr;
			}
			if (type.IsGenericType)
			{
				Type def = type.GetGenericTypeDefinition();
				// Dictionaries and hash sets are deep-copied here, though Unity does not serialize
				// them and its clone would get only the field initializers.
				if (def == typeof(List<>) || def == typeof(HashSet<>) || def == typeof(Dictionary<,>))
				{
					object coll = Activator.CreateInstance(type);
					copied[v] = coll;
					if (v is IDictionary d)
						foreach (DictionaryEntry e in d) ((IDictionary)coll).Add(Copy(e.Key), Copy(e.Value));
					else
					{
						MethodInfo add = type.GetMethod("Add");
						foreach (object e in (IEnumerable)v) add.Invoke(coll, new[] { Copy(e) });
					}
					return coll;
				}
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
			{
				object copy = memberwiseClone.Invoke(v, null);
				copied[v] = copy;
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Fields))
						f.SetValue(copy, Copy(f.GetValue(v)));
				return copy;
			}
			return v;
		}
	}
}
