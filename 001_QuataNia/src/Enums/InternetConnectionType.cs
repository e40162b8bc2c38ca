namespace QuataNia.Enums
{
    /// <summary>
    /// How the device currently reaches the internet.
    /// </summary>
    public enum InternetConnectionType
    {
        None,
        Cellular,
        CellularDisabled,
        WiFi
    }
}
