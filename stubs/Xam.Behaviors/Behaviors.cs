// Stand-in for the Xam.Behaviors package: a behaviour holding other behaviours, which it attaches
// to its element with the element's binding context, and EventToCommand, which runs a command
// when the element raises the named event.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Xam.Behaviors
{
    /// <summary>
    /// BehaviorCollection copies its element's binding context into each EventToCommand so their
    /// Command bindings resolve. EventToCommand hooks the named event by reflection and throws on
    /// attach if the element has no such event. It runs the command only when CanExecute allows,
    /// passing the event arguments or null.
    /// </summary>
    [ContentProperty(nameof(Behaviors))]
    public class BehaviorCollection : Behavior<VisualElement>
    {
        public List<EventToCommand> Behaviors { get; } = new List<EventToCommand>();

        protected override void OnAttachedTo(VisualElement element)
        {
            base.OnAttachedTo(element);
            element.BindingContextChanged += OnBindingContextChanged;
            foreach (var behavior in Behaviors)
            {
                behavior.BindingContext = element.BindingContext;
                behavior.AttachTo(element);
            }
        }

        protected override void OnDetachingFrom(VisualElement element)
        {
            element.BindingContextChanged -= OnBindingContextChanged;
            foreach (var behavior in Behaviors)
                behavior.DetachFrom(element);
            base.OnDetachingFrom(element);
        }

        void OnBindingContextChanged(object sender, EventArgs e)
        {
            foreach (var behavior in Behaviors)
                behavior.BindingContext = ((BindableObject)sender).BindingContext;
        }
    }

    public class EventToCommand : BindableObject
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommand));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public string EventName { get; set; }

        // Passes the event's arguments to the command as its parameter.
        public bool PassEventArgument { get; set; }

        static readonly MethodInfo OnEventMethod = typeof(EventToCommand).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);

        EventInfo eventInfo;
        Delegate handler;

        internal void AttachTo(VisualElement element)
        {
            eventInfo = element.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{element.GetType().Name} has no event {EventName}");
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, OnEventMethod);
            eventInfo.AddEventHandler(element, handler);
        }

        internal void DetachFrom(VisualElement element) => eventInfo?.RemoveEventHandler(element, handler);

        void OnEvent(object sender, EventArgs e)
        {
            var parameter = PassEventArgument ? e : null;
            if (Command != null && Command.CanExecute(parameter))
                Command.Execute(parameter);
        }
    }
}
