/*
 * Contract for a coach notification that takes its id as a string and an int, plus three texts.
 */
namespace QuataNia.Services.Interfaces
{
    public interface ILocalNotifications
    {
        void CoachMessage(string messageIdAsString, int messageIdAsInt, string title, string subtitle, string text); 
    }
}
