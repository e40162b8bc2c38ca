/*
 * A Xamarin.Forms list cell that holds an exercise name and a duration as bindable string
 * properties. Whenever its binding context changes to a non-null value, it copies them into labels
 * from its XAML layout. Taps are routed to a handler.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProgramListCell : ViewCell {
        private bool _isSelected;

        /// <summary>
        /// Until a binding or setter assigns a value, the property returns the literal default
        /// string "ExerciseName". Duration below likewise defaults to "Duration".
        /// </summary>
        public static readonly BindableProperty ExerciseNameProperty = BindableProperty.Create(nameof(ExerciseName), typeof(string), typeof(ProgramListCell), "ExerciseName");

        public string ExerciseName {
            get { return (string) GetValue(ExerciseNameProperty); }
            set { SetValue(ExerciseNameProperty, value); }
        }

        public static readonly BindableProperty DurationProperty = BindableProperty.Create(nameof(Duration), typeof(string), typeof(ProgramListCell), "Duration");

        public string Duration {
            get { return (string) GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        private double _expandedDifference = 50;

        public ProgramListCell() {
            InitializeComponent();
            this.Tapped += this.OnViewCellTapped;
        }

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();

            // Labels receive one-time copies rather than bindings, so later property changes
            // appear only after the next context change. A null context leaves the previous text
            // in place.
            if (this.BindingContext != null) {
                this.timeNameLabel.Text = this.Duration;
                this.exerciseNameLabel.Text = this.ExerciseName;
                this.endWeekLabel.Text = this.ExerciseName;
            }
        }

        private void OnViewCellTapped(object sender, EventArgs e){ }
    }
}
