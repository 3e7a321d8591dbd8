/*
 * Holds a Min and Max DateTime; no code here keeps Min at or before Max.
 */
using System;

namespace SharedLibrary.Dto;

public class DateRangeDto
{
    public DateTime Min { get; set; }
    public DateTime Max { get; set; }
}
