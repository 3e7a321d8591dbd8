/*
 * A from and to DateTime pair with no ordering check between them.
 */
using System;

namespace SharedLibrary.Dto;

public class PeriodDto
{
    public DateTime FromDate { get; set; } 
    public DateTime ToDate { get; set; }
}
