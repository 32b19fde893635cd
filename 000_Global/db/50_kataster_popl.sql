-- Parts 004 (cadastre) and 005 (taxpayer card): the tables their jobs use that 01_schema.sql does not have.
-- The cadastre's code lists as 004 DlgZmeny.btnCreateCiselniky creates them (it drops them first, so they exist here),
-- and a little demo data for them.
CREATE TABLE drp (drp numeric(2,0) NOT NULL, popis char(30) NOT NULL);
CREATE TABLE drs (kod numeric(3,0) NOT NULL, popis char(100) NOT NULL);
CREATE TABLE drv (id numeric(2,0) NOT NULL, popis char(90) NOT NULL);
CREATE TABLE pkk (id float NOT NULL, popis varchar(255) NOT NULL);
INSERT INTO drp (drp, popis) VALUES (2, 'orná pôda'), (7, 'trvalý trávny porast'), (13, 'zastavaná plocha');
INSERT INTO drs (kod, popis) VALUES (10, 'bytový dom'), (20, 'rodinný dom');
INSERT INTO drv (id, popis) VALUES (1, 'výlučné vlastníctvo'), (2, 'podielové spoluvlastníctvo');
INSERT INTO pkk (id, popis) VALUES (1, 'pozemok je v zastavanom území obce');
