namespace QuataNia.Model
{
    /// <summary>
    /// A coach message built from a push the clip sent over BLE.
    /// </summary>
    public class BlePushCoachMessage
    {
    }
}
