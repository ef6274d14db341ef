/*
 * Fills the CarfareRates table of a caller's RoutesDataSet by running the GetCarfareRates stored
 * procedure on the reused Gateway select command, cleared of earlier parameters, then returns
 * every row that table now holds.
 */
using System.Data;
using System.Data.OleDb;

namespace BusInfoService.Engine
{
	public class CarfareRatesGateway : Gateway
	{
		public CarfareRatesGateway(OleDbConnection connection)
			: base(connection)
		{
		}

		public RoutesDataSet.CarfareRate[] GetList(RoutesDataSet routesDataSet)
		{
			OleDbCommand selectCommand = this.Adapter.SelectCommand;
			selectCommand.CommandText = "GetCarfareRates";
			selectCommand.CommandType = CommandType.StoredProcedure;
			selectCommand.Parameters.Clear();      

			this.Adapter.Fill(routesDataSet, routesDataSet.CarfareRates.TableName);

			return (RoutesDataSet.CarfareRate[])routesDataSet.CarfareRates.Select();
		}
	}
}
