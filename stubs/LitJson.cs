// Stand-in for LitJson (JsonMapper, JsonData): the parsing is handed on to Newtonsoft.Json. As LitJson does,
// a missing key throws KeyNotFoundException, a JSON null comes back as a null reference, an object enumerates
// as KeyValuePair<string, JsonData> and is an IDictionary, and ToString of a scalar is its value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public enum JsonType { None, Object, Array, String, Int, Long, Double, Boolean }

	public class JsonData : IDictionary, IEquatable<JsonData>
	{
		readonly JsonType type;
		readonly object scalar;
		readonly List<JsonData> list;
		readonly Dictionary<string, JsonData> map;

		internal JsonData(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					type = JsonType.Object;
					map = new Dictionary<string, JsonData>();
					foreach (JProperty p in ((JObject)token).Properties()) map[p.Name] = From(p.Value);
					break;
				case JTokenType.Array:
					type = JsonType.Array;
					list = token.Select(From).ToList();
					break;
				case JTokenType.Integer:
					long l = token.Value<long>();
					type = l >= int.MinValue && l <= int.MaxValue ? JsonType.Int : JsonType.Long;
					scalar = type == JsonType.Int ? (object)(int)l : l;
					break;
				case JTokenType.Float: type = JsonType.Double; scalar = token.Value<double>(); break;
				case JTokenType.Boolean: type = JsonType.Boolean; scalar = token.Value<bool>(); break;
				default: type = JsonType.String; scalar = token.ToString(); break;
			}
		}

		static JsonData From(JToken token) { return token.Type == JTokenType.Null ? null : new JsonData(token); }

		public JsonType GetJsonType() { return type; }

		public int Count
		{
			get
			{
				if (map != null) return map.Count;
				if (list != null) return list.Count;
				throw new InvalidOperationException("Instance of JsonData is not a collection");
			}
		}

		/// <summary>
		/// This stub's indexers only read, and JsonData has no public constructor here; LitJson's
		/// indexers can also set a value, and LitJson has public constructors for building a
		/// JsonData by hand.
		/// </summary>
		public JsonData this[string key]
		{
			get { return Map[key]; }
		}

		public JsonData this[int index]
		{
			get
			{
				if (list != null) return list[index];
				return Map.Values.ElementAt(index);
			}
		}

		Dictionary<string, JsonData> Map
		{
			get
			{
				if (map == null) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
				return map;
			}
		}

		public override string ToString()
		{
			switch (type)
			{
				case JsonType.Object: return "JsonData object";
				case JsonType.Array: return "JsonData array";
				default: return scalar.ToString();
			}
		}

		public string ToJson() { return JsonConvert.SerializeObject(Plain()); }

		internal object Plain()
		{
			if (map != null) return map.ToDictionary(p => p.Key, p => p.Value == null ? null : p.Value.Plain());
			if (list != null) return list.Select(v => v == null ? null : v.Plain()).ToList();
			return scalar;
		}

		public bool Equals(JsonData other)
		{
			if (ReferenceEquals(other, null) || other.type != type) return false;
			if (map != null) return map.Count == other.map.Count && map.All(p => other.map.ContainsKey(p.Key) && Equals(p.Value, other.map[p.Key]));
			if (list != null) return list.SequenceEqual(other.list);
			return scalar.Equals(other.scalar);
		}

		// IEnumerable: an object gives KeyValuePair<string, JsonData>, an array its elements.
		IEnumerator IEnumerable.GetEnumerator() { return Items().GetEnumerator(); }
		public IEnumerator GetEnumerator() { return Items().GetEnumerator(); }
		IEnumerable Items()
		{
			if (map != null) return map;
			if (list != null) return list;
			throw new InvalidOperationException("Instance of JsonData is not a collection");
		}

		// IDictionary, for objects only
		bool IDictionary.Contains(object key) { return Map.ContainsKey((string)key); }
		/// <summary>
		/// In this stub the IDictionary side is read-only: setting by key, Add, Clear and Remove
		/// throw NotSupportedException and IsReadOnly is true, while LitJson's JsonData accepts
		/// these changes.
		/// </summary>
		object IDictionary.this[object key] { get { return Map[(string)key]; } set { throw new NotSupportedException(); } }
		ICollection IDictionary.Keys { get { return Map.Keys; } }
		ICollection IDictionary.Values { get { return Map.Values; } }
		bool IDictionary.IsFixedSize { get { return false; } }
		bool IDictionary.IsReadOnly { get { return true; } }
		void IDictionary.Add(object key, object value) { throw new NotSupportedException(); }
		void IDictionary.Clear() { throw new NotSupportedException(); }
		void IDictionary.Remove(object key) { throw new NotSupportedException(); }
		IDictionaryEnumerator IDictionary.GetEnumerator() { return ((IDictionary)Map).GetEnumerator(); }
		int ICollection.Count { get { return Count; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)Map).CopyTo(array, index); }
	}

	public static class JsonMapper
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double };

		public static JsonData ToObject(string json)
		{
			JsonReader reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double };
			JToken token = JToken.ReadFrom(reader);
			return token.Type == JTokenType.Null ? null : new JsonData(token);
		}

		public static T ToObject<T>(string json)
		{
			if (typeof(T) == typeof(JsonData)) return (T)(object)ToObject(json);
			return JsonConvert.DeserializeObject<T>(json, settings);
		}

		public static string ToJson(object obj)
		{
			JsonData data = obj as JsonData;
			return data != null ? data.ToJson() : JsonConvert.SerializeObject(obj, settings);
		}
	}
}
