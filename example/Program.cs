// Example: signs in through CapitalUtils and runs the week simulation of the sample data's symbol,
// against the stand-in (stubs/ApiStandIn) started as the README says.
// Arguments: <base URL> <API key> <identifier> <password>
using Data.Entities;
using SharedLibrary.Dto;
using SharedLibrary.Utils;

// Exactly four positional arguments are read; with fewer, the indexing throws before any request
// is sent.
var (baseUrl, apiKey, identifier, password) = (args[0], args[1], args[2], args[3]);

var key = await CapitalUtils.CapitalGetEncriptioKey($"{baseUrl}/api/v1/session/encryptionKey", apiKey);
// A null key skips the session request, so a failed key fetch and a refused password both end at
// the same message below.
var session = key == null ? null : await CapitalUtils.CapitalCreateSession(new CapitalSessionRequest
{
    Identifier = identifier,
    Password = CapitalUtils.EncryptPassword(key.EncryptionKey, key.TimeStamp, password),
    EncryptedPassword = true
}, $"{baseUrl}/api/v1/session", apiKey);
if (session == null)
{
    Console.WriteLine("Sign-in refused");
    return;
}
// Only whether each token came back is printed, not the token itself.
Console.WriteLine($"Account:{session.CurrentAccountId} CST:{session.Cst != null} X-SECURITY-TOKEN:{session.XSecurityToken != null}");

const string symbol = "SPX";
int type = (int)StrategyType.WEEK;
// SimulateTrading hands back the day to resume from, and the loop stops once that is an empty
// string.
for (string day = "20250630"; day != "";)
{
    Console.WriteLine($"Simulating {symbol} from {day}");
    day = await TradeUtils.SimulateTrading(baseUrl, symbol, day, "example", 0.02, true, CalendarUtils.GetCalendar(symbol), "30min", type, 0.0005);

    // A null result, as on a not-found answer, just skips the print.
    var trade = await HttpUtils.Get<TradeSimulation>($"{baseUrl}/api/trade/get-trade-for-simulation?symbol={symbol}&type={type}&status=Close");
    if (trade != null)
    {
        Console.WriteLine($"  last closed trade: {trade.Day}-{trade.CloseDay} {trade.StrategyName} entry:{trade.AinP:F2} exit:{trade.AoutP:F2} P/L:{trade.PL:F2} ({trade.PLPerc:P2})");
    }
    Console.WriteLine($"  next day:\"{day}\"");
}
