/*
 * Holds the OLE DB connection string that Router's database load opens.
 */
namespace BusInfoService.Engine
{
	public class Configuration
	{
		public static string ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\MivoDex\Projects\BusInfoService\Routes.mdb";
	}
}
