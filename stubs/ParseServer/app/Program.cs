// Stand-in for the Parse service: console host of stubs/ParseServer/ParseStandInServer.cs.
//   dotnet run --project stubs/ParseServer/app --artifacts-path /tmp/parseserver -- [dataFile] [prefix]
// Defaults: parse-data.json beside the program, prefix from PARSE_URL or http://127.0.0.1:8765/.
using System;
using System.IO;
using System.Threading;

namespace ParseServerApp
{
	static class Program
	{
		static void Main(string[] args)
		{
			string dataFile = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "parse-data.json");
			string prefix = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("PARSE_URL") ?? "http://127.0.0.1:8765/";
			new ParseStandInServer(dataFile, prefix).Start();
			Console.WriteLine("Parse stand-in server on " + prefix + " serving " + dataFile);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
