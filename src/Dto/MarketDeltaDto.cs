/*
 * Holds two plain deltas, one for close and one for volume.
 */
namespace SharedLibrary.Dto;

public class MarketDeltaDto
{
    public double DeltaClose { get; set; }
    public double DeltaVolume { get; set; }
}
