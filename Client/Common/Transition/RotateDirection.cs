/*
 * Declares an enum with no named members, the type of the login view's Direction.
 */
namespace Client.Common.Transition
{
    public enum RotateDirection
    {
    }
}
