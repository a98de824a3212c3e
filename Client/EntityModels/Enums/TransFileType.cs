/*
 * Declares an enum with no named members, stored by SetTransFileType from a message.
 */
namespace Client.EntityModels.Enums
{
    public enum TransFileType
    {
    }
}
