// Stand-in for the app store's in-app purchases, which can't be reached here. It says whether the
// device allows payments and answers every purchase or restore unpaid. Only the tests can make it
// answer paid or refuse payments: those settings are internal, open to the test assembly alone.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

public static class AppStore
{
	internal static bool answerPaid;
	internal static bool paymentsAllowed = true;
	internal static List<string> asked = new List<string>();

	public static bool canMakePayments { get { return paymentsAllowed; } }

	/// Whether the product was paid for.
	public static bool Purchase(string productId)
	{
		asked.Add("purchase " + productId);
		return answerPaid;
	}

	/// Whether an earlier purchase of the product was found.
	public static bool Restore(string productId)
	{
		asked.Add("restore " + productId);
		return answerPaid;
	}
}
