// Stand-in for the Daldario account-binding (sign-in) service: Login answers through its callback with the
// member id and the account type. It binds nothing: every login comes back as a guest still to be bound
// ("PLAY"), unless a test's own call has set the type the service answers.
public static class DaldarioPlugin
{
	public delegate void OnBind(string member, string type);

	public static string answerType = "PLAY";
	static int members;

	public static void Login(string gameId, int languageIndex, bool showUI, OnBind callback)
	{
		if (callback != null) callback("guest" + (++members), answerType);
	}
}
