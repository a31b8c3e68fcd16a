/*
 * Chartboost option enums: status bar handling, level categories for tracking, and the kinds of
 * click failure.
 */
namespace ChartboostSDK
{
    public enum CBStatusBarBehavior
    {
        Ignore = 0,
        RespectButtons,
        Respect
    };

    public enum CBLevelType
    {
        /// <summary>
        /// Numbering starts at 1, so the later members are 2 to 5.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA,
        CHARACTER_LEVEL,
        OTHER_SEQUENTIAL,
        OTHER_NONSEQUENTIAL
    }

    public enum CBClickError
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    }
}
