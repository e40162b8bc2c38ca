namespace QuataNia.Enums
{
    /// <summary>
    /// State of a firmware update over the air.
    /// </summary>
    public enum OADState
    {
    }
}
