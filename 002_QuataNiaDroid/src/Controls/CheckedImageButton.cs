/*
 * An image button that carries a checked flag and exposes it as Android's state_checked drawable
 * state, so a state-list image can switch when Toggle runs. It starts with a transparent
 * background and zero alpha, so it stays invisible until the first Toggle makes it opaque.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace QuataNia.Droid.Controls
{
    public class CheckedImageButton : ImageButton, ICheckable
    {
        private static readonly int[] CheckedStateSet = { Android.Resource.Attribute.StateChecked };
        private bool chked = false;

        public CheckedImageButton(Context context) : base(context)
        {
            SetBackgroundColor(Color.Transparent);
            Alpha = 0.0f;
        }

        public void Toggle()
        {
            Alpha = 1.0f;
            Checked = !Checked;
        }

        public bool Checked
        {
            get
            {
                return chked;
            }
            set { 
                chked = value;
                this.RefreshDrawableState();
                this.Invalidate();
            }   
        }

        /// <summary>
        /// Asks the base for one extra slot, so merging the single checked state fits in the
        /// returned array.
        /// </summary>
        public override int[] OnCreateDrawableState(int extraSpace)
        {
            var drawableState = base.OnCreateDrawableState(extraSpace + 1);

            if (Checked)
            {
                MergeDrawableStates(drawableState, CheckedStateSet);
            }

            return drawableState;
        }

    }
}
