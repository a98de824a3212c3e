/*
 * Declares an empty interface used as the payload type of the login view's interaction requests.
 */
namespace Client.Modules.Components
{
    public interface ICallBackNotification
    {
    }
}
