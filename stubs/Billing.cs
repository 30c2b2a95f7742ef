// Stand-in for the store's billing service: it connects, and answers every purchase unpaid.
public static class Billing
{
	/// <summary>
	/// Only a test sets this, to have purchases answered paid.
	/// </summary>
	public static bool answersPaidForTests;

	public static bool Connect()
	{
		return true;
	}

	public static bool Purchase(string sku)
	{
		return answersPaidForTests;
	}
}
