/*
 * Declares three empty model types that the login view model holds in its properties.
 */
namespace Client.Modules.LoginV2.Base
{
    public class UIModel
    {
    }

    public class DemoModel
    {
    }

    public class LocalTransModel
    {
    }
}
