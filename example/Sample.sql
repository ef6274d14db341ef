-- Sample rows for the routes database made from src/Routes.sql. Route 1 runs both ways over
-- stations 1, 2, 3; route 2 runs one way over 3, 4, 5; route 3 runs both ways over 2, 4.
-- Stations 2 and 3 are interchanges.
INSERT INTO Routes VALUES (1, 0, 1), (2, 1, 2), (3, 0, 3);
INSERT INTO Stations VALUES (1, 0), (2, 1), (3, 1), (4, 0), (5, 0);
INSERT INTO BusStops VALUES (1, 1, 1, 0), (1, 2, 2, 4), (1, 3, 3, 9), (2, 3, 1, 0), (2, 4, 2, 6), (2, 5, 3, 10), (3, 2, 1, 0), (3, 4, 2, 7);
INSERT INTO BusTypes VALUES (1);
INSERT INTO CarfareRates VALUES (1, 0, 10, 8), (1, 11, 30, 12.5);
