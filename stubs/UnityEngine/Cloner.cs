// Stands in for the game engine: Instantiate, a copy of an object tree. Serialized fields (public ones and
// [SerializeField] ones) are copied; references into the copied tree point at the copies.
#pragma warning disable SYSLIB0050 // [Serializable] and [NonSerialized] are how the engine decides what to copy
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Tuple<Vector3, Quaternion> placement)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if ((object)source == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			EngineHost.BeginBuild();
			GameObject root;
			try
			{
				List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
				root = CopyTree(source, map, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
				root.name = source.name + "(Clone)";
				if ((object)parent != null)
				{
					root.m_transform.SetParent(parent, false);
					if (worldSpace && placement == null)
					{
						root.m_transform.position = source.m_transform.position;
						root.m_transform.rotation = source.m_transform.rotation;
					}
				}
				if (placement != null)
				{
					root.m_transform.position = placement.Item1;
					root.m_transform.rotation = placement.Item2;
				}
			}
			finally
			{
				EngineHost.EndBuild();
			}
			return (Object)map[original];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = source.m_transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			copy.m_activeSelf = source.m_activeSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.m_transform] = copy.m_transform;
			pairs.Add(new KeyValuePair<Component, Component>(source.m_transform, copy.m_transform));
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component cc = EngineHost.CreateComponent(copy, c.GetType());
				if (c is Behaviour b) ((Behaviour)cc).m_enabled = b.m_enabled;
				copy.m_components.Add(cc);
				EngineHost.ComponentAdded(cc);
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in source.m_transform.m_children)
			{
				GameObject childCopy = CopyTree(child.m_gameObject, map, pairs);
				childCopy.m_transform.m_parent = copy.m_transform;
				copy.m_transform.m_children.Add(childCopy.m_transform);
				childCopy.m_scene = null;
			}
			return copy;
		}

		// As after the engine reads a script's saved fields: no serialized string, array, list or
		// serializable class is left null.
		internal static void InitSerializedDefaults(object target, int depth = 0)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				if (f.GetValue(target) != null || f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
				Type type = f.FieldType;
				object value = null;
				if (type == typeof(string)) value = "";
				else if (type.IsArray && type.GetArrayRank() == 1) value = Array.CreateInstance(type.GetElementType(), 0);
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(type);
				else if (!type.IsAbstract && !type.IsInterface && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
					&& (type.Attributes & TypeAttributes.Serializable) != 0 && !type.ContainsGenericParameters
					&& type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				{
					value = Activator.CreateInstance(type, true);
					InitSerializedDefaults(value, depth + 1);
				}
				if (value != null) f.SetValue(target, value);
			}
		}

		private static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			if (s_fields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				// The stand-in's own components keep their settings in auto-properties.
				bool standIn = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (f.IsDefined(typeof(CompilerGeneratedAttribute), false))
					{
						if (standIn) list.Add(f);
					}
					else if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
				}
			}
			s_fields[type] = list;
			return list;
		}

		private static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(source.GetType()))
			{
				if (TryCopy(f.GetValue(source), f.FieldType, map, 0, out object value)) f.SetValue(target, value);
			}
		}

		// false: a value the engine does not serialize (the copy keeps what its constructor gave it).
		private static bool TryCopy(object value, Type declared, Dictionary<object, object> map, int depth, out object result)
		{
			result = value;
			if (typeof(Delegate).IsAssignableFrom(declared) || depth > 10) return false;
			if (value == null) return true;
			if (value is Object o)
			{
				if (map.TryGetValue(o, out object mapped)) result = mapped;
				return true;
			}
			// The runtime type is copied, so a derived instance in a field declared as its base
			// class stays derived. Without [SerializeReference], the engine's serializer writes
			// such a field as the declared type.
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string) return true;
			if (type.IsValueType) return (type.Attributes & TypeAttributes.Serializable) != 0 || type.Namespace == "UnityEngine";
			if (value is Array array)
			{
				Type element = type.GetElementType();
				Array copy = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					if (TryCopy(array.GetValue(i), element, map, depth + 1, out object item)) copy.SetValue(item, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)value)
				{
					copy.Add(TryCopy(e, element, map, depth + 1, out object item) ? item : null);
				}
				result = copy;
				return true;
			}
			if ((type.Attributes & TypeAttributes.Serializable) == 0 || typeof(IEnumerable).IsAssignableFrom(type)) return false;
			object instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			foreach (FieldInfo f in SerializedFields(type))
			{
				if (TryCopy(f.GetValue(value), f.FieldType, map, depth + 1, out object fv)) f.SetValue(instance, fv);
			}
			result = instance;
			return true;
		}
	}
}
