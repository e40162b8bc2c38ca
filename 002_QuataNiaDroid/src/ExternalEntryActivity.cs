/*
 * Handles links that use the norbetia scheme and the app.example host, reads the link's query
 * parameter names, and then opens MainActivity. NoHistory keeps this entry screen off the back
 * stack.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Net;
using System.Collections.Generic;
using System.Linq;

namespace QuataNia.Droid
{
    [Activity(Label = "ExternalEntry", NoHistory = true, Exported = true)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "norbetia", DataHost = "app.example", DataPathPattern = ".*")]
    public class ExternalEntryActivity : Activity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			ICollection<string> keys = Intent.Data.QueryParameterNames;

			if (keys != null)
			{
				bool hasParam = keys.Any();
			}

			// MainActivity is declared SingleTask, so an instance that is already running is
			// brought forward instead of a new one being created.
			StartActivity(typeof(MainActivity));
		}
	}
}
