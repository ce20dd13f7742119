// Stand-in for TalkingData's TDGAVirtualCurrency: charge analytics, each call logged as one line.
using UnityEngine;

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		Debug.Log("TalkingData TDGAVirtualCurrency.OnChargeRequest(" + orderId + ", " + iapId + ", " + currencyAmount + ", " + currencyType + ", " + virtualCurrencyAmount + ", " + paymentType + ")");
	}

	public static void OnChargeSuccess(string orderId)
	{
		Debug.Log("TalkingData TDGAVirtualCurrency.OnChargeSuccess(" + orderId + ")");
	}
}
