/*
 * Defines an in-memory typed schema for bus routes: five tables, each producing its own DataRow
 * subclass, and two relations that let a bus stop reach its route and station and let a route or
 * station list its stops. The constructor must add every table before the relations, since
 * Relations.Add needs columns of tables already in the set. Row properties read a column by name
 * and cast it, so a DBNull value in that column throws InvalidCastException.
 */
using System;
using System.Data;

namespace BusInfoService.Engine
{
	/// <summary>
	/// Typed data set of the routes database. Each bus stop belongs to a route by RouteNo and to a
	/// station by StationNo; the relations have no constraints, so the tables can be filled in any
	/// order.
	/// </summary>
	public class RoutesDataSet : DataSet
	{
		/// <summary>
		/// Tables are created with the set and never reassigned in this class, so the properties
		/// below always return the same instances.
		/// </summary>
		private RoutesDataTable routes = new RoutesDataTable();
		private BusStopsDataTable busStops = new BusStopsDataTable();
		private StationsDataTable stations = new StationsDataTable();
		private BusTypesDataTable busTypes = new BusTypesDataTable();
		private CarfareRatesDataTable carfareRates = new CarfareRatesDataTable();

		public RoutesDataSet()
		{
			DataSetName = "RoutesDataSet";
			Tables.Add(routes);
			Tables.Add(busStops);
			Tables.Add(stations);
			Tables.Add(busTypes);
			Tables.Add(carfareRates);
			// The trailing false turns off constraint creation, so there is no unique key on
			// RouteNo and no foreign key on BusStops; duplicate route numbers and stops naming a
			// missing route or station are accepted.
			Relations.Add("RouteBusStops", routes.Columns["RouteNo"], busStops.Columns["RouteNo"], false);
			Relations.Add("StationBusStops", stations.Columns["StationNo"], busStops.Columns["StationNo"], false);
		}

		public RoutesDataTable Routes
		{
			get
			{
				return routes;
			}
		}

		public BusStopsDataTable BusStops
		{
			get
			{
				return busStops;
			}
		}

		public StationsDataTable Stations
		{
			get
			{
				return stations;
			}
		}

		public BusTypesDataTable BusTypes
		{
			get
			{
				return busTypes;
			}
		}

		public CarfareRatesDataTable CarfareRates
		{
			get
			{
				return carfareRates;
			}
		}

		// Each table makes rows of its own row class, so Select hands back arrays of that class.

		public class RoutesDataTable : DataTable
		{
			internal RoutesDataTable() : base("Routes")
			{
				// Rows.Add with plain values fills columns in this order, so callers pass RouteNo,
				// IsDirection, DisplayOrder.
				Columns.Add("RouteNo", typeof(int));
				Columns.Add("IsDirection", typeof(bool));
				Columns.Add("DisplayOrder", typeof(int));
			}

			/// <summary>
			/// Overriding both members makes NewRow, Rows.Add and GetChildRows produce Route
			/// objects, which the casts in BusStop.Route and the typed arrays depend on.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(Route);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new Route(builder);
			}
		}

		public class BusStopsDataTable : DataTable
		{
			internal BusStopsDataTable() : base("BusStops")
			{
				Columns.Add("RouteNo", typeof(int));
				Columns.Add("StationNo", typeof(int));
				// Distance is cumulative from the route's first stop; in the sample data route 10
				// has 0, 3 and 11, so stations 2 and 3 are 8 apart.
				Columns.Add("Point", typeof(int));
				Columns.Add("Distance", typeof(int));
			}

			protected override Type GetRowType()
			{
				return typeof(BusStop);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new BusStop(builder);
			}
		}

		public class StationsDataTable : DataTable
		{
			internal StationsDataTable() : base("Stations")
			{
				Columns.Add("StationNo", typeof(int));
				Columns.Add("IsInterchange", typeof(bool));
			}

			protected override Type GetRowType()
			{
				return typeof(Station);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new Station(builder);
			}
		}

		public class BusTypesDataTable : DataTable
		{
			internal BusTypesDataTable() : base("BusTypes")
			{
				Columns.Add("BusTypeNo", typeof(int));
			}

			protected override Type GetRowType()
			{
				return typeof(BusType);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new BusType(builder);
			}
		}

		public class CarfareRatesDataTable : DataTable
		{
			internal CarfareRatesDataTable() : base("CarfareRates")
			{
				Columns.Add("BusTypeNo", typeof(int));
				// The tests treat both bounds as inclusive: with ranges 0 to 10 and 11 to 20,
				// distances 10 and 11 fall in different rows.
				Columns.Add("MinDistance", typeof(int));
				Columns.Add("MaxDistance", typeof(int));
				Columns.Add("Carfare", typeof(decimal));
			}

			protected override Type GetRowType()
			{
				return typeof(CarfareRate);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new CarfareRate(builder);
			}
		}

		public class Route : DataRow
		{
			internal Route(DataRowBuilder builder) : base(builder)
			{
			}

			public int RouteNo
			{
				get
				{
					return (int)this["RouteNo"];
				}
			}

			public bool IsDirection
			{
				get
				{
					return (bool)this["IsDirection"];
				}
			}

			/// <summary>
			/// GetChildRows builds its array from the child table's row type, so the cast to
			/// BusStop[] holds; stops come in table order, with no sorting by Point.
			/// </summary>
			public BusStop[] GetBusStops()
			{
				return (BusStop[])GetChildRows("RouteBusStops");
			}
		}

		public class BusStop : DataRow
		{
			internal BusStop(DataRowBuilder builder) : base(builder)
			{
			}

			public int RouteNo
			{
				get
				{
					return (int)this["RouteNo"];
				}
			}

			public int StationNo
			{
				get
				{
					return (int)this["StationNo"];
				}
			}

			public int Point
			{
				get
				{
					return (int)this["Point"];
				}
			}

			public int Distance
			{
				get
				{
					return (int)this["Distance"];
				}
			}

			public Route Route
			{
				get
				{
					// GetParentRow returns null when no route has this RouteNo, which the
					// constraint-free relation allows.
					return (Route)GetParentRow("RouteBusStops");
				}
			}

			public Station Station
			{
				get
				{
					return (Station)GetParentRow("StationBusStops");
				}
			}
		}

		public class Station : DataRow
		{
			internal Station(DataRowBuilder builder) : base(builder)
			{
			}

			public bool IsInterchange
			{
				get
				{
					return (bool)this["IsInterchange"];
				}
			}

			public BusStop[] GetBusStops()
			{
				return (BusStop[])GetChildRows("StationBusStops");
			}
		}

		public class BusType : DataRow
		{
			internal BusType(DataRowBuilder builder) : base(builder)
			{
			}
		}

		public class CarfareRate : DataRow
		{
			internal CarfareRate(DataRowBuilder builder) : base(builder)
			{
			}

			public decimal Carfare
			{
				get
				{
					return (decimal)this["Carfare"];
				}
			}
		}
	}
}
