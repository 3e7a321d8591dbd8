// Stand-in for the two servers that SharedLibrary calls and that can't be had here: the trading
// system's web API and the broker's session API. It answers as JSON with the property names as
// written, since HttpUtils.Post<T,U> reads its answer case-sensitively.
using System.Text.Json;

namespace ApiStandIn;

public static class StandIn
{
    /// <summary>
    /// Settings: --data (the JSON data file, unless data is given), --Broker:ApiKey,
    /// --Broker:Identifier, --Broker:Password, --Broker:AccountId, --Broker:Currency, --urls.
    /// </summary>
    public static WebApplication Build(string[] args, StandInData? data = null)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();

        data ??= JsonSerializer.Deserialize<StandInData>(File.ReadAllText(app.Configuration["data"]!))!;
        WebApiRoutes.Map(app, data);
        BrokerRoutes.Map(app, app.Configuration.GetSection("Broker"));
        return app;
    }
}
