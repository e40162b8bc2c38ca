namespace QuataNia.Controls
{
	[global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Controls/Cards/KpiPositionTime.xaml")]
	public partial class KpiPositionTime : global::Xamarin.Forms.ContentView
	{
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.ContentView kpiPositionTime;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::SkiaSharp.Views.Forms.SKCanvasView CanvasView;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Xamarin.Forms.BoxView ClickEffect;
		private void __InitComponentRuntime()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::QuataNia.Controls.KpiPositionTime));
			kpiPositionTime = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentView>(this, "kpiPositionTime");
			CanvasView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::SkiaSharp.Views.Forms.SKCanvasView>(this, "CanvasView");
			ClickEffect = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.BoxView>(this, "ClickEffect");
		}
	}
}
