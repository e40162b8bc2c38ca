namespace QuataNia.Controls
{
    // The checked-in KpiPositionTime.xaml.g.cs holds the named fields and the runtime loader of
    // KpiPositionTime.xaml, but not the InitializeComponent that calls it.
    public partial class KpiPositionTime
    {
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
