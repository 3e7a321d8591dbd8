/*
 * Summarizes a strategy for one symbol: its dates, optional strategy name, performance rows
 * comparing strategy and market, and sentiment. Symbol and title must be set at creation, while
 * the performance list and sentiment start non-null.
 */
namespace SharedLibrary.Dto
{
    public record StrategyBriefDto
    {
        public DateTime Date { get; set; }
        public DateTime ValidUntil { get; set; }
        public required string Symbol { get; init; }
        public required string SymbolExtendedTitle { get; init; }
        public string? StrategyName { get; set; }
        public List<PerformanceDto> Performances { get; set; } = new();
        public SentimentDto Sentiment { get; set; } = new();
        public int Type { get; set; } = 0;
    }

    public record PerformanceDto
    {
        public string? Title { get; set; }
        public decimal Strategy { get; set; } = 0;
        public decimal Market { get; set; } = 0;
        public decimal Delta { get; set; } = 0;
    }
}
