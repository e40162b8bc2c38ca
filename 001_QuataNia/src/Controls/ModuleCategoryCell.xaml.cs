/*
 * A list cell whose XAML layout is compiled at build time and which exposes two bindable text
 * properties, exercise name and duration, for a data template to fill. Both getters and setters go
 * through the bindable-property store, so bindings and direct assignments share one value.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModuleCategoryCell : ViewCell
    {
        #region Exercise Name property

        /// <summary>
        /// Until bound or set, this reads back the literal default text "ExerciseName"; bindings
        /// default to one-way, from source to cell.
        /// </summary>
        public static readonly BindableProperty ExerciseNameProperty =
            BindableProperty.Create(
                "ExerciseName",
                typeof(string),
                typeof(ProgramListCell),
                "ExerciseName",
                BindingMode.OneWay);

        public string ExerciseName
        {
            get
            {
                return (string)GetValue(ExerciseNameProperty);
            }
            set
            {
                SetValue(ExerciseNameProperty, value);
            }
        }
        #endregion

        #region Duration property

        /// <summary>
        /// Same pattern: the default text is "Duration" and binding is one-way.
        /// </summary>
        public static readonly BindableProperty DurationProperty =
            BindableProperty.Create(
                "Duration",
                typeof(string),
                typeof(ProgramListCell),
                "Duration",
                BindingMode.OneWay);

        public string Duration
        {
            get
            {
                return (string)GetValue(DurationProperty);
            }
            set
            {
                SetValue(DurationProperty, value);
            }
        }
        #endregion

        public ModuleCategoryCell()
        {
            // Builds the compiled XAML view tree.
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // The base call lets the cell pass the new context on to its view.
            base.OnBindingContextChanged();

            var dataContext = BindingContext;
        }
    }
}
