/*
 * Checks Router's loading, saving, route lookup, travel, distance, journey planning and fare
 * lookup, mostly against a six-station network that Sample builds in memory. One test instead
 * writes a temporary SQLite file from the Routes.sql schema and loads it through the static
 * connection string. Legs flattens a Traveller into "route:start-end=distance" tokens, so a whole
 * journey is compared as one string.
 */
using System;
using System.IO;
using BusInfoService.Engine;
using Microsoft.Data.Sqlite;
using Xunit;

namespace BusInfoService.Engine.Tests
{
	/// <summary>
	/// Route 10 runs both ways over stations 1, 2, 3; route 20 runs one way over 3, 4, 5; route 30
	/// runs both ways over 5, 6. Stations 3 and 5 are interchanges.
	/// </summary>
	public class RouterTests
	{
		private static RoutesDataSet Sample()
		{
			RoutesDataSet routesDataSet = new RoutesDataSet();
			// Route 20 is the only one-way route, and its DisplayOrder of 1 is why it comes first
			// when every route is listed.
			routesDataSet.Routes.Rows.Add(10, false, 2);
			routesDataSet.Routes.Rows.Add(20, true, 1);
			routesDataSet.Routes.Rows.Add(30, false, 3);
			for (int stationNo = 1; stationNo <= 6; stationNo++)
				routesDataSet.Stations.Rows.Add(stationNo, stationNo == 3 || stationNo == 5);
			// Each stop is RouteNo, StationNo, Point, Distance, with Distance cumulative, so route
			// 10 covers 11 from station 1 to 3.
			int[][] busStops = { new int[] { 10, 1, 1, 0 }, new int[] { 10, 2, 2, 3 }, new int[] { 10, 3, 3, 11 },
				new int[] { 20, 3, 1, 0 }, new int[] { 20, 4, 2, 5 }, new int[] { 20, 5, 3, 9 },
				new int[] { 30, 5, 1, 0 }, new int[] { 30, 6, 2, 4 } };
			foreach (int[] busStop in busStops)
				routesDataSet.BusStops.Rows.Add(busStop[0], busStop[1], busStop[2], busStop[3]);
			routesDataSet.BusTypes.Rows.Add(1);
			// Bus type 1 has rates for 0 to 10 and 11 to 20 only, leaving 21 and above with no
			// rate.
			routesDataSet.CarfareRates.Rows.Add(1, 0, 10, 8m);
			routesDataSet.CarfareRates.Rows.Add(1, 11, 20, 12.5m);
			return routesDataSet;
		}

		private static string Legs(Traveller traveller)
		{
			string legs = "";
			foreach (Travelog travelog in traveller.Travelogs)
				legs += string.Format("{0}:{1}-{2}={3} ", travelog.RouteNo, travelog.StartStation, travelog.DestinationStation, travelog.Distance);
			// Trim drops the space after the last token; a Traveller with no legs gives an empty
			// string.
			return legs.Trim();
		}

		[Fact]
		public void BuildRoutesDataLoadsEveryTableFromTheDatabase()
		{
			// A GUID name keeps runs apart, and Pooling=False lets the file be deleted once the
			// connection is disposed.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
			{
				connection.Open();
				SqliteCommand command = connection.CreateCommand();
				// The schema script is read from the test output folder and runs in the same
				// command as the inserts.
				command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Routes.sql"))
					+ "INSERT INTO Routes VALUES (10, 0, 2), (20, 1, 1); INSERT INTO Stations VALUES (1, 0), (3, 1), (4, 0);"
					+ "INSERT INTO BusStops VALUES (10, 1, 1, 0), (10, 3, 2, 11), (20, 3, 1, 0), (20, 4, 2, 5);"
					+ "INSERT INTO BusTypes VALUES (1); INSERT INTO CarfareRates VALUES (1, 0, 10, 8.5);";
				command.ExecuteNonQuery();
			}

			Configuration.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file;
			RoutesDataSet routesDataSet = Router.BuildRoutesData();
			// Assertions after deleting the file show the loaded data set needs no open
			// connection.
			File.Delete(file);

			Assert.Equal(2, routesDataSet.Routes.Rows.Count);
			Assert.Equal(3, routesDataSet.Stations.Rows.Count);
			Assert.Equal(4, routesDataSet.BusStops.Rows.Count);
			Assert.Single(routesDataSet.BusTypes.Rows);
			// Distance 5 falls in the 0 to 10 range, so the fare is that row's 8.5.
			Assert.Equal(8.5m, Router.Carfare(1, 5, routesDataSet));
			Assert.Equal("10:1-3=11 20:3-4=5", Legs(Router.Journeys(1, 4, routesDataSet)[0]));

			// The setting still names the file, which is now gone.
			Assert.ThrowsAny<Exception>(() => Router.BuildRoutesData());
			Assert.False(File.Exists(file));
		}

		[Fact]
		public void SaveWritesWindows874XmlThatBuildRoutesDataReadsBack()
		{
			string file = Path.GetTempFileName();
			Router.Save(Sample(), file);
			Assert.Contains("encoding=\"windows-874\"", File.ReadAllText(file));

			RoutesDataSet routesDataSet;
			using (FileStream stream = File.OpenRead(file))
				routesDataSet = Router.BuildRoutesData(stream);
			Assert.Equal(8, routesDataSet.BusStops.Rows.Count);
			Assert.Equal(12.5m, Router.Carfare(1, 15, routesDataSet));
			Assert.Equal("10:1-3=11 20:3-4=5", Legs(Router.Journeys(1, 4, routesDataSet)[0]));

			// Saving null must leave an existing file unchanged.
			File.WriteAllText(file, "kept");
			Router.Save(null, file);
			Assert.Equal("kept", File.ReadAllText(file));
			File.Delete(file);
		}

		[Fact]
		public void GetRoutesBetweenStationsKeepsTheDirectionOfOneWayRoutes()
		{
			RoutesDataSet routesDataSet = Sample();
			// Route 10 runs both ways, so either direction finds it; one-way route 20 is not found
			// from 5 to 3, and equal end stations find nothing.
			Assert.Equal(10, Assert.Single(Router.GetRoutes(1, 3, routesDataSet)).RouteNo);
			Assert.Equal(10, Assert.Single(Router.GetRoutes(3, 1, routesDataSet)).RouteNo);
			Assert.Equal(20, Assert.Single(Router.GetRoutes(3, 5, routesDataSet)).RouteNo);
			Assert.Empty(Router.GetRoutes(5, 3, routesDataSet));
			Assert.Empty(Router.GetRoutes(3, 3, routesDataSet));
		}

		[Fact]
		public void GetRoutesOfStationListsEveryRouteStoppingThere()
		{
			RoutesDataSet routesDataSet = Sample();
			RoutesDataSet.Route[] routes = Router.GetRoutes(3, routesDataSet);
			Assert.Equal(new int[] { 10, 20 }, new int[] { routes[0].RouteNo, routes[1].RouteNo });
			Assert.Empty(Router.GetRoutes(99, routesDataSet));
		}

		[Fact]
		public void TravelListsStopsInTravelOrder()
		{
			RoutesDataSet routesDataSet = Sample();
			Assert.Equal(new int[] { 1, 2, 3 }, Array.ConvertAll(Router.Travel(10, 1, 3, routesDataSet), busStop => busStop.StationNo));
			Assert.Equal(new int[] { 3, 2, 1 }, Array.ConvertAll(Router.Travel(10, 3, 1, routesDataSet), busStop => busStop.StationNo));
			// Riding against a one-way route gives no stops rather than a reversed list.
			Assert.Empty(Router.Travel(20, 5, 3, routesDataSet));
		}

		[Fact]
		public void DistanceIsTheDifferenceOfCumulativeDistances()
		{
			RoutesDataSet routesDataSet = Sample();
			// Stations 2 and 3 sit at 3 and 11, so both directions give 8; a one-way reversal or a
			// station off the route gives 0.
			Assert.Equal(8, Router.Distance(10, 2, 3, routesDataSet));
			Assert.Equal(8, Router.Distance(10, 3, 2, routesDataSet));
			Assert.Equal(0, Router.Distance(20, 5, 3, routesDataSet));
			Assert.Equal(0, Router.Distance(10, 1, 5, routesDataSet));
		}

		[Fact]
		public void JourneysTakeADirectTripElseOneChangeElseTwo()
		{
			RoutesDataSet routesDataSet = Sample();
			// A direct route wins, so no interchange is reported.
			Traveller direct = Assert.Single(Router.Journeys(1, 3, routesDataSet));
			Assert.False(direct.IsInterchange);
			Assert.Equal("10:1-3=11", Legs(direct));
			Traveller oneChange = Assert.Single(Router.Journeys(1, 4, routesDataSet));
			Assert.Equal(3, oneChange.InterchangeStation);
			Assert.Equal("10:1-3=11 20:3-4=5", Legs(oneChange));
			// Two changes are needed: route 10 to 3, route 20 to 5, then route 30 to 6.
			Assert.Equal("10:1-3=11 20:3-5=9 30:5-6=4", Legs(Assert.Single(Router.Journeys(1, 6, routesDataSet))));
			// Route 20 runs one way, so it is not ridden back from 5 to 3 on the first or second leg.
			Assert.Empty(Router.Journeys(5, 1, routesDataSet));
			// From 6, route 30 reaches 5, but getting to 4 would mean riding route 20 backwards.
			Assert.Empty(Router.Journeys(6, 4, routesDataSet));
		}

		[Fact]
		public void JourneysOfStationOfAllRoutesAndOfOneRouteRunEndToEnd()
		{
			RoutesDataSet routesDataSet = Sample();
			// Each route through station 3 is listed as one end-to-end leg.
			Assert.Equal(new string[] { "10:1-3=11", "20:3-5=9" }, Array.ConvertAll(Router.Journeys(3, routesDataSet), Legs));
			Assert.Equal(new string[] { "20:3-5=9", "10:1-3=11", "30:5-6=4" }, Array.ConvertAll(Router.Journeys(routesDataSet), Legs));
			Assert.Equal("30:5-6=4", Legs(Assert.Single(Router.RouteJourneys(30, routesDataSet))));
			Assert.Empty(Router.RouteJourneys(99, routesDataSet));
		}

		[Fact]
		public void CarfareTakesTheRateWhoseRangeHoldsTheDistance()
		{
			RoutesDataSet routesDataSet = Sample();
			Assert.Equal(8m, Router.Carfare(1, 0, routesDataSet));
			Assert.Equal(8m, Router.Carfare(1, 10, routesDataSet));
			Assert.Equal(12.5m, Router.Carfare(1, 11, routesDataSet));
			// 21 lies outside every range; for that case the expected fare is 999.
			Assert.Equal(999m, Router.Carfare(1, 21, routesDataSet));
		}
	}
}
