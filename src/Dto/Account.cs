/*
 * Has no members, so any JSON deserialized into it is dropped.
 */
namespace SharedLibrary.Dto;

public class Account
{
}
