/*
 * Declares a session contract with a settable currency ISO code.
 */
namespace SharedLibrary.Dto
{
    public interface ISession
    {
        public string CurrencyIsoCode { get; set; }
    }
}
