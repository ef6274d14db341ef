/*
 * Base for the table gateways: it builds one OleDbDataAdapter whose select command runs on a
 * connection the caller supplies and keeps open. Derived gateways rewrite that command before each
 * Fill, and Dispose frees the builder and adapter but does not touch the connection.
 */
using System;
using System.Data.OleDb;

namespace BusInfoService.Engine
{
	public abstract class Gateway : IDisposable
	{
		private OleDbDataAdapter adapter;
		private OleDbConnection connection;
		private OleDbCommandBuilder builder;

		protected Gateway(OleDbConnection connection)
		{
			this.connection = connection;

			adapter = new OleDbDataAdapter();

			adapter.SelectCommand = new OleDbCommand();
			adapter.SelectCommand.Connection = connection;

			builder = new OleDbCommandBuilder(adapter);
		}

		public void Dispose()
		{
			builder.Dispose();
			adapter.Dispose();
		}

		protected OleDbDataAdapter Adapter
		{
			get
			{
				return adapter;
			}

			set
			{
				adapter = value;
			}
		}

		protected OleDbConnection Connection
		{
			get
			{
				return connection;
			}

			set
			{
				connection = value;
			}
		}
	}
}
