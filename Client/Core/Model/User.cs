/*
 * Holds the signed-in user returned by the login call, with only a user name.
 */
namespace Core.Model
{
    public class User
    {
        public string UserName { get; set; }
    }
}
