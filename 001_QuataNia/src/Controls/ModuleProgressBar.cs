/*
 * Draws a horizontal row of segments, one per item in a bound collection, and fills every segment
 * up to the current index. Setting Items clears and recreates the segments, and so does a
 * binding-context change, while changing IndexProgress only recolors the existing segments and
 * recomputes their fill. ExcludeFirst and ExcludeLast each remove one segment from the count and
 * hide the whole row while the index sits on an excluded end. CalculateProgress shifts the index
 * back by one when the first item is excluded, so segment positions line up with item indexes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class ModuleProgressBar : ContentView
    {
        #region BindableProperties
        public static readonly BindableProperty ProgressProperty =
            BindableProperty.Create(nameof(Progress), typeof(double), typeof(ModuleProgressBar), 0.0, BindingMode.TwoWay);

        public static readonly BindableProperty ItemsProperty =
            BindableProperty.Create(nameof(Items), typeof(ICollection), typeof(ModuleProgressBar), null, BindingMode.TwoWay, propertyChanged: ItemsPropertyChanged);

        public static readonly BindableProperty ExcludeFirstProperty =
            BindableProperty.Create(nameof(ExcludeFirst), typeof(bool), typeof(ModuleProgressBar), false, BindingMode.TwoWay);

        public static readonly BindableProperty ExcludeLastProperty =
            BindableProperty.Create(nameof(ExcludeLast), typeof(bool), typeof(ModuleProgressBar), false, BindingMode.TwoWay);

        public static readonly BindableProperty IndexProgressProperty =
            BindableProperty.Create(nameof(IndexProgress), typeof(int), typeof(ModuleProgressBar), 0, BindingMode.TwoWay, propertyChanged: IndexPropertyChanged);

        private static void ItemsPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var progress = bindable as ModuleProgressBar;

            progress?.RebuildContent();
        }

        private static void IndexPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var progress = bindable as ModuleProgressBar;

            if (progress == null)
            {
                return;
            }

            progress.UpdateIndexProgress();

            // The row is hidden when the index is on an excluded end: with 5 items and
            // ExcludeLast, IndexProgress 4 hides it. If Items is null, Count - 1 is null and that
            // side of the test is false.
            if ((progress.IndexProgress == 0 && progress.ExcludeFirst) || (progress.IndexProgress == progress.Items?.Count - 1 && progress.ExcludeLast))
            {
                progress.Stack.IsVisible = false;
                return;
            }

            progress.Stack.IsVisible = true;
        }

        public double Progress
        {
            get => (double)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }

        public int IndexProgress
        {
            get => (int)GetValue(IndexProgressProperty);
            set => SetValue(IndexProgressProperty, value);
        }

        public bool ExcludeFirst
        {
            get => (bool)GetValue(ExcludeFirstProperty);
            set => SetValue(ExcludeFirstProperty, value);
        }

        public bool ExcludeLast
        {
            get => (bool)GetValue(ExcludeLastProperty);
            set => SetValue(ExcludeLastProperty, value);
        }

        public ICollection Items
        {
            get => (ICollection)GetValue(ItemsProperty);
            set
            {
                SetValue(ItemsProperty, value);
                // SetValue also raises ItemsPropertyChanged when the value changes, so a direct
                // assignment can rebuild twice; a rebuild is idempotent, so the result is the
                // same.
                RebuildContent();
            }
        }
        #endregion

        /// <summary>
        /// Holds the segments in index order as LinearProgress children; UpdateIndexProgress relies
        /// on that order to match child positions to segment indexes.
        /// </summary>
        private StackLayout Stack;

        public ModuleProgressBar()
        {
            Stack = new StackLayout();
            Stack.HorizontalOptions = LayoutOptions.FillAndExpand;
            Stack.VerticalOptions = LayoutOptions.FillAndExpand;
            Stack.Orientation = StackOrientation.Horizontal;
            Stack.Spacing = 2;
            Content = Stack;
        }

        private void RebuildContent()
        {
            // With Items null nothing is cleared, so the segments from the last rebuild stay on
            // screen.
            if (Items != null)
            {
                Stack?.Children?.Clear();
                // Each excluded end removes one segment: 5 items with both flags set give 3
                // segments. A count of zero or less adds no segments.
                var count = Items.Count;
                if (ExcludeLast)
                    count--;
                if (ExcludeFirst)
                    count--;

                for (var index = 0; index < count; index++)
                {
                    var progress = new LinearProgress();
                    progress.HorizontalOptions = LayoutOptions.FillAndExpand;
                    progress.Thickness = 30;
                    progress.ProgressColor = "#049caf";
                    progress.NoProgressColor = "#D9D9D9";
                    progress.Progress = CalculateProgress(index);

                    Stack?.Children?.Add(progress);
                }

                // This repeats the visibility rule from IndexPropertyChanged, so a rebuild applies
                // the same hiding for the current index.
                if ((IndexProgress == 0 && ExcludeFirst) || (IndexProgress == Items.Count - 1 && ExcludeLast))
                {
                    Stack.IsVisible = false;
                    return;
                }

                Stack.IsVisible = true;
            }
        }

        private void UpdateIndexProgress()
        {
            if (Stack == null || Items == null)
            {
                return;
            }

            var count = Items.Count;
            if (ExcludeLast)
                count--;
            if (ExcludeFirst)
                count--;

            for (var index = 0; index < count; index++)
            {
                // Stops early if the collection has grown since the last rebuild, because there
                // are fewer children than the count.
                if (Stack.Children.Count == index)
                    break;

                if (Stack.Children[index] is LinearProgress progress)
                {
                    progress.ProgressColor = "#049CAF";
                    progress.NoProgressColor = "#D9D9D9";
                    progress.Progress = CalculateProgress(index);
                }
            }
        }

        /// <summary>
        /// A segment is full (100) when it is at or before the adjusted index, and empty (0)
        /// otherwise. With ExcludeFirst and IndexProgress 3, calculatedIndex is 2, so segments 0 to
        /// 2 are full.
        /// </summary>
        private int CalculateProgress(int position)
        {
            var calculatedIndex = IndexProgress;
            if (ExcludeFirst)
                calculatedIndex--;

            return position > calculatedIndex ? 0 : 100;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Raises change notifications for Progress and Items, then rebuilds, so the segments
            // match the values that come with the new context.
            OnPropertyChanged(nameof(Progress));
            OnPropertyChanged(nameof(Items));
            RebuildContent();
        }
    }
}
