namespace QuataNia.Enums
{
    /// <summary>
    /// Identifies a coach message. None (0) asks for the message the clip's state and the day's KPIs call for.
    /// </summary>
    public enum CoachMessagesId
    {
        None,
        NoMessages,
        NoClipPaired,
        NewClipFirmware,
        CalibrationRequired,
        CalibrationDone,
        PraiseUpright,
        PraiseSteps,
        PraiseMovements,
        DoUpright,
        DoLeanback,
        DoSteps,
        DoMovements,
        NothingToSay,
        BlePush
    }
}
