namespace QuataNia.Enums
{
    /// <summary>
    /// Server answer to registering or unregistering a clip.
    /// </summary>
    public enum RegisterDeviceServerStatus
    {
        Registered,
        AlreadyRegistered,
        RegisteredToOtherUser,
        Unregistered,
        NotFound
    }
}
