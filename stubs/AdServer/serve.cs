#:project ../Stubs.csproj
// Runs the ad server stand-in until Enter: cd stubs/AdServer && dotnet run serve.cs [port] (default 8090).
// The start (example/) points the game's ad host at http://127.0.0.1:8090 (STANDIN_HOSTS overrides it).
using var server = new UnityEngine.StandIn.AdServer(args.Length > 0 ? int.Parse(args[0]) : 8090);
System.Console.WriteLine("ad server on " + server.Url + " (Enter stops it)");
System.Console.ReadLine();
