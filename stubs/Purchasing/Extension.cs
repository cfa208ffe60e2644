// Plain stand-in for Unity IAP (UnityEngine.Purchasing.Extension): the module types that
// StandardPurchasingModule needs. A billing stand-in: its store answers every purchase unpaid.
namespace UnityEngine.Purchasing.Extension
{
	/// <summary>
	/// A store module handed to ConfigurationBuilder.Instance.
	/// </summary>
	public interface IPurchasingModule
	{
	}

	/// <summary>
	/// Base of the store modules.
	/// </summary>
	public abstract class AbstractPurchasingModule : IPurchasingModule
	{
	}
}
