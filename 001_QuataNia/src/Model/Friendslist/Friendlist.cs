namespace QuataNia.Model.Friendslist
{
    /// <summary>
    /// The user's friends and friend requests as the server returns them.
    /// </summary>
    public class Friendlist
    {
    }
}
