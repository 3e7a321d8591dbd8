/*
 * An empty type: JSON deserialized into it keeps no fields.
 */
namespace SharedLibrary.Dto;

public class Instrument
{
}
