/*
 * Record carrying 30-day trade summary figures plus a per-day breakdown; the summary values are
 * init-only, while DailyBreakdown stays settable.
 */
using System.Collections.Generic;

namespace SharedLibrary.Dto;

public record DashboardDto
{
    public double AverageReturnPerTrade30Days { get; init; }
    public int NumTradeLast30Days { get; init; }
    public double TotalReturn30Days { get; init; }
    public double RelativePerformanceSnP500 { get; init; }

    public List<DashboardDailyProfit> DailyBreakdown { get; set; }

    /// <summary>
    /// Returns all zeros and an empty, non-null list, so callers can iterate DailyBreakdown without
    /// a null check.
    /// </summary>
    public static DashboardDto Empty() =>
        new()
        {
            AverageReturnPerTrade30Days = 0,
            NumTradeLast30Days = 0,
            TotalReturn30Days = 0,
            RelativePerformanceSnP500 = 0,
            DailyBreakdown = new List<DashboardDailyProfit>()
        };
}
