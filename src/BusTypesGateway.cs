/*
 * Fills the BusTypes table of a caller's RoutesDataSet by running the GetBusTypes stored procedure
 * on the reused Gateway select command, cleared of earlier parameters, then returns every row that
 * table holds.
 */
using System.Data;
using System.Data.OleDb;

namespace BusInfoService.Engine
{
	public class BusTypesGateway : Gateway
	{
		public BusTypesGateway(OleDbConnection connection)
			: base(connection)
		{
		}

		public RoutesDataSet.BusType[] GetList(RoutesDataSet routesDataSet)
		{
			OleDbCommand selectCommand = this.Adapter.SelectCommand;
			selectCommand.CommandText = "GetBusTypes";
			selectCommand.CommandType = CommandType.StoredProcedure;
			selectCommand.Parameters.Clear();      

			this.Adapter.Fill(routesDataSet, routesDataSet.BusTypes.TableName);

			return (RoutesDataSet.BusType[])routesDataSet.BusTypes.Select();
		}
	}
}
