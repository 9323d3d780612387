/// <summary>
/// FacebookManager IFaceboobkNative
/// </summary>
public interface IFacebookNative
{
	/// <summary>
	/// Permissions arrive as one string; the interface fixes no format.
	/// </summary>
	void doInitialFB(string appId, string permissions);
	
	void doPostToWall(IFBPostStream postStream, int postId);
	
	void doLogout();
}
