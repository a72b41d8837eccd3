/*
 * Carries one store product's id, price, title, description and currency symbol as strings.
 */
using UnityEngine;

//Data used to build the in-app puchase popup prompt
public class SolnoLioProductInfo
{
	public string Id;
	public string Price;
	public string Title;
	public string Description;
	public string CurrencySymbol;
}
