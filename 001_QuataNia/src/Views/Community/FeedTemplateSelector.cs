using QuataNia.Model.Community;
using Xamarin.Forms;

namespace QuataNia.Views.Community
{
    /// <summary>
    /// The feed's cell for each kind of item: a post, a reward or a program day.
    /// </summary>
    public class FeedTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PostTemplate { get; set; }

        public DataTemplate RewardTemplate { get; set; }

        public DataTemplate ProgramTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) => item switch
        {
            FeedReward _ => RewardTemplate,
            FeedProgram _ => ProgramTemplate,
            _ => PostTemplate
        };
    }
}
