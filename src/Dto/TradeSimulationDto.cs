/*
 * Carries one simulation request's inputs as plain settable properties. StrategyType is a raw int
 * rather than the StrategyType enum, so any integer is accepted, not only 0 to 2.
 */
namespace SharedLibrary.Dto
{
    public class TradeSimulationDto
    {
        public string Symbol { get; set; }
        public string Day { get; set; }
        public string SimulationId { get; set; }

        public double StopLossPerc { get; set; }

        public double Slippage { get; set; }

        public bool ShouldContinue { get; set; }

        public string CountryCode { get; set; }




        public string Freq { get; set; }


        public int StrategyType { get; set; }
    }
}
