/*
 * A type without members; as JSON it is only {}.
 */
namespace SharedLibrary.Dto;

public class Transaction
{
}
