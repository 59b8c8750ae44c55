// Stand-in for Google Play billing, which cannot be reached here: every purchase and restore answers
// not paid. Only a test's own call may set `paid`.
using UnityEngine;

public static class GooglePlayBilling
{
	public static bool paid;

	public static bool Purchase(string product)
	{
		MonoBehaviour.print("Google Play: purchase " + product + (paid ? " paid" : " not paid"));
		return paid;
	}

	public static bool Restore()
	{
		MonoBehaviour.print("Google Play: restore " + (paid ? "found the piggy bank" : "found nothing"));
		return paid;
	}
}
