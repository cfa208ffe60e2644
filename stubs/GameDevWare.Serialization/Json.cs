// Replacement for GameDevWare.Serialization's Json class (not served on NuGet): the two calls
// SharedLib.Utils makes, handed on to System.Text.Json.
using System;
using System.IO;
using System.Text.Json;

namespace GameDevWare.Serialization
{
	/// <summary>
	/// JSON (de)serialization of objects to and from streams.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// Writes the value as JSON, using its runtime type.
		/// </summary>
		public static void Serialize(object value, Stream output)
		{
			if (value == null) throw new ArgumentNullException("value");
			JsonSerializer.Serialize(output, value, value.GetType());
		}

		/// <summary>
		/// Reads a value of the given type from the JSON in the stream.
		/// </summary>
		public static object Deserialize(Type objectType, Stream input)
		{
			return JsonSerializer.Deserialize(input, objectType);
		}
	}
}
