/*
 * Loads routes via the GetRoutes stored procedure into a caller's RoutesDataSet and returns them
 * as typed rows.
 */
using System.Data;
using System.Data.OleDb;

namespace BusInfoService.Engine {
	public class RoutesGateway : Gateway {
		public RoutesGateway(OleDbConnection connection) : base(connection) {}
		
		public RoutesDataSet.Route[] GetList(RoutesDataSet routesDataSet) {
			OleDbCommand command = this.Adapter.SelectCommand;
			
			command.CommandText = "GetRoutes";
			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Clear();
			
			this.Adapter.Fill(routesDataSet, routesDataSet.Routes.TableName);
			
			// Returns all rows in the table, including any already there before this fill.
			return (RoutesDataSet.Route[]) routesDataSet.Routes.Select();
		}
	}
}
