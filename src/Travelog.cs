/*
 * Holds one journey leg as four integers (route number, start and destination station, distance),
 * all set by the constructor and writable later.
 */
namespace BusInfoService.Engine {
	public class Travelog {
		private int _distance;
		private int _routeNo;
		private int _startStation;
		private int _destinationStation;
		
		/// <summary>
		/// Stores each argument through its property with no range check, so negative values are
		/// accepted.
		/// </summary>
		public Travelog(int routeNo, int startStation, int destinationStation, int distance) {
			RouteNo = routeNo;
			StartStation = startStation;
			DestinationStation = destinationStation;
			Distance = distance;
		}
		
		public int Distance {
			get { return _distance; }
			set { _distance = value; }
		}
		
		public int RouteNo {
			get { return _routeNo; }
			set { _routeNo = value; }
		}
		
		public int StartStation {
			get { return _startStation; }
			set { _startStation = value; }
		}
		
		public int DestinationStation {
			get { return _destinationStation; }
			set { _destinationStation = value; }
		}
	}
}
