using System;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Java.IO;
using Plugin;
using Plugin.CurrentActivity;
using QuataNia.Services.Interfaces;
using Xamarin.Forms;
using Environment = System.Environment;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.AudioService))]
namespace QuataNia.Droid.Services
{
    public class AudioService : IAudioService
    {
        private MediaPlayer _mediaPlayer;

        /// <summary>
        /// Plays a raw sound resource through one MediaPlayer held in a field. Play releases the
        /// previous player before creating the next, so only one sound plays at a time.
        /// </summary>
        public void Play(string resourceName)
        {
            var uri = Forms.Context.PackageName;
            var soundResourceId = 0;
            // The name is lowercased before lookup, so "Beep" resolves raw/beep. An unknown name
            // gives 0 and the method returns, leaving any current sound playing.
            soundResourceId = Forms.Context.Resources.GetIdentifier(resourceName.ToLower(), "raw", uri);

            if (soundResourceId == 0)
            {
                return;
            }

            Dispose();
            _mediaPlayer = MediaPlayer.Create(global::Android.App.Application.Context, soundResourceId);
            _mediaPlayer.Start();
        }

        public void Dispose()
        {
            if (_mediaPlayer != null)
            {
                if (_mediaPlayer.IsPlaying)
                    _mediaPlayer.Stop();

                _mediaPlayer.Dispose();
                _mediaPlayer = null;
            }
        }
    }
}
