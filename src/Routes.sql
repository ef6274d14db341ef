-- Schema of the routes database that Router.BuildRoutesData() reads through the gateways.
-- Each saved query (stored procedure) that a gateway runs is a view over its table.
CREATE TABLE Routes (RouteNo INTEGER PRIMARY KEY, IsDirection INTEGER NOT NULL, DisplayOrder INTEGER NOT NULL);
CREATE TABLE Stations (StationNo INTEGER PRIMARY KEY, IsInterchange INTEGER NOT NULL);
CREATE TABLE BusStops (RouteNo INTEGER NOT NULL, StationNo INTEGER NOT NULL, Point INTEGER NOT NULL, Distance INTEGER NOT NULL);
CREATE TABLE BusTypes (BusTypeNo INTEGER PRIMARY KEY);
CREATE TABLE CarfareRates (BusTypeNo INTEGER NOT NULL, MinDistance INTEGER NOT NULL, MaxDistance INTEGER NOT NULL, Carfare NUMERIC NOT NULL);

CREATE VIEW GetRoutes AS SELECT * FROM Routes;
CREATE VIEW GetBusStops AS SELECT * FROM BusStops;
CREATE VIEW GetStations AS SELECT * FROM Stations;
CREATE VIEW GetBusTypes AS SELECT * FROM BusTypes;
CREATE VIEW GetCarfareRates AS SELECT * FROM CarfareRates;
