/// <summary>
/// Internal contract: Init, plus string country ISO code, country name and geoname id.
/// </summary>
internal interface IOGGeoip {
    string CountryIsoCode { get; }
    string CountryName { get; }
    string GeonameId { get; }
    void Init();
}
