using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Reactive;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace QuataNia.Model
{
    /// <summary>
    /// represents an item in the profie menu and its bound data
    /// </summary>
    public class ProfileMenuItem : ReactiveObject
    {
        public ProfileMenuItem()
        {
            Color = Color.Black;
            // Assigning through the setter applies the colour rule from the start, and every item
            // starts clickable.
            IsActive = true;
        }

        /// <summary>
        /// Gets or sets the Screen Font Icon associated with the menu item
        /// </summary>
        [Reactive]
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets the profile Title of the menu item. Normalized from Theme Item model
        /// </summary>
        [Reactive]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the unique id key of this item
        /// </summary>
        [Reactive]
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the reactive command fired when this menu item was selected
        /// </summary>
        [Reactive]
        public ReactiveCommand<Unit,Unit> Command { get; set; }

        /// <summary>
        /// the delegate to be run whena  menu item is clicked
        /// </summary>
        public Func<Task> OnClicked { set => Command = ReactiveCommand.CreateFromTask(async () =>
        {
            // IsActive is checked only when the command runs, not as its can-execute, so an
            // inactive item still takes the tap and just skips the delegate.
            if(IsActive)
                await value();
        }); }

        private bool _isActive;
        /// <summary>
        /// Gets or sets if the commands are ready for a click, if the command is not active will color the icon gray. 
        /// After the command is sent back to active by the UI event handler.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;
            set
            {
                this.RaiseAndSetIfChanged(ref _isActive, value);
                // Every IsActive assignment overwrites Color, replacing any colour set directly.
                Color = _isActive ? Color.Black : Color.FromHex("#D9D9D9");
            }
        }

        /// <summary>
        /// Gets or sets the color of the menu item
        /// </summary>
        [Reactive]
        public Color Color { get; set; }
    }
}
