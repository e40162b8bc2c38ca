/*
 * Defines a card record that Realm persists and ReactiveUI observes. Each property carries
 * [Reactive], so Fody weaves change notifications into its setter, and [JsonIgnore], so Json.NET
 * skips it. The command property is the only one kept out of the Realm schema, and every other
 * property is stored as a column.
 */
using System.Reactive;
using Newtonsoft.Json;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Realms;

namespace QuataNia.Model
{
    /// <summary>
    /// Deriving from RealmObject makes an instance Realm-managed once it is added to a realm; from
    /// then on its setters must run inside a write transaction, while an unmanaged instance can be
    /// set freely.
    /// </summary>
    public class OfficeCoachCard : RealmObject
    {
        /// <summary>
        /// Every property here is marked [JsonIgnore], so Json.NET output for this type carries
        /// none of these values.
        /// </summary>
        [JsonIgnore]
        [Reactive]
        public int OrderId { get; set; }

        [JsonIgnore]
        [Reactive]
        public string CardName { get; set; }

        [JsonIgnore]
        [Reactive]
        public string CardType { get; set; }

        [JsonIgnore]
        [Reactive]
        public string Title { get; set; }

        [JsonIgnore]
        [Reactive]
        public string Icon { get; set; }

        [JsonIgnore]
        [Reactive]
        public string EnableNotification { get; set; }

        [JsonIgnore]
        [Reactive]
        public string DisableNotification { get; set; }

        [JsonIgnore]
        [Reactive]
        public string CheckValue { get; set; }

        [JsonIgnore]
        [Reactive]
        public bool IsInPostion { get; set; }

        [JsonIgnore]
        [Reactive]
        public int TimeInPosition { get; set; }

        [JsonIgnore]
        [Reactive]
        public int TimeGoal { get; set; }

        [JsonIgnore]
        [Reactive]
        public int CurrentValue { get; set; }

        [JsonIgnore]
        [Reactive]
        public bool IsActive { get; set; }

        [JsonIgnore]
        [Reactive]
        public bool IsCommonAction { get; set; }

        [JsonIgnore]
        [Reactive]
        public int Status { get; set; }

        [JsonIgnore]
        [Reactive]
        public bool IsEnabled { get; set; }

        [JsonIgnore]
        [Reactive]
        public string CoachMessage { get; set; }

        [JsonIgnore]
        [Reactive]
        public int CoachMessageId { get; set; }

        [JsonIgnore]
        [Reactive]
        public bool CoachButtonActionNeeded { get; set; }

        [JsonIgnore]
        [Reactive]
        public string CoachButtonActionText { get; set; }

        /// <summary>
        /// A ReactiveCommand cannot be stored as a Realm column, so [Ignored] excludes it from the
        /// schema. It exists only on the in-memory instance and is not restored when the card is
        /// read back from Realm, so it has to be assigned again.
        /// </summary>
        [JsonIgnore]
        [Ignored]
        [Reactive]
        public ReactiveCommand<Unit, Unit> CoachButtonAction { get; set; }

        [JsonIgnore]
        [Reactive]
        public string CoachImage { get; set; }

        [JsonIgnore]
        [Reactive]
        public int UprightChallengePositionX { get; set; }

        [JsonIgnore]
        [Reactive]
        public int UprightChallengePositionY { get; set; }

        [JsonIgnore]
        [Reactive]
        public int UprightCount { get; set; }

        [JsonIgnore]
        [Reactive]
        public bool UprightIsInPosition { get; set; }

        [JsonIgnore]
        [Reactive]
        public int LeanbackCount { get; set; }

        [JsonIgnore]
        [Reactive]
        public bool LeanbackIsInPosition { get; set; }

        [JsonIgnore]
        [Reactive]
        public int MovementCount { get; set; }

        [JsonIgnore]
        [Reactive]
        public int StepCount { get; set; }
    }
}
