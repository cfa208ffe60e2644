// Plain stand-in for the Xsolla payments Unity SDK: a billing stand-in whose payment form never
// reports paid; every form ends as cancelled by the player. Only the members Shop uses.
using System;
using UnityEngine;

namespace Xsolla
{
	/// <summary>
	/// Opens the payment form for a payment token.
	/// </summary>
	public class XsollaSDK : MonoBehaviour
	{
		/// <summary>
		/// No payment goes through: actionError is called at once with Source.CANCEL, as when the
		/// player closes the form without paying; actionOk is never called.
		/// </summary>
		public void CreatePaymentForm(string token, Action<XsollaResult> actionOk, Action<XsollaError> actionError)
		{
			if (actionError != null)
			{
				actionError(new XsollaError { errorSource = XsollaError.Source.CANCEL });
			}
		}
	}

	/// <summary>
	/// Why a payment form ended without payment.
	/// </summary>
	public class XsollaError
	{
		public enum Source
		{
			CANCEL = 0
		}

		public Source errorSource { get; set; }
	}

	/// <summary>
	/// A completed payment; the stand-in never produces one.
	/// </summary>
	public class XsollaResult
	{
	}
}
