/*
 * A list cell that shows an exercise name and duration, copying both into its labels whenever its
 * binding context changes. Tapping the cell toggles it between a normal and an expanded height,
 * and then asks its list to re-measure it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProgramExerciseCell : ViewCell
    {
        public static readonly BindableProperty ExerciseNameProperty = BindableProperty.Create(nameof(ExerciseName), typeof(string), typeof(ProgramExerciseCell), defaultValue: "ExerciseName", defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty DurationProperty = BindableProperty.Create(nameof(Duration), typeof(string), typeof(ProgramExerciseCell), defaultValue: "Duration", defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty IsFirstProgramProperty = BindableProperty.Create(nameof(IsFirstProgram), typeof(bool), typeof(ProgramExerciseCell), defaultValue: false, defaultBindingMode: BindingMode.OneWay);

        public bool IsFirstProgram
        {
            get => (bool) GetValue(IsFirstProgramProperty);
            set => SetValue(IsFirstProgramProperty, value);
        }

        public string ExerciseName
        {
            get => (string)GetValue(ExerciseNameProperty);
            set => SetValue(ExerciseNameProperty, value);
        }

        public string Duration
        {
            get => (string)GetValue(DurationProperty);
            set => SetValue(DurationProperty, value);
        }

        private bool _isSelected;
        /// <summary>
        /// Height added on expand and removed on collapse, so the two states always differ by this
        /// amount.
        /// </summary>
        private double _expandedDifference = 50;

        public ProgramExerciseCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext != null)
            {
                // The values are copied only here, so a later change to Duration or ExerciseName
                // reaches the labels only when the binding context changes again.
                timeNameLabel.Text = Duration;
                exerciseNameLabel.Text = ExerciseName;
            }
        }

        private void OnViewCellTapped(object sender, EventArgs e)
        {
            // Example: Height 60 becomes 110 on the first tap and 60 again on the second.
            Height = _isSelected ? Height - _expandedDifference : Height + _expandedDifference;

            _isSelected = !_isSelected;
            // Without this, the list keeps the row at its old size.
            ForceUpdateSize();
        }
    }
}
