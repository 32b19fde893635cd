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
-- VL.RCI (the owner's birth number / IČO of the cadastre) is a number, as the exchange file has it and 004/005
-- compare it: rci>0, rci=<number>, rci=convert(float, ...) (btnNaplnVLCRC_Cez_RC_PO, ZapisCRC)
ALTER TABLE vl ALTER COLUMN rci TYPE numeric(12) USING nullif(trim(rci), '')::numeric;
ALTER TABLE vlold ALTER COLUMN rci TYPE numeric(12) USING nullif(trim(rci), '')::numeric;
-- evidpopl.a_rok holds the year with the fee code where the office is "Staré Mesto" (005 NovyPoplatnik inserts
-- G_ROK + G_INDKS[0], e.g. '202602'; the start writes the same with "update evidpopl set pozn='',a_rok=..."): 6 characters
ALTER TABLE evidpopl ALTER COLUMN a_rok TYPE varchar(10);
-- 005 Poplatnik.Functions.ZmenaPriezviska (saving a taxpayer whose surname or legal form changed) sets
-- rodcis, priezvisko and prav in the taxpayer's rows of these tables too
ALTER TABLE urok ADD prav varchar(3) DEFAULT '.F.';
ALTER TABLE urok1 ADD prav varchar(3) DEFAULT '.F.';
ALTER TABLE penale ADD prav varchar(3) DEFAULT '.F.';
ALTER TABLE penale1 ADD prav varchar(3) DEFAULT '.F.';
ALTER TABLE doklady ADD prav varchar(3) DEFAULT '.F.';
-- PA.PKK and CS.PKK are the numeric codes of the code list PKK (ID float, as btnCreateCiselniky creates it):
-- btnKontrolaCiselnikov compares them (pkk not in (select id from pkk)), OznacZmenyPA takes Str(pkk)
ALTER TABLE pa ALTER COLUMN pkk TYPE numeric(10) USING nullif(trim(pkk), '')::numeric;
ALTER TABLE paold ALTER COLUMN pkk TYPE numeric(10) USING nullif(trim(pkk), '')::numeric;
ALTER TABLE cs ALTER COLUMN pkk TYPE numeric(10) USING nullif(trim(pkk), '')::numeric;
ALTER TABLE csold ALTER COLUMN pkk TYPE numeric(10) USING nullif(trim(pkk), '')::numeric;
-- VL.ID numbers the owners' rows (004 VyberRodcis links the chosen one: "where crc=0 and id=<id>"); the import inserts
-- them by position with id 0 (ImportKatasterDBF), so the database numbers each new row, as the registry numbers its files
CREATE SEQUENCE vl_id;
CREATE FUNCTION vl_id() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
  IF coalesce(NEW.id, 0) = 0 THEN NEW.id := nextval('vl_id'); END IF;
  RETURN NEW;
END $$;
CREATE TRIGGER vl_id BEFORE INSERT ON vl FOR EACH ROW EXECUTE FUNCTION vl_id();
