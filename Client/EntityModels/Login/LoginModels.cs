/*
 * Declares the stored per-user configuration, the row kept for each remembered login, and an empty
 * country region type.
 */
namespace Client.EntityModels.Login
{
    public class UserConfiguration
    {
        public string DomainType { get; set; }
    }

    public class LocalEventModel
    {
        public string Info { get; set; }
        public long Index { get; set; }
        public string Time { get; set; }
    }

    public class CountryRegion
    {
    }
}
