/// <summary>
/// Holds location keys for special offers; only the home screen is defined.
/// </summary>
public static class SpecialOfferLocations
{
    public const string LOCATION_HOME_SCREEN = "location_home_screen";
}
