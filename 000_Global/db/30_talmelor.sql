-- Part 007 (TALMELOR, the print library): the demo rows of TLACLIB the print jobs start from (issue 12).
-- TalmelorOkno lists the rows whose t_format is the bracketed part of the calling window's caption
-- ("[Evid. poplatníkov]") or 'Automatická zostava'; t_riad picks the way (txt: a text template filled field by field,
-- exe: a report started by the keyword in druhdokl, see TalmelorOkno.TalmelorEXE). The keywords are longer than the
-- five characters the first schema gave druhdokl, so the column is widened here (as on the office's SQL Server).
ALTER TABLE tlaclib ALTER COLUMN druhdokl TYPE varchar(40);
ALTER TABLE tlaclib1 ALTER COLUMN druhdokl TYPE varchar(40);

INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:00:001', 'Oznámenie poplatníkovi', '', 'c:\vzory\oznamenie.txt', '', 'txt', 'Evid. poplatníkov', 'c:\talmelor\', 'notepad', '', '.F.', '.F.',
  '', '', 'OZN', '', '', '', '', '0', '', 1, ''),
 ('01.01.2026 08:00:00:002', 'Stavová zostava', '', 'c:\vzory\RP3zost2_sql.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'STAVOVA-ZOSTAVA', '', '', '', '', '0', '', 1, ''),
 ('01.01.2026 08:00:00:003', 'Zostatky 30/60', '', 'c:\vzory\RP3zost2_sql.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'ZOSTATKY3060', '', '', '', '', '0', '', 1, ''),
 ('01.01.2026 08:00:00:004', 'Rozpis úhrad', '', 'c:\vzory\rozpis.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'ROZPIS', '', '', '', '', '0', '', 1, ''),
 ('01.01.2026 08:00:00:005', 'Export poplatníkov do Excelu', '', 'c:\vzory\export.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'EXPORT_POPLATNIKOV', '', '', '', '', '0', '', 1, ''),
 ('01.01.2026 08:00:00:006', 'Zostava ÚPVS', '', 'c:\vzory\RP3zost2_sql.rpt', '', 'exe', 'Automatická zostava', '', '', '', '.F.', '.F.',
  '', '', 'ZOSTAVA ÚPVS', '', '', '', '', '0', '', 1, '');
-- t_kodobalka counts the uses of a template (btntlac: t_kodobalka=t_kodobalka+1): a number
ALTER TABLE tlaclib ALTER COLUMN t_kodobalka TYPE integer USING coalesce(nullif(trim(t_kodobalka), ''), '0')::integer;
ALTER TABLE tlaclib ALTER COLUMN t_kodobalka SET DEFAULT 0;
ALTER TABLE tlaclib1 ALTER COLUMN t_kodobalka TYPE integer USING coalesce(nullif(trim(t_kodobalka), ''), '0')::integer;
ALTER TABLE tlaclib1 ALTER COLUMN t_kodobalka SET DEFAULT 0;
-- doklady: the split of a document's amount by kind of tax/fee, read by the status report (StavovaZostavaPredpis)
ALTER TABLE doklady ADD COLUMN IF NOT EXISTS byty numeric(15,2) DEFAULT 0, ADD COLUMN IF NOT EXISTS stavby numeric(15,2) DEFAULT 0,
  ADD COLUMN IF NOT EXISTS pozemky numeric(15,2) DEFAULT 0, ADD COLUMN IF NOT EXISTS pes numeric(15,2) DEFAULT 0,
  ADD COLUMN IF NOT EXISTS autpred numeric(15,2) DEFAULT 0, ADD COLUMN IF NOT EXISTS autnevyh numeric(15,2) DEFAULT 0;
-- doklady.datstorno: the date a document was cancelled (the status report leaves cancelled documents out)
ALTER TABLE doklady ADD COLUMN IF NOT EXISTS datstorno varchar(10) DEFAULT '';
-- the texts the breakdown report (ROZPIS) groups by: pokuty.popis, penale.pozn
ALTER TABLE pokuty ADD COLUMN IF NOT EXISTS popis varchar(254) DEFAULT '';
ALTER TABLE penale ADD COLUMN IF NOT EXISTS pozn varchar(254) DEFAULT '';
-- ciszmlbyt: the contract types the balances report (ZOSTATKY3060) offers in its dialog (column popis)
CREATE TABLE IF NOT EXISTS ciszmlbyt (tmst varchar(24), popis varchar(100), a_rok varchar(5));
INSERT INTO ciszmlbyt (tmst, popis, a_rok) VALUES ('01.01.2026 08:00:00:101', 'nájom bytu', '2026');
-- DMS_METADATA: the document store's list (SQL_UCTZDROJ.dbo.DMS_METADATA; the SQL dialect maps db.dbo.x to dbo.x);
-- doklady.kodobalka holds a document's ID here
CREATE TABLE IF NOT EXISTS dms_metadata (id serial, evc varchar(30) DEFAULT '', popis varchar(254) DEFAULT '',
  zar_datum varchar(10) DEFAULT '', suma numeric(15,2) DEFAULT 0, id_ext_app varchar(40) DEFAULT '', druh varchar(20) DEFAULT '',
  cesta_fs varchar(254) DEFAULT '', subor_fs varchar(254) DEFAULT '');
