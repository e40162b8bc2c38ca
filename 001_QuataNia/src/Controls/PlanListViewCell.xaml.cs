/*
 * A list cell that shows a day number and an exercise name and expands on tap to reveal a buttons
 * container. The bindable property values are copied into the named child controls when the
 * binding context changes. Each tap toggles the cell's height by a fixed amount, flips the
 * buttons' visibility and asks the list to re-measure the row.
 */
using QuataNia.Localization;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlanListViewCell : ViewCell
    {
        #region Bindable Properties
        public static readonly BindableProperty ExerciseNameProperty = BindableProperty.Create(nameof(ExerciseName), typeof(string), typeof(ProgramExerciseCell), "ExerciseName");
        public static readonly BindableProperty DayNumberProperty = BindableProperty.Create(nameof(DayNumber), typeof(int), typeof(ProgramExerciseCell), 1);
        public static readonly BindableProperty IsLastProgramProperty = BindableProperty.Create(nameof(IsLastProgram), typeof(bool), typeof(ProgramExerciseCell), false);
        public static readonly BindableProperty IsFirstProgramProperty = BindableProperty.Create(nameof(IsFirstProgram), typeof(bool), typeof(ProgramExerciseCell), false);
        #endregion

        /// <summary>
        /// Whether the cell is currently expanded; it starts collapsed.
        /// </summary>
        bool _isSelected;
        /// <summary>
        /// Height added on expand and removed on collapse, e.g. 60 becomes 100, then 60 again.
        /// </summary>
        double _expandedDifference = 40;
        public PlanListViewCell()
        {
            InitializeComponent();
        }

        public bool IsLastProgram
        {
            get => (bool)GetValue(IsLastProgramProperty);
            set => SetValue(IsLastProgramProperty, value);
        }

        public bool IsFirstProgram
        {
            get => (bool)GetValue(IsFirstProgramProperty);
            set => SetValue(IsFirstProgramProperty, value);
        }

        public int DayNumber
        {
            get => (int)GetValue(DayNumberProperty);
            set => SetValue(DayNumberProperty, value);
        }

        public string ExerciseName
        {
            get => (string)GetValue(ExerciseNameProperty);
            set => SetValue(ExerciseNameProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The values are copied into the child controls only here, so a change to a property
            // needs a new binding context to reach the labels.
            if (BindingContext != null)
            {
                dayNumberLabel.IsLastProgram = IsLastProgram;
                dayNumberLabel.IsFirstProgram = IsFirstProgram;
                dayNumberLabel.DayNumber = DayNumber;
                exerciseNameLabel.Text = ExerciseName;
            }
        }

        void OnViewCellTapped(object sender, EventArgs e)
        {
            // The current height is read before the flag flips, so expand and collapse cancel out
            // exactly.
            Height = _isSelected ? Height - _expandedDifference : Height + _expandedDifference;
            buttonsContainerLayout.IsVisible = !_isSelected;
            _isSelected = !_isSelected;

            // Makes the containing list lay out the row again, so the new height shows.
            ForceUpdateSize();
        }
    }
}
