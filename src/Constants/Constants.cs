/*
 * Defines shared string constants: a default dropdown selection and the trade status labels, which
 * are compared as plain strings.
 */
namespace SharedLibrary.Constants
{
    public static class Constants
    {
        public const string BxtDropdownDefaultValue = "bxt_paper";
    }

    public static class TradeStatus
    {
        public const string Submitted = "Submitted";
        public const string Open = "Open";
        public const string Close = "Close";
        public const string Expired = "Expired";
    }
}
