using System;
using QuataNia.Enums;

namespace QuataNia.Model
{
    /// <summary>
    /// A message of the office coach; ExpiresAt null means it stays until the state that chose it changes.
    /// </summary>
    public class CoachMessage
    {
        public CoachMessagesId Id { get; set; }

        public CoachMessagesType Type { get; set; }

        public string Text { get; set; }

        public string ButtonText { get; set; }

        public string Image { get; set; }

        public DateTime? ExpiresAt { get; set; }

        public bool IsButtonNeeded => !string.IsNullOrEmpty(ButtonText);
    }
}
