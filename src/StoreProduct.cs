using System;

/// <summary>
/// Store product metadata that round-trips through JSON under the same field names.
/// </summary>
public class StoreProduct : IJSONEncodable
{
	public string id;										// The String that identifies the product for payment.
	public StoreProductType type;							// The type of product (Consumable for an In-App purchase).
	
	public string title					= string.Empty;		// The name of the product, as you specified it in iTunes Connect.
	public string description			= string.Empty;		// The description provided in iTunes Connect.
	public string price					= string.Empty;		// The cost of the product in the local currency.
	public string currencySymbol		= string.Empty;		// The symbol for the currency of the product.
	public string currencyCode			= string.Empty;		// The ISO currency code for the product.
	public string formattedPrice		= string.Empty;		// The cost of the product formatted in the local currency.

	public StoreProduct() { }
	
	/// <summary>
	/// A product made with only an id is treated as consumable.
	/// </summary>
	public StoreProduct(string id) : this(id, StoreProductType.CONSUMABLE) { }
	
	public StoreProduct(string id, StoreProductType type)
	{
		this.id		= id;
		this.type	= type;
	}

	public void PopulateFromJSON(JSONWrapper json)
	{
		// Keys missing from the JSON keep the current values, so the string fields stay empty
		// rather than null.
		json.Get("id", ref id);
		// An absent or unreadable type keeps the one already set.
		type = json.GetEnum<StoreProductType>("type", type);
		json.Get("title", ref title);
		json.Get("description", ref description);
		json.Get("price", ref price);
		json.Get("currencySymbol", ref currencySymbol);
		json.Get("currencyCode", ref currencyCode);
		json.Get("formattedPrice", ref formattedPrice);
	}

	public string ConvertToJSON()
	{
		var json = new JSONWrapper();
		json.Put("id", id);
		// type is written as its enum name, the same form GetEnum reads back.
		json.Put("type", type.ToString());
		json.Put("title", title);
		json.Put("description", description);
		json.Put("price", price);
		json.Put("currencySymbol", currencySymbol);
		json.Put("currencyCode", currencyCode);
		json.Put("formattedPrice", formattedPrice);
		return json.ToString();
	}
}
