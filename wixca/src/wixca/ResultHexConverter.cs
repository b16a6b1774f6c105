/*
 * Newtonsoft.Json converter for a class T that writes an ErrorCode property as hex text and reads
 * it back from hex or decimal. Writing walks the value's public properties by reflection into a
 * JObject, rewriting only ErrorCode. Reading loads the whole JSON object, then fills each writable
 * property of a new T from the token with the same name. A lone string is also accepted where a
 * string array is expected.
 */
using System;
using System.Globalization;
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace wixca
{
	public sealed class ResultHexConverter<T> : JsonConverter
		where T : class, new()
	{
		public override bool CanRead => true;

		public override bool CanWrite => true;

		public override bool CanConvert(Type objectType)
		{
			// Matches T exactly, so subtypes of T are not picked up by this converter.
			return objectType == typeof(T);
		}

		public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
		{
			if (value is null)
			{
				writer.WriteNull();
			}
			else
			{
				JObject json = new();
				foreach (PropertyInfo p in value.GetType().GetProperties())
				{
					object? v = p.GetValue(value);
					if (p.Name == "ErrorCode")
					{
						int n = 0;
						if (v is int a) n = a;
						else if (v is long b) n = (int)b;
						else if (v is short s) n = s;
						else if (v is byte bb) n = bb;
						else if (v is string text)
						{
							string digits = text;
							// Strips an optional 0x prefix and tries hex first: "0x1F" and "1F"
							// both give 31, and "10" gives 16, so decimal parsing only catches
							// text hex rejects, such as "-5".
							if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) digits = digits.Substring(2);
							if (!int.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out n))
							{
								int.TryParse(digits, NumberStyles.Integer, CultureInfo.InvariantCulture, out n);
							}
						}
						else if (v is not null)
						{
							try
							{
								n = Convert.ToInt32(v, CultureInfo.InvariantCulture);
							}
							catch { n = 0; }
						}
						// Written as hex text, negatives in two's complement: 31 becomes "0x1F",
						// -1 becomes "0xFFFFFFFF".
						json.Add("ErrorCode", $"0x{n:X}");
					}
					else
					{
						json.Add(p.Name, v is not null ? JToken.FromObject(v, serializer) : JValue.CreateNull());
					}
				}
				json.WriteTo(writer);
			}
		}

		public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null) return null;
			return ReadJsonInternal(reader, serializer, () => new T());
		}

		private static TResult ReadJsonInternal<TResult>(JsonReader reader, JsonSerializer serializer, Func<TResult> createInstance)
			where TResult : class
		{
			TResult t = createInstance();
			JObject? o = JObject.Load(reader);
			if (o is null) return t;
			foreach (PropertyInfo p in typeof(TResult).GetProperties())
			{
				if (!p.CanWrite) continue;
				JToken? token = o[p.Name];
				// A missing key is treated like an explicit null, so values set by T's constructor
				// are overwritten.
				if (token is null || token.Type == JTokenType.Null)
				{
					p.SetValue(t, null);
					continue;
				}
				if (p.Name == "ErrorCode")
				{
					if (p.PropertyType == typeof(int) || p.PropertyType == typeof(int?))
					{
						if (token.Type == JTokenType.Integer)
						{
							int code = token.ToObject<int>(serializer);
							p.SetValue(t, code);
							continue;
						}
						// Non-integer tokens use the same prefix strip and hex-then-decimal order
						// as writing, falling back to 0 when neither parses.
						string s = token.ToString();
						if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) s = s.Substring(2);
						int v;
						if (!int.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
						{
							if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) v = 0;
						}
						p.SetValue(t, v);
					}
					else p.SetValue(t, token.ToObject(p.PropertyType, serializer));
					continue;
				}
				if (p.PropertyType == typeof(string[]))
				{
					if (token.Type == JTokenType.Array)
					{
						p.SetValue(t, token.ToObject<string[]>(serializer));
					}
					else if (token.Type == JTokenType.String)
					{
						// A lone string becomes a one-element array, so "a" reads as ["a"].
						p.SetValue(t, new string[] { token.ToString() });
					}
					else
					{
						p.SetValue(t, token.ToObject(p.PropertyType, serializer));
					}
					continue;
				}
				p.SetValue(t, token.ToObject(p.PropertyType, serializer));
			}
			return t;
		}
	}
}
