/*
 * Picks the slide view for an integer item from the container's view model: 0 gives the first
 * slide, 1 the second, and any other value falls back to the first. Both templates are built once
 * and reused, and each selection rebinds their fitness values (and the first slide's clip flag) to
 * the container's view model.
 */
using QuataNia.ViewModels;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public class OfficeFitnessDetailsTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate FirstSlideTemplate;
        private readonly DataTemplate SecondSlideTemplate;

        public object ParentContext { get; set; }
        public OfficeFitnessDetailsTemplateSelector()
        {
            this.FirstSlideTemplate = new DataTemplate(typeof(OfficeFitnessDetailsSlide1));
            this.SecondSlideTemplate = new DataTemplate(typeof(OfficeFitnessDetailsSlide2));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The container's binding context must be an OfficeFitnessDetailsViewModel, or this
            // cast throws.
            var parentContext = (OfficeFitnessDetailsViewModel)container.BindingContext;
            var incomingItem = (int)item;
            this.FirstSlideTemplate.SetBinding(OfficeFitnessDetailsSlide1.IsClipConnectedProperty, new Binding("IsClipConnected", source: parentContext));
            this.FirstSlideTemplate.SetBinding(OfficeFitnessDetailsSlide1.FitnessProperty, new Binding("FitnessValue", source: parentContext));
            this.SecondSlideTemplate.SetBinding(OfficeFitnessDetailsSlide2.FitnessProperty, new Binding("FitnessValue", source: parentContext));
            // For example, an item of 2 or -1 gets the first slide.
            return incomingItem switch
            {
                0 => FirstSlideTemplate,
                1 => SecondSlideTemplate,
                _ => FirstSlideTemplate
            };
        }
    }
}
