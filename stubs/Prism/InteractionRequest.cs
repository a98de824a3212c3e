// Stand-in for Prism's InteractionRequest<T>, which no registry serves: the login screen only
// declares properties of this type.
namespace Prism.Interactivity.InteractionRequest
{
    public class InteractionRequest<T>
    {
    }
}
