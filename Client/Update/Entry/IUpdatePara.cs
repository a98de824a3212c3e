/*
 * Declares an empty parameter interface and the three update types.
 */
namespace Update.Entry
{
    public interface IUpdatePara
    {
    }

    public enum UpdateType
    {
        TELBEZO,
        DrariniaConverter,
        SandGlass
    }
}
