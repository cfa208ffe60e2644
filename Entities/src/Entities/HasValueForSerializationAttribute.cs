using System;

namespace Entities
{
	/// <summary>
	/// Marks a property or public field whose type is not a value type, string or array so that it
	/// is still mapped into the protobuf model.
	/// </summary>
	public class HasValueForSerializationAttribute : Attribute
	{
		public HasValueForSerializationAttribute()
		{
		}
	}
}
