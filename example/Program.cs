/*
 * Takes a routes database path and two station numbers from the command line, loads the whole
 * database into a RoutesDataSet, and prints every journey Router finds between the stations, one
 * line per leg.
 */
using System;
using BusInfoService.Engine;

namespace BusInfoService.Example
{
	/// <summary>
	/// Plans a trip between two stations of a routes database and prints every leg of each journey.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			// Three arguments are needed; with fewer, the usage line is printed and the exit code
			// is 1.
			if (args.Length < 3)
			{
				Console.WriteLine("usage: dotnet run --project example -- <routes database> <start station> <destination station>");
				return 1;
			}

			// BuildRoutesData reads this static setting, so it must be assigned before the call
			// below.
			Configuration.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + args[0];
			RoutesDataSet routesDataSet = Router.BuildRoutesData();
			int startStation = int.Parse(args[1]);
			int destinationStation = int.Parse(args[2]);

			Traveller[] journeys = Router.Journeys(startStation, destinationStation, routesDataSet);
			// Finding no journey still ends with exit code 0.
			if (journeys.Length == 0)
				Console.WriteLine("No journey from station {0} to station {1}.", startStation, destinationStation);

			foreach (Traveller traveller in journeys)
			{
				Console.WriteLine("Journey from station {0} to station {1}:", startStation, destinationStation);
				foreach (Travelog travelog in traveller.Travelogs)
					Console.WriteLine("  route {0}: station {1} to station {2}, distance {3}", travelog.RouteNo, travelog.StartStation, travelog.DestinationStation, travelog.Distance);
			}
			return 0;
		}
	}
}
