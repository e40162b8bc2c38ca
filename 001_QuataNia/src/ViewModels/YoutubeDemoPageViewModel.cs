/*
 * Exposes a single reactive YouTube video id, fixed at construction, for a demo page to bind to.
 */
using ReactiveUI.Fody.Helpers;

namespace QuataNia.ViewModels
{
    public class YoutubeDemoPageViewModel : BaseViewModel
        {
            #region -- Public properties --

           [Reactive] public string VideoId { get; set; }

            #endregion
            #region -- Constructors --

            public YoutubeDemoPageViewModel()
            {
                VideoId = "WWokU8ulKGM";
            }


            #endregion
        }
    
}
