using Xunit;

namespace TestSupport
{
	/// <summary>
	/// Tests that change process-wide static state (the ProtobufSerializer type model,
	/// SharedTime.OffsetSec) join this collection. It runs on its own, after the parallel
	/// collections, so no other test sees the state while it is changed.
	/// </summary>
	[CollectionDefinition(Name, DisableParallelization = true)]
	public class SharedStateCollection
	{
		public const string Name = "Shared static state";
	}
}
