/*
 * Names four corners, bottom pair first, each pinned to an explicit integer value.
 */
namespace Client.Modules.LoginV2.Views
{
    public enum BatchLocation
    {
        BottomLeft = 0,
        BottomRight = 1,
        TopLeft = 2,
        TopRight = 3,
    }
}
