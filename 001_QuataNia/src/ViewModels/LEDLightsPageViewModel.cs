/*
 * Drives a two-column LED picker (colour, then pattern) and shows the trigger text, explanation
 * text and animation file for the chosen pair. Picker values are the translated display strings.
 * The view pushes picker state into three subjects while the page is active. A colour change
 * rebuilds the pattern column, cancel restores the column from the committed colour, and apply
 * commits the pair and refreshes the texts and animation. On each activation an initial apply of
 * the first colour and its first pattern fills the texts before the user picks anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using QuataNia.Extensions;
using QuataNia.Localization;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    public class LEDLightsPageViewModel : BaseViewModel
    {
        [Reactive] public ReactiveCommand<Unit,Unit> GoBackCommand { get; set; }

        [Reactive] public ReactiveCommand<Unit, Unit> OpenPickerCommand { get; set; }

        [Reactive] public string SelectedColour { get; set; }

        [Reactive] public string SelectedPattern { get; set; }


        /// <summary>
        /// Enum forms of the committed choice, set by UpdateTexts and read by UpdateAnimation, so
        /// UpdateTexts must run first.
        /// </summary>
        LedColor ActualColor;
        Pattern ActualPattern;

        [Reactive] public string HeaderTriggerText { get; set; }

        [Reactive] public string TriggerText { get; set; }

        [Reactive] public string HeaderExplanationText { get; set; }

        [Reactive] public string ExplanationText { get; set; }

        [Reactive] public string SelectedAnimation { get; set; }

        /// <summary>
        /// Picker columns: the colour list at index 0 and the current pattern list at index 1, with
        /// LEDHeader holding the matching headings.
        /// </summary>
        [Reactive] public ObservableCollection<object> LEDLight { get; set; }

        [Reactive] public ObservableCollection<object> LEDColour { get; set; }

        [Reactive] public ObservableCollection<object> LEDPattern { get; set; }

        [Reactive] public ObservableCollection<string> LEDHeader { get; set; }

        /// <summary>
        /// Translated once per instance; GetPatterns and UpdateTexts match selections against these
        /// exact strings, so picker items must be these same values.
        /// </summary>
        private string GreenName = TranslationService.Translate("Green");
        private string RedName = TranslationService.Translate("Red");
        private string OrangeName = TranslationService.Translate("Orange");
        private string BlueName = TranslationService.Translate("Blue");

        private string Blinking = TranslationService.Translate("Blinking");
        private string Lasting = TranslationService.Translate("Lasting");
        private string ShortLasting = TranslationService.Translate("ShortLasting");
        private string LongLasting = TranslationService.Translate("LongLasting");
        private string OnceFlashing = TranslationService.Translate("OnceFlashing");

        /// <summary>
        /// SelectedLEDLight is the committed colour-pattern pair; InternalSelectedLEDLight is the
        /// picker's working pair, reset to the committed one on cancel and apply.
        /// </summary>
        [Reactive] public object SelectedLEDLight { get; set; }
        [Reactive] public object InternalSelectedLEDLight { get; set; }

        [Reactive] public bool PickerIsOpen { get; set; }

        [Reactive] public Subject<ObservableCollection<object>> WhenSelectionChanged { get; set; }
        [Reactive] public Subject<ObservableCollection<object>> WhenSelectionApplied { get; set; }
        [Reactive] public Subject<ObservableCollection<object>> WhenSelectionCancelled { get; set; }

        [Reactive] CompositeDisposable Disposables { get; set; }

        public LEDLightsPageViewModel()
        {
            Disposables = new CompositeDisposable();
            GoBackCommand = ReactiveCommand.CreateFromTask(async () => { await NavigationService.GoBack(); });
            OpenPickerCommand = ReactiveCommand.Create(() =>
            {
                Device.BeginInvokeOnMainThread(() => { PickerIsOpen = true; });
            });
            LEDLight = new ObservableCollection<object>();
            LEDColour = new ObservableCollection<object>();
            LEDPattern = new ObservableCollection<object>();
            LEDHeader = new ObservableCollection<string>();

            WhenSelectionChanged = new Subject<ObservableCollection<object>>();
            WhenSelectionApplied = new Subject<ObservableCollection<object>>();
            WhenSelectionCancelled = new Subject<ObservableCollection<object>>();

            HeaderTriggerText = TranslationService.Translate("HeaderTriggerText");
            HeaderExplanationText = TranslationService.Translate("HeaderExplanationText");

            LEDHeader.Add(TranslationService.Translate("Colour"));
            LEDHeader.Add(TranslationService.Translate("Pattern"));

            LEDColour.Add(GreenName);
            LEDColour.Add(RedName);
            LEDColour.Add(OrangeName);
            LEDColour.Add(BlueName);

            // The starting pattern column is the one for the first colour.
            LEDPattern = GetPatterns(LEDColour[0].ToString());

            LEDLight.Add(LEDColour);
            LEDLight.Add(LEDPattern);

            // Subscriptions are disposed with d on deactivation and made again on each activation,
            // so the initial apply at the end repeats every time.
            this.WhenActivated(d =>
            {
                // Item1 is handled as the earlier selection and may be null; the column is rebuilt
                // only when the colour in position 0 differs.
                WhenSelectionChanged.PairWithPrevious().Subscribe(v =>
                {
                    // Only picker moves count: PickerIsOpen is set by OpenPickerCommand and
                    // cleared by apply and cancel.
                    if (!PickerIsOpen) return;
                    try
                    {
                        var oldItem = v.Item1;
                        var item = v.Item2;
                        if (oldItem == null || item[0].ToString() != oldItem[0].ToString())
                        {
                            LEDPattern = GetPatterns(item[0].ToString());
                            // Removing and then adding keeps the pattern list at index 1, after
                            // the colour list.
                            if (LEDLight.Count > 1) LEDLight.RemoveAt(1);
                            LEDLight.Add(LEDPattern);
                            // When the incoming selection already has a pattern, the working pair
                            // takes the second pattern of the new list; otherwise it takes the
                            // first.
                            if (item.Count > 1)
                                InternalSelectedLEDLight = new ObservableCollection<object>
                                    {item[0], LEDPattern[1]};
                            else InternalSelectedLEDLight = new ObservableCollection<object> {item[0], LEDPattern[0]};
                        }
                    }
                    catch (Exception)
                    {
                    }
                }).DisposeWith(d);

                WhenSelectionCancelled.Subscribe(v =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        PickerIsOpen = false;
                        // Puts back the pattern column for the committed colour, undoing any
                        // rebuild done while the picker was open.
                        LEDPattern = GetPatterns(SelectedColour);
                        if (LEDLight.Count > 1) LEDLight.RemoveAt(1);
                        LEDLight.Add(LEDPattern);
                        InternalSelectedLEDLight = SelectedLEDLight;
                    });
                }).DisposeWith(d);

                WhenSelectionApplied.Subscribe(v =>
                {
                    PickerIsOpen = false;
                    // Expects at least two entries, colour then pattern; fewer would throw on the
                    // index.
                    IList list = v;
                    SelectedColour = list[0].ToString();
                    SelectedPattern = list[1].ToString();
                    SelectedLEDLight = new ObservableCollection<object> {list[0], list[1]};
                    InternalSelectedLEDLight = SelectedLEDLight;
                    UpdateSelection();
                }).DisposeWith(d);
                // Example: this applies the first colour with its first pattern, giving the first
                // colour name and the LongLasting name.
                WhenSelectionApplied.OnNext(new ObservableCollection<object> {LEDColour[0], LEDPattern[0]});
            });
        }

        ~LEDLightsPageViewModel()
        {
            Disposables.Dispose();
        }

        /// <summary>
        /// The four lists are chosen by the colour's position in LEDColour, not by its text.
        /// Position 0 gives LongLasting and ShortLasting, position 1 gives ShortLasting and
        /// Blinking, and positions 2 and 3 give Blinking and Lasting. A colour that is not in the
        /// list, including null, gets the position-0 list.
        /// </summary>
        private ObservableCollection<object> GetPatterns(string color)
        {
            ObservableCollection<object> _default = new ObservableCollection<object>
                {LongLasting, ShortLasting};
            ObservableCollection<object> orange = new ObservableCollection<object>
                {ShortLasting, Blinking};
            ObservableCollection<object> red = new ObservableCollection<object>
                {Blinking, Lasting};
            ObservableCollection<object> blue = new ObservableCollection<object>
                {Blinking, Lasting};

            switch (LEDColour.IndexOf(color))
            {
                case 0:
                    return _default;
                case 1:
                    return orange;
                case 2:
                    return red;
                case 3:
                    return blue;
                default:
                    return _default;
            }
        }

        /// <summary>
        /// Order matters: UpdateAnimation reads the enums that UpdateTexts sets.
        /// </summary>
        private void UpdateSelection()
        {
            UpdateTexts();
            UpdateAnimation();
        }

        private void UpdateTexts()
        {
            // Starts from Green and LongLasting, so an unmatched colour or pattern falls back to
            // these values.
            ActualColor = LedColor.Green;
            ActualPattern = Pattern.LongLasting;
            if (SelectedColour == OrangeName)
            {
                ActualColor = LedColor.Orange;
            }
            else if (SelectedColour == BlueName)
            {
                ActualColor = LedColor.Blue;
            }
            else if (SelectedColour == RedName)
            {
                ActualColor = LedColor.Red;
            }

            if (SelectedPattern == ShortLasting)
            {
                ActualPattern = Pattern.ShortLasting;
            }
            else if (SelectedPattern == Blinking)
            {
                ActualPattern = Pattern.Blinking;
            }
            else if (SelectedPattern == Lasting)
            {
                ActualPattern = Pattern.Lasting;
            }

            try
            {
                // Keys are built from the enum names; for example Red with Blinking gives
                // "LEDRedBlinkingTrigger" and "LEDRedBlinkingExplanation".
                TriggerText = TranslationService.Translate($"LED{ActualColor}{ActualPattern}Trigger");
                ExplanationText = TranslationService.Translate($"LED{ActualColor}{ActualPattern}Explanation");
            }
            catch (Exception)
            {
            }
        }

        private void UpdateAnimation()
        {
            var extension = "png";
            // Every pattern except Blinking shares the still "lasting" png.
            string actualPattern = "lasting";
            if (ActualPattern == Pattern.Blinking)
            {
                extension = "gif";
                actualPattern = Pattern.Blinking.ToString().ToLower();
            }

            // Example: Orange with Blinking gives "ic_led_orange_blinking.gif", and Blue with
            // ShortLasting gives "ic_led_blue_lasting.png".
            SelectedAnimation = "ic_led_" + ActualColor.ToString().ToLower() + "_" + actualPattern + "." + extension;
        }
    }
}
