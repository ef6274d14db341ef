/*
 * Fills the Stations table of a caller's RoutesDataSet from the GetStations stored procedure and
 * returns its rows typed.
 */
using System.Data;
using System.Data.OleDb;

namespace BusInfoService.Engine {
	public class StationsGateway : Gateway {
		public StationsGateway(OleDbConnection connection) : base(connection) {}
		
		public RoutesDataSet.Station[] GetList(RoutesDataSet routesDataSet) {
			OleDbCommand command = this.Adapter.SelectCommand;
			
			command.CommandText = "GetStations";
			command.CommandType = CommandType.StoredProcedure;
			// Drops parameters left on the reused select command before GetStations runs.
			command.Parameters.Clear();
			
			this.Adapter.Fill(routesDataSet, routesDataSet.Stations.TableName);
			
			return (RoutesDataSet.Station[]) routesDataSet.Stations.Select();
		}
	}
}
