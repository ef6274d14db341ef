/*
 * Loads the route network into a RoutesDataSet, either from the OLE DB database or from an XML
 * stream, saves it back as XML, and answers trip queries against it. Every query filters the
 * DataSet's tables with DataTable.Select on RouteNo, StationNo and Point. A bus stop's Point
 * orders it along its route, and a route with IsDirection set is only ridden toward higher Points.
 * GetRoutes, Travel and Distance are the building blocks that Journeys combines into one-, two-
 * and three-leg Traveller results, and Carfare prices a distance by bus type.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Xml;

namespace BusInfoService.Engine
{
	public sealed class Router
	{
		/// <summary>
		/// Private, so the class is reached only through its static members.
		/// </summary>
		private Router()
		{
		}

		/// <summary>
		/// Registers the code pages, windows-874 among them, that Save writes and
		/// BuildRoutesData(Stream) reads.
		/// </summary>
		static Router()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		public static void Save(RoutesDataSet routesDataSet, string filename)
		{
			WriteXmlToFile(routesDataSet, filename);
		}

		/// <summary>
		/// Writes the whole DataSet as XML in the windows-874 code page.
		/// </summary>
		private static void WriteXmlToFile(DataSet thisDataSet, string filename)
		{
			// A null DataSet returns before the file is opened, so no file is created and an
			// existing one is not truncated.
			if (null == thisDataSet)
				return;

			// FileMode.Create replaces any existing file of the same name.
			FileStream fileToSaveTo = new FileStream(filename, FileMode.Create);
			XmlTextWriter xmlWrite = new XmlTextWriter(fileToSaveTo, Encoding.GetEncoding("windows-874"));
			// The declaration written here names windows-874, so a later XmlReader over the file
			// decodes the bytes with the same code page.
			xmlWrite.WriteStartDocument();
			thisDataSet.WriteXml(xmlWrite);
			// Closing the writer also closes the FileStream it wraps and flushes the buffered XML
			// to disk.
			xmlWrite.Close();
		}

		/// <summary>
		/// Reads a RoutesDataSet back from XML such as Save writes. The reader prohibits DTDs and
		/// has no resolver, so a document with a DTD throws and no external entity is fetched.
		/// XmlReader.Create leaves the stream open, and closing it remains the caller's job.
		/// </summary>
		public static RoutesDataSet BuildRoutesData(Stream sw)
		{
			try
			{
				RoutesDataSet routesDataSet = new RoutesDataSet();
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				routesDataSet.ReadXml(XmlReader.Create(sw, settings));
				return routesDataSet;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Fills a fresh RoutesDataSet from the database. One connection is opened once and shared
		/// by the five gateways, and each gateway runs its stored procedure and fills its own
		/// table. The finally block closes the connection even when a fill throws, and closing it
		/// again after the normal Close is allowed by OleDbConnection.
		/// </summary>
		public static RoutesDataSet BuildRoutesData()
		{
			OleDbConnection connection = null;

			try
			{
				connection = new OleDbConnection(Configuration.ConnectionString);
				connection.Open();

				RoutesDataSet routesDataSet = new RoutesDataSet();

				RoutesGateway routesGateway = new RoutesGateway(connection);
				routesGateway.GetList(routesDataSet);

				BusStopsGateway busStopsGateway = new BusStopsGateway(connection);
				busStopsGateway.GetList(routesDataSet);

				StationsGateway stationsGateway = new StationsGateway(connection);
				stationsGateway.GetList(routesDataSet);

				BusTypesGateway busTypesGateway = new BusTypesGateway(connection);
				busTypesGateway.GetList(routesDataSet);

				CarfareRatesGateway carfareRatesGateway = new CarfareRatesGateway(connection);
				carfareRatesGateway.GetList(routesDataSet);

				connection.Close();
				return routesDataSet;
			}
			finally
			{
				if (null != connection)
					connection.Close();
			}
		}

		/// <summary>
		/// Finds routes that serve both stations by pairing every bus stop at the start with every
		/// bus stop at the destination that has the same RouteNo. Equal station numbers, or a
		/// number matching zero or several station rows, give an empty array. A route is added once
		/// per matching pair, so a station with two stops on one route can list that route twice.
		/// </summary>
		public static RoutesDataSet.Route[] GetRoutes(int startStation, int destinationStation, RoutesDataSet routesDataSet)
		{
			ArrayList routes = new ArrayList();

			if (startStation == destinationStation)
				return new RoutesDataSet.Route[0]; // same station

			// Invariant formatting keeps the filter expression independent of the current culture,
			// and the same pattern is used by every Select below.
			RoutesDataSet.Station[] startStationList = routesDataSet.Stations.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "StationNo={0}", startStation)) as RoutesDataSet.Station[];
			if (startStationList.Length != 1)
				return new RoutesDataSet.Route[0]; // no station found

			RoutesDataSet.Station[] destinationStationList = routesDataSet.Stations.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "StationNo={0}", destinationStation)) as RoutesDataSet.Station[];
			if (destinationStationList.Length != 1)
				return new RoutesDataSet.Route[0]; // no station found

			// Every stop pair is compared, so the work grows with the product of the two stations'
			// stop counts.
			foreach (RoutesDataSet.BusStop startBusStop in startStationList[0].GetBusStops())
			{
				foreach (RoutesDataSet.BusStop destinationBusStop in destinationStationList[0].GetBusStops())
				{
					if (startBusStop.RouteNo == destinationBusStop.RouteNo)
					{
						// With IsDirection set, the destination stop must not lie before the start
						// stop. For example, start Point 3 with destination Point 5 is kept, while
						// start 7 with destination 4 is dropped; a route without the flag keeps
						// both, and equal Points are kept either way.
						if (startBusStop.Route.IsDirection)
						{
							if (startBusStop.Point <= destinationBusStop.Point)
								routes.Add(startBusStop.Route);
						}
						else
							routes.Add(startBusStop.Route);
					}
				}
			}

			if (routes.Count == 0)
				return new RoutesDataSet.Route[0];
			else
				return (RoutesDataSet.Route[])routes.ToArray(typeof(RoutesDataSet.Route));
		}

		/// <summary>
		/// Lists the route of every bus stop at one station, in GetBusStops order. A route appears
		/// once per stop it has there, and a number matching zero or several station rows gives an
		/// empty array.
		/// </summary>
		public static RoutesDataSet.Route[] GetRoutes(int stationNo, RoutesDataSet routesDataSet)
		{
			ArrayList routes = new ArrayList();

			RoutesDataSet.Station[] stationList = routesDataSet.Stations.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "StationNo={0}", stationNo)) as RoutesDataSet.Station[];
			if (stationList.Length != 1)
				return new RoutesDataSet.Route[0]; // no station found

			foreach (RoutesDataSet.BusStop busStop in stationList[0].GetBusStops())
				routes.Add(busStop.Route);

			if (routes.Count == 0)
				return new RoutesDataSet.Route[0];
			else
				return (RoutesDataSet.Route[])routes.ToArray(typeof(RoutesDataSet.Route));
		}

		/// <summary>
		/// Returns the bus stops ridden from the start station to the destination on one route, in
		/// riding order. It works from Point ranges alone, so every stop of the route between the
		/// two Points is included, whatever its station.
		/// </summary>
		public static RoutesDataSet.BusStop[] Travel(int routeNo, int startStation, int destinationStation, RoutesDataSet routesDataSet)
		{
			ArrayList busStops = new ArrayList();

			RoutesDataSet.BusStop[] startBusStops = routesDataSet.BusStops.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RouteNo={0} and StationNo={1}", routeNo, startStation), "Point ASC") as RoutesDataSet.BusStop[];
			if (startBusStops.Length == 0)
				return new RoutesDataSet.BusStop[0];
			// When the start station is on the route several times, the ascending sort makes its
			// lowest Point the boarding stop.
			RoutesDataSet.BusStop startBusStop = startBusStops[0];

			RoutesDataSet.BusStop[] destinationBusStops = routesDataSet.BusStops.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RouteNo={0} and StationNo={1}", routeNo, destinationStation), "Point ASC") as RoutesDataSet.BusStop[];
			if (destinationBusStops.Length == 0)
				return new RoutesDataSet.BusStop[0];
			// The last row in ascending order is the destination's highest Point, which makes the
			// forward range as long as possible.
			RoutesDataSet.BusStop destinationBusStop = destinationBusStops[destinationBusStops.Length - 1];

			RoutesDataSet.BusStop[] routeBusStops;
			// Example: start Point 2 and destination Point 6 give the stops at Points 2 through 6,
			// ascending. Start 6 and destination 2 give 6 down to 2 on a route without
			// IsDirection, and an empty array on a route with it. Equal Points also fall through,
			// so a route without the flag yields just that one stop.
			if (startBusStop.Point < destinationBusStop.Point)
				routeBusStops = routesDataSet.BusStops.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RouteNo={0} and Point >= {1} and Point <= {2}", routeNo, startBusStop.Point, destinationBusStop.Point), "Point ASC") as RoutesDataSet.BusStop[];
			else if (false == startBusStop.Route.IsDirection)
				routeBusStops = routesDataSet.BusStops.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RouteNo={0} and Point >= {1} and Point <= {2}", routeNo, destinationBusStop.Point, startBusStop.Point), "Point desc") as RoutesDataSet.BusStop[];
			else
				routeBusStops = new RoutesDataSet.BusStop[0];
			
			foreach (RoutesDataSet.BusStop busStop in routeBusStops)
				busStops.Add(busStop);

			if (busStops.Count == 0)
				return new RoutesDataSet.BusStop[0];
			else
				return (RoutesDataSet.BusStop[])busStops.ToArray(typeof(RoutesDataSet.BusStop));
		}

		/// <summary>
		/// Gives the distance between two stations on one route as the difference of their bus
		/// stops' Distance values. Each station must have exactly one stop on the route, or the
		/// result is 0; this includes a loop whose first and last stops share a station. Example:
		/// start Distance 1200 and destination Distance 4500 with the start's Point lower give
		/// 3300. The reverse order gives 3300 on a route without IsDirection and 0 on a route with
		/// it.
		/// </summary>
		public static int Distance(int routeNo, int startStation, int destinationStation, RoutesDataSet routesDataSet)
		{
			RoutesDataSet.BusStop[] startBusStops = routesDataSet.BusStops.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RouteNo={0} and StationNo={1}", routeNo, startStation)) as RoutesDataSet.BusStop[];
			if (1 != startBusStops.Length)
				return 0;

			RoutesDataSet.BusStop[] destinationBusStops = routesDataSet.BusStops.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RouteNo={0} and StationNo={1}", routeNo, destinationStation)) as RoutesDataSet.BusStop[];
			if (1 != destinationBusStops.Length)
				return 0;

			if (startBusStops[0].Point < destinationBusStops[0].Point)
				return destinationBusStops[0].Distance - startBusStops[0].Distance;
			else if (false == startBusStops[0].Route.IsDirection)
				return startBusStops[0].Distance - destinationBusStops[0].Distance;
			else
				return 0;
		}

		/// <summary>
		/// Builds trip options between two stations as Traveller objects, each holding one Travelog
		/// per leg. A route serving both stations gives one-leg trips. Otherwise it tries one
		/// change at an interchange station reached forward on a route from the start. Only when no
		/// such trip exists does it fall back to two changes, drawn from the candidates gathered in
		/// destinationRoutesHashtable.
		/// </summary>
		public static Traveller[] Journeys(int startStation, int destinationStation, RoutesDataSet routesDataSet)
		{
			ArrayList journeys = new ArrayList();

			// Keyed by a candidate second-change station number, each entry holds the first
			// two-leg Traveller found that ends at that station.
			Hashtable destinationRoutesHashtable = new Hashtable();
            
            RoutesDataSet.Route[] startRoutes = Router.GetRoutes(startStation, destinationStation, routesDataSet);
			if (startRoutes.Length == 0) // not in same routes
			{
                // must go with interchange stations
				startRoutes = Router.GetRoutes(startStation, routesDataSet);

                // Every route through the start station is tried, and each stop on that route is a
                // possible change point.
                foreach (RoutesDataSet.Route startRoute in startRoutes)
                {
                    
                    foreach (RoutesDataSet.BusStop middleBusStop in startRoute.GetBusStops())
                    {

                        if (!middleBusStop.Station.IsInterchange)
                            continue; // interchange station only

                        // A one-way route is not ridden backward to reach the interchange.
                        if (Router.Travel(startRoute.RouteNo, startStation, middleBusStop.StationNo, routesDataSet).Length == 0)
                            continue;

                        // Only the first route from the interchange to the destination is used for
                        // the second leg, even when several qualify.
                        RoutesDataSet.Route[] destinationRoutes = Router.GetRoutes(middleBusStop.StationNo, destinationStation, routesDataSet);
                        if (destinationRoutes.Length != 0)
                        {
                            Traveller traveller = new Traveller();
                            traveller.StartRoute = startRoute.RouteNo;
                            traveller.StartStation = startStation;
                            traveller.InterchangeStation = middleBusStop.StationNo;
                            traveller.DestinationRoute = destinationRoutes[0].RouteNo;
                            traveller.DestinationStation = destinationStation;

                            // Each leg's length comes from Distance, so a leg is recorded as 0
                            // when one of its stations has several stops on that route.
                            int distance = Router.Distance(startRoute.RouteNo, startStation, middleBusStop.StationNo, routesDataSet);
                            traveller.AddTravelog(new Travelog(startRoute.RouteNo, startStation, middleBusStop.StationNo, distance));

                            distance = Router.Distance(destinationRoutes[0].RouteNo, middleBusStop.StationNo, destinationStation, routesDataSet);
                            traveller.AddTravelog(new Travelog(destinationRoutes[0].RouteNo, middleBusStop.StationNo, destinationStation, distance));

                            journeys.Add(traveller);
                        }
                        else
                        {
                            // A stop at the start station itself is not expanded into two-change
                            // candidates.
                            if (startStation == middleBusStop.StationNo)
                                continue;

                            // No route links this interchange to the destination, so every station
                            // reached forward from it on any of its routes, except the start,
                            // becomes a candidate for a second change. Candidates are not limited
                            // to interchange stations. On these Travellers, DestinationRoute and
                            // DestinationStation name the candidate rather than the final
                            // destination.
                            RoutesDataSet.Route[] middleRoutes = Router.GetRoutes(middleBusStop.StationNo, routesDataSet);
                            foreach (RoutesDataSet.Route middleRoute in middleRoutes)
                            {
                                foreach (RoutesDataSet.BusStop destinationBusStop in middleRoute.GetBusStops())
                                {
                                    if (startStation == destinationBusStop.StationNo)
                                        continue;

                                    // Nor backward to the second interchange.
                                    if (Router.Travel(middleRoute.RouteNo, middleBusStop.StationNo, destinationBusStop.StationNo, routesDataSet).Length == 0)
                                        continue;

                                    // The first path found to a candidate wins, because the table
                                    // is shared across all start routes and interchanges and later
                                    // paths to the same station are ignored.
                                    if (false == destinationRoutesHashtable.ContainsKey(destinationBusStop.StationNo))
                                    {
                                        Traveller traveller = new Traveller();
                                        traveller.StartRoute = startRoute.RouteNo;
                                        traveller.StartStation = startStation;
                                        traveller.InterchangeStation = middleBusStop.StationNo;
                                        traveller.DestinationRoute = destinationBusStop.RouteNo;
                                        traveller.DestinationStation = destinationBusStop.StationNo;

                                        int distance = Router.Distance(startRoute.RouteNo, startStation, middleBusStop.StationNo, routesDataSet);
                                        traveller.AddTravelog(new Travelog(startRoute.RouteNo, startStation, middleBusStop.StationNo, distance));

                                        distance = Router.Distance(destinationBusStop.RouteNo, middleBusStop.StationNo, destinationBusStop.StationNo, routesDataSet);
                                        traveller.AddTravelog(new Travelog(destinationBusStop.RouteNo, middleBusStop.StationNo, destinationBusStop.StationNo, distance));

                                        destinationRoutesHashtable.Add(destinationBusStop.StationNo, traveller);
                                    }
                                }
                            }
                        }
                    }
                }

                // Two-change trips are considered only when no one-change trip was found.
                if (journeys.Count == 0)
                {
                    // Hashtable enumeration order is not defined, so the order of these trips can
                    // vary between runs.
                    IDictionaryEnumerator enumerator = destinationRoutesHashtable.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // A candidate with a route to the destination gets a third leg appended on
                        // the first such route, and candidates without one are dropped. The
                        // Traveller's DestinationRoute and DestinationStation keep the second
                        // leg's values.
                        RoutesDataSet.Route[] destinationRoutes = Router.GetRoutes((int)enumerator.Key, destinationStation, routesDataSet);
                        if (destinationRoutes.Length != 0)
                        {
                            Traveller traveller = enumerator.Value as Traveller;

                            int distance = Router.Distance(destinationRoutes[0].RouteNo, (int)enumerator.Key, destinationStation, routesDataSet);
                            traveller.AddTravelog(new Travelog(destinationRoutes[0].RouteNo, (int)enumerator.Key, destinationStation, distance));

                            journeys.Add(traveller);
                        }
                    }

                    if (journeys.Count == 0)
                        return new Traveller[0];
                    else
                        return (Traveller[])journeys.ToArray(typeof(Traveller));               
                }
                else
                    return (Traveller[])journeys.ToArray(typeof(Traveller));
            }
            else // in same routes
            {
                // Each shared route gives a one-leg Traveller whose interchange equals the start.
                // A route that GetRoutes listed twice yields two identical trips.
                foreach (RoutesDataSet.Route startRoute in startRoutes)
                {
                    Traveller traveller = new Traveller();
                    traveller.StartRoute = startRoute.RouteNo;
                    traveller.StartStation = startStation;
                    traveller.InterchangeStation = startStation;
                    traveller.DestinationRoute = startRoute.RouteNo;
                    traveller.DestinationStation = destinationStation;

                    int distance = Router.Distance(startRoute.RouteNo, startStation, destinationStation, routesDataSet);
                    traveller.AddTravelog(new Travelog(startRoute.RouteNo, startStation, destinationStation, distance));

                    journeys.Add(traveller);
                }
                if (journeys.Count == 0)
                    return new Traveller[0];
                else
                    return (Traveller[])journeys.ToArray(typeof(Traveller));
            }
		}

		/// <summary>
		/// For each route through the station, builds a one-leg trip from the route's lowest-Point
		/// stop to its highest-Point stop, not from the given station itself. A route appears once
		/// per stop it has at the station.
		/// </summary>
		public static Traveller[] Journeys(int stationNo, RoutesDataSet routesDataSet)
		{
			ArrayList journeys = new ArrayList();

			RoutesDataSet.Route[] startRoutes = Router.GetRoutes(stationNo, routesDataSet);
			if (startRoutes.Length == 0)
				return new Traveller[0];
			else
			{
				foreach (RoutesDataSet.Route route in startRoutes)
				{
					Traveller traveller = new Traveller();

					RoutesDataSet.BusStop[] busStops = routesDataSet.BusStops.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RouteNo={0}", route.RouteNo), "Point ASC") as RoutesDataSet.BusStop[];
					if (busStops.Length == 0)
						continue; // no bus-stop found!!

					// The route's ends are taken by Point. Distance returns 0 when an end station
					// has several stops on the route; for example, a loop that starts and ends at
					// station 10 yields two rows for that station.
					int firstPointStationNo = busStops[0].StationNo;
					int lastPointStationNo = busStops[busStops.Length - 1].StationNo;

					traveller.StartRoute = route.RouteNo;
					traveller.StartStation = firstPointStationNo;
					traveller.InterchangeStation = firstPointStationNo;
					traveller.DestinationRoute = route.RouteNo;
					traveller.DestinationStation = lastPointStationNo;

					int distance = Router.Distance(route.RouteNo, firstPointStationNo, lastPointStationNo, routesDataSet);
					traveller.AddTravelog(new Travelog(route.RouteNo, firstPointStationNo, lastPointStationNo, distance));

					journeys.Add(traveller);
				}

				if (journeys.Count == 0)
					return new Traveller[0];
				else
					return (Traveller[])journeys.ToArray(typeof(Traveller));
			}
		}

		/// <summary>
		/// Builds the same end-to-end trip as the per-station overload for route rows in
		/// DisplayOrder, skipping routes that have no bus stops.
		/// </summary>
		public static Traveller[] Journeys(RoutesDataSet routesDataSet)
		{
			ArrayList journeys = new ArrayList();

			// Here Select is used only to sort by DisplayOrder, without a filter.
			RoutesDataSet.Route[] routes = routesDataSet.Routes.Select("", "DisplayOrder ASC") as RoutesDataSet.Route[];
			if (routes.Length == 0)
				return new Traveller[0]; // not routes found
			else
			{
				foreach (RoutesDataSet.Route route in routes)
				{
					Traveller traveller = new Traveller();
					RoutesDataSet.BusStop[] busStops = routesDataSet.BusStops.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RouteNo={0}", route.RouteNo), "Point ASC") as RoutesDataSet.BusStop[];
					if (busStops.Length == 0)
						continue; // no bus-stop found!!

					int firstPointStationNo = busStops[0].StationNo;
					int lastPointStationNo = busStops[busStops.Length - 1].StationNo;

					traveller.StartRoute = route.RouteNo;
					traveller.StartStation = firstPointStationNo;
					traveller.InterchangeStation = firstPointStationNo;
					traveller.DestinationRoute = route.RouteNo;
					traveller.DestinationStation = lastPointStationNo;

					int distance = Router.Distance(route.RouteNo, firstPointStationNo, lastPointStationNo, routesDataSet);
					traveller.AddTravelog(new Travelog(route.RouteNo, firstPointStationNo, lastPointStationNo, distance));

					journeys.Add(traveller);
				}

				if (journeys.Count == 0)
					return new Traveller[0];
				else
					return (Traveller[])journeys.ToArray(typeof(Traveller));
			}
		}

		/// <summary>
		/// Builds the same end-to-end trip for the route rows matching routeNo. An unknown number
		/// gives an empty array, as does a route with no bus stops.
		/// </summary>
		public static Traveller[] RouteJourneys(int routeNo, RoutesDataSet routesDataSet)
		{
			ArrayList journeys = new ArrayList();

			RoutesDataSet.Route[] routes = routesDataSet.Routes.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RouteNo={0}", routeNo), "DisplayOrder ASC") as RoutesDataSet.Route[];
			if (routes.Length == 0)
				return new Traveller[0]; // not routes found

			foreach (RoutesDataSet.Route route in routes)
			{
				Traveller traveller = new Traveller();
				RoutesDataSet.BusStop[] busStops = routesDataSet.BusStops.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "RouteNo={0}", route.RouteNo), "Point ASC") as RoutesDataSet.BusStop[];
				if (busStops.Length == 0)
					continue; // no bus-stop found!!

				int firstPointStationNo = busStops[0].StationNo;
				int lastPointStationNo = busStops[busStops.Length - 1].StationNo;

				traveller.StartRoute = route.RouteNo;
				traveller.StartStation = firstPointStationNo;
				traveller.InterchangeStation = firstPointStationNo;
				traveller.DestinationRoute = route.RouteNo;
				traveller.DestinationStation = lastPointStationNo;

				int distance = Router.Distance(route.RouteNo, firstPointStationNo, lastPointStationNo, routesDataSet);
				traveller.AddTravelog(new Travelog(route.RouteNo, firstPointStationNo, lastPointStationNo, distance));

				journeys.Add(traveller);
			}

			if (journeys.Count == 0)
				return new Traveller[0];
			else
				return (Traveller[])journeys.ToArray(typeof(Traveller));
		}

		/// <summary>
		/// Looks up the fare for a bus type and distance, where a rate row matches when MinDistance
		/// &lt;= distance &lt;= MaxDistance, both ends inclusive. Example: distance 8 matches a row
		/// spanning 0 to 8 and also one that starts at 8. When ranges overlap, the first row Select
		/// returns wins, and with no matching row the result is 999.
		/// </summary>
		public static decimal Carfare(int busTypeNo, int distance, RoutesDataSet routesDataSet)
		{
			RoutesDataSet.CarfareRate[] rates = routesDataSet.CarfareRates.Select(string.Format(System.Globalization.CultureInfo.InvariantCulture, "BusTypeNo={0} and MinDistance <= {1} and MaxDistance >= {2}", busTypeNo, distance, distance)) as RoutesDataSet.CarfareRate[];
			if (rates.Length == 0)
				return 999;
			else
				return rates[0].Carfare;
		}
	}
}
