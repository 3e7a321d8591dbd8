// Stand-in for the trading system's web API and the broker's session API, on loopback.
ApiStandIn.StandIn.Build(args).Run();
