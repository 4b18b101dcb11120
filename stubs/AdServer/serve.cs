#:project ../Stubs.csproj
// Runs the ad server stand-in until Enter: cd stubs/AdServer && dotnet run serve.cs [port] (default 8090).
// The game then runs against it with STANDIN_HOSTS=ads.example=http://127.0.0.1:8090 set.
using var server = new UnityEngine.StandIn.AdServer(args.Length > 0 ? int.Parse(args[0]) : 8090);
System.Console.WriteLine("ad server on " + server.Url + " (Enter stops it)");
System.Console.ReadLine();
