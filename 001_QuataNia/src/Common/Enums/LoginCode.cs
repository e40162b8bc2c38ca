namespace QuataNia.Common.Enums
{
    /// <summary>
    /// Outcome of a login.
    /// </summary>
    public enum LoginCode
    {
        OK,
        Unauthorized,
        Unknown
    }
}
