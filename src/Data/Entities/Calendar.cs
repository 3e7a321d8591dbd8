namespace Data.Entities;

/// <summary>
/// One holiday of a trading calendar.
/// </summary>
public class Calendar
{
    public DateTime Date { get; set; }
    public string Name { get; set; }
}
