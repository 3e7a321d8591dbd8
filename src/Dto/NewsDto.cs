/*
 * One news item: symbol, date as a string, integer sentiment and text.
 */
namespace SharedLibrary.Dto;

public class NewsDto
{
   public int Id { get; set; }
   public string Symbol { get; set; }
   public string Date { get; set; } 
   public int Sentiment { get; set; }
   public string Text { get; set; }

}
