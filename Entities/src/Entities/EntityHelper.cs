namespace Entities
{
	/// <summary>
	/// Helpers shared by the entities. It has only static members and no serialized state; it is
	/// not a static class because the precompiled protobuf model names it as a parameter type.
	/// </summary>
	public class EntityHelper
	{
		/// <summary>
		/// Combines the integers of a composite key into one hash; the same integers in the same
		/// order always give the same hash.
		/// </summary>
		public static int GetHashOfIntegers(int[] integers)
		{
			unchecked
			{
				int hash = 17;
				for (int i = 0; i < integers.Length; i++)
				{
					hash = hash * 31 + integers[i];
				}
				return hash;
			}
		}
	}
}
