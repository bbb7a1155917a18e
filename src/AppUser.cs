namespace BaseLib
{
    /// <summary>
    /// The user that AppManager.UserLogin stores.
    /// </summary>
    public class AppUser
    {
    }
}
