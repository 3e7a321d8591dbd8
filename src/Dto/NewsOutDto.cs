/*
 * Groups sentiments per symbol and date; Sentiments starts as an empty list.
 */
using System.Collections.Generic;

namespace SharedLibrary.Dto;

public class NewsOutDto
{
   public string Symbol { get; set; }
   public string Date { get; set; } 
   public List<int> Sentiments { get; set; } = [];

}
