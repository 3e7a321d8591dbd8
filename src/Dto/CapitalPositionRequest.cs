/*
 * Has no members; serialized with System.Text.Json it writes {}.
 */
namespace SharedLibrary.Dto;

public class CapitalPositionRequest
{
}
