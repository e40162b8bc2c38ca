#pragma warning disable 1591

namespace QuataNia.Droid
{
	// Aapt generated file
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource
	{
		public partial class Color
		{
			public const int primaryColor = 0x7F050000;
		}

		public partial class Drawable
		{
			public const int small_notification = 0x7F070000;
		}

		public partial class Layout
		{
			public const int Tabbar = 0x7F0B0000;
			public const int Toolbar = 0x7F0B0001;
		}

		public partial class String
		{
			public const int clip_notifications = 0x7F0F0000;
			public const int clip_notifications_description = 0x7F0F0001;
		}

		public partial class Style
		{
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}
	}
}
