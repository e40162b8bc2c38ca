namespace QuataNia.Enums
{
    /// <summary>
    /// Which movement the office exercise indicator draws.
    /// </summary>
    public enum OfficeExerciseIndicatorMode
    {
        Stretching,
        LowerBackFlexion,
        BackwardStretching
    }
}
