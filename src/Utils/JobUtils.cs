/*
 * Defines JobType, four job kinds with explicit integer codes 0 to 3.
 */
namespace SharedLibrary.Utils;

public class JobUtils
{
    public enum JobType
    {
        MARKET = 0,
        SIMULATION = 1,
        MARKET_CHECK = 2,
        HT_SIGNAL = 3,
    }

}
