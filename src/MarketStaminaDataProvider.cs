/*
 * Builds a fixed catalogue of six stamina offers, each holding a name, an icon key, a price and a
 * stamina value, for display code to read.
 */
using System.Collections;
using UnityEngine;
using System.Security.Cryptography;

public class MarketStaminaData
{
	public string name;
	public string icon;
	public int price;
	public int value;
	public MarketStaminaData(string _name, string _icon, int _price, int _value)
	{
		name = _name;
		icon = _icon;
		price = _price;
		value = _value;
	}
}

public class MarketStaminaDataProvider : MonoBehaviour 
{
	/// <summary>
	/// Builds six new entries on every call, so a caller can edit what it gets back without
	/// affecting later calls; prices rise from 15 for 5 up to 500 for 200.
	/// </summary>
	public static ArrayList GetMarketStaminalistDatas()
	{
		MarketStaminaData one = new MarketStaminaData ("yiditili", "StaminaType1", 15, 5);
		MarketStaminaData two = new MarketStaminaData ("yifentili", "StaminaType2", 28, 10);
		MarketStaminaData three = new MarketStaminaData ("yiduitili", "StaminaType3", 55, 20);
		MarketStaminaData four = new MarketStaminaData ("yitongtili", "StaminaType4", 138, 50);
		MarketStaminaData five = new MarketStaminaData ("yixiangtili", "StaminaType5", 268, 100);
		MarketStaminaData six = new MarketStaminaData ("yixiangtili", "StaminaType6", 500, 200);
		// The ArrayList is untyped, so callers must cast each element back to MarketStaminaData.
		return new ArrayList (){ one, two, three, four, five, six };
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
