/*
 * Holds a journey's start, destination and interchange station and route numbers, plus Travelog
 * legs appended in order via AddTravelog.
 */
using System;
using System.Collections;

namespace BusInfoService.Engine {
	public class Traveller {
		/// <summary>
		/// Untyped list holding Travelog legs in insertion order.
		/// </summary>
		private ArrayList _travelogs;
		
		private int _interchangeStation;
		private int _startRoute;
		private int _startStation;
		private int _destinationRoute;
		private int _destinationStation;
		
		public Traveller() {
			this._travelogs = new ArrayList();
		}
		
		/// <summary>
		/// Returns true for any leg count except one, so zero legs also reads as an interchange.
		/// </summary>
		public bool IsInterchange {
			get { 
				if (1 == this._travelogs.Count)
					return false;
				else
					return true;
			}
		}
		
		public int InterchangeStation {
			set { _interchangeStation = value; }
			get { return _interchangeStation; }
		}
		
		public int StartRoute {
			set { _startRoute = value; }
			get { return _startRoute; }
		}
		
		public int StartStation {
			set { _startStation = value; }
			get { return _startStation; }
		}
		
		public int DestinationRoute {
			set { _destinationRoute = value; }
			get { return _destinationRoute; }
		}
		
		public int DestinationStation {
			set { _destinationStation = value; }
			get { return _destinationStation; }
		}
		
		public Travelog[] Travelogs {
			// Copies the list into a new array, so editing it leaves the stored legs unchanged.
			get { return(Travelog[]) _travelogs.ToArray(typeof(Travelog)); }
		}

		public void AddTravelog(Travelog travelog) {
			this._travelogs.Add(travelog);
		}
	}
}
