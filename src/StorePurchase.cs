/// <summary>
/// A purchase from a store backend, with its receipt and the outcome of the receipt's validation.
/// </summary>
public interface StorePurchase : IJSONEntity
{
	StoreProduct product { get; }
	string rawReceipt { get; }
	bool isValid { get; }

	/// <summary>
	/// The same for every delivery of one purchase, so a replayed receipt can be told apart.
	/// </summary>
	string GenerateUniqueHash();

	/// <summary>
	/// Takes the validation server's answer; forceSuccess accepts the purchase whatever it says.
	/// </summary>
	void SetReceiptValidationReponse(JSONWrapper json, bool forceSuccess);
}
