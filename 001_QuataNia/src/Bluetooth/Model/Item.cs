namespace QuataNia.BLE.Model
{
    /// <summary>
    /// Only named by an alias in AppTabbedPage.xaml.cs (the older spelling BLE of the Bluetooth namespace); no member
    /// is used.
    /// </summary>
    public class Item
    {
    }
}
