/*
 * Describes the settings payload: a list of symbols, each with a timestamp, display name,
 * selection flag, and price figures that default to zero.
 */
namespace SharedLibrary.Dto
{
    public record SettingsDto
    {
        public List<SettingsSymbol> Symbols { get; set; }
    }

    public record SettingsSymbol
    {
        public DateTime Timestamp { get; set; }
        public string Symbol { get; set; }

        public string ExtendedName { get; set; }
        public bool Selected { get; set; }

        public decimal LatestPrice { get; set; } = 0;
        public decimal PriceVariationLastDay { get; set; } = 0;
    }
}
