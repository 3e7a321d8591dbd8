/*
 * Bundles a session, a position request and a trade into one object.
 */
namespace SharedLibrary.Dto;

public class CapitalPositionRequestDto
{
    public Session Session { get; set; }
    public CapitalPositionRequest CapitalPositionRequest {get;set;}
    public TradeDto CreateTradeDto {get;set;}
}
