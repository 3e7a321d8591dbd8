/*
 * Maps integer strategy values and strategy types to display names.
 */
namespace SharedLibrary.Utils;

public static class StrategyUtils
{
    public static Dictionary<int, string> strategyValuetToNamesTable = new Dictionary<int, string>
    {
        {0, "Unknown"},
        {1, "Long"},
        {2, "Short"},
        {3, "Hold"},
        {4, "Error"}
    };

    public static Dictionary<int, string> strategyTypeToNamesTable = new Dictionary<int, string>
    {
        {0, "Day"},
        {2, "Three Days"},
        {1, "Week"}
    };

    /// <summary>
    /// Keys missing from the table, such as 5 here, throw KeyNotFoundException; for types, 2 means
    /// Three Days and 1 means Week.
    /// </summary>
    public static string GetStrategyName(int strVal)
    {
        return strategyValuetToNamesTable[strVal];
    }
    public static string GetStrategyTypeName(int type)
    {
        return strategyTypeToNamesTable[type];
    }
}
