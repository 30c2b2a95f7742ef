// Stand-in for the Facebook sign-in service: it only keeps whether the player is signed in, and
// nothing leaves the machine. No screen of the game signs in: a run or a test calls LogIn.
public static class Facebook
{
	public static bool isLoggedIn { get; private set; }

	public static void LogIn()
	{
		isLoggedIn = true;
	}

	public static void LogOut()
	{
		isLoggedIn = false;
	}
}
