/*
 * Defines explicitly numbered enums. DAY is 0 in StrategyType but 1 in ForecastType, so a value
 * cast between the two changes meaning.
 */
namespace SharedLibrary.Utils
{
    public enum StrategyType
    {
        DAY=0,  //0
        WEEK=1, //1
        THREE_DAYS=2 //2
    };

    public enum ForecastType
    {
        FOUR_HOURS=0,
        DAY=1,
        WEEK=2,
        THREE_DAYS=3,
    };

    public enum StrategyValues
    {
        UNKNOWN=0,
        LONG =1,
        SHORT=2,
        HOLD=3,
        ERROR=4,
    }
}
