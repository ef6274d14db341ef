/*
 * Fills the BusStops table of a caller's RoutesDataSet by running the GetBusStops stored procedure
 * on the reused Gateway select command, cleared of earlier parameters, then returns every row that
 * table holds.
 */
using System.Data;
using System.Data.OleDb;

namespace BusInfoService.Engine
{
	public class BusStopsGateway : Gateway
	{
		public BusStopsGateway(OleDbConnection connection)
			: base(connection)
		{
		}

		public RoutesDataSet.BusStop[] GetList(RoutesDataSet routesDataSet)
		{
			OleDbCommand selectCommand = this.Adapter.SelectCommand;
			selectCommand.CommandText = "GetBusStops";
			selectCommand.CommandType = CommandType.StoredProcedure;
			selectCommand.Parameters.Clear();      

			this.Adapter.Fill(routesDataSet, routesDataSet.BusStops.TableName);

			return (RoutesDataSet.BusStop[])routesDataSet.BusStops.Select();
		}
	}
}
