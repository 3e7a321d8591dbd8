/*
 * One dated entry holding the two figures PlCurrency and PlPerc.
 */
using System;

namespace SharedLibrary.Dto;

public class DashboardDailyProfit
{
    public DateTime Date { get; set; }
    public double PlCurrency { get; set; }
    public double PlPerc { get; set; }
}
