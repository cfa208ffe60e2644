/*
 * Wraps one added, changed or deleted object with its state and runtime type name.
 */
namespace SharedLib.RequestResults
{
    public enum ChangedObjectState
    {
        Added,
        Changed,
        Deleted
    }

    public class ChangedObject
    {
        public ChangedObject(ChangedObjectState state, object notNullValue)
        {
            this.Value = notNullValue;
            this.State = state;
            // Throws NullReferenceException if notNullValue is null, and Name gives the short type
            // name without its namespace.
            this.TypeName = this.Value.GetType().Name;
        }

        [HasValueForSerialization()]
        public object Value { get; private set; }
        public string TypeName { get; private set; }
        public ChangedObjectState State { get; private set; }
    }
}
