// Stands in for the CloningExtension library's NonSerialiazableTypeSurrogateSelector: a surrogate
// selector that lets BinaryFormatter write and read objects of types not marked [Serializable] by
// their instance fields (base types' too); other types go on to the next selector in the chain.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

#pragma warning disable SYSLIB0050

namespace CloningExtension
{
	public class NonSerialiazableTypeSurrogateSelector : ISurrogateSelector, ISerializationSurrogate
	{
		ISurrogateSelector next;

		public void ChainSelector (ISurrogateSelector selector)
		{
			next = selector;
		}

		public ISurrogateSelector GetNextSelector ()
		{
			return next;
		}

		public ISerializationSurrogate GetSurrogate (Type type, StreamingContext context, out ISurrogateSelector selector)
		{
			if (!type.IsSerializable) {
				selector = this;
				return this;
			}
			if (next != null)
				return next.GetSurrogate (type, context, out selector);
			selector = null;
			return null;
		}

		public void GetObjectData (object obj, SerializationInfo info, StreamingContext context)
		{
			foreach (FieldInfo field in Fields (obj.GetType ()))
				info.AddValue (Name (field), field.GetValue (obj), field.FieldType);
		}

		public object SetObjectData (object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			foreach (FieldInfo field in Fields (obj.GetType ()))
				field.SetValue (obj, info.GetValue (Name (field), field.FieldType));
			return obj;
		}

		static IEnumerable<FieldInfo> Fields (Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return field;
		}

		static string Name (FieldInfo field)
		{
			return field.DeclaringType.FullName + "." + field.Name;
		}
	}
}
