-- Part 007 (TALMELOR, the print library): the demo rows of TLACLIB the print jobs start from.
-- TalmelorOkno lists the rows whose t_format is the bracketed part of the calling window's caption
-- ("[Evid. poplatníkov]") or 'Automatická zostava'; t_riad picks the way (txt: a text template filled field by field,
-- exe: a report started by the keyword in druhdokl, see TalmelorOkno.TalmelorEXE). A report file named RP3zost2...
-- reads the user's table genrpt_<user> (007 PrintReport): only the reports that write that table name it. The
-- keywords are longer than the five characters the first schema gave druhdokl, so the column is widened here (as on
-- the office's SQL Server).
ALTER TABLE tlaclib ALTER COLUMN druhdokl TYPE varchar(40);
ALTER TABLE tlaclib1 ALTER COLUMN druhdokl TYPE varchar(40);

INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:00:001', 'Oznámenie poplatníkovi', '', 'c:\vzory\oznamenie.txt', '', 'txt', 'Evid. poplatníkov', 'c:\talmelor\', 'notepad', '', '.F.', '.F.',
  '', '', 'OZN', '', '', '', '', '0', '', 1, ''),
 ('01.01.2026 08:00:00:002', 'Stavová zostava', '', 'c:\vzory\stavzost.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'STAVOVA-ZOSTAVA', '', '', '', '', '0', '', 1, ''),
 ('01.01.2026 08:00:00:003', 'Zostatky 30/60', '', 'c:\vzory\zostatky3060.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'ZOSTATKY3060', '', '', '', '', '0', '', 1, ''),
 ('01.01.2026 08:00:00:004', 'Rozpis úhrad', '', 'c:\vzory\rozpis.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'ROZPIS', '', '', '', '', '0', '', 1, ''),
 ('01.01.2026 08:00:00:005', 'Export poplatníkov do Excelu', '', 'c:\vzory\export.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'EXPORT_POPLATNIKOV', '', '', '', '', '0', '', 1, ''),
 ('01.01.2026 08:00:00:006', 'Zostava ÚPVS', '', 'c:\vzory\zostavaupvs.rpt', '', 'exe', 'Automatická zostava', '', '', '', '.F.', '.F.',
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
-- ---- ZOSTATKY3060 and ZMLUVY-ZOSTAVA: rent contracts of flats, G_DBNAJOM = NAJOM<rok> (KS 43) ----------
-- read as the fee table G_FORMAT[0] of a rent user: select * ... where rodcis=.. [and pov_ucel=..] order by rodcis1
-- (ZostatkyZostava3060), and evc, spos_uhrady, p_dan, platnod, platndo (ZmluvyZostava), vs, predmet, ucel, spolu (the
-- rest to pay: ZmluvyBP2Zostava); 001 also reads cisbyt, poschodie
CREATE TABLE IF NOT EXISTS najom2026 (tmst varchar(24), rodcis integer, rodcis1 integer DEFAULT 0, priezvisko varchar(100) DEFAULT '',
  ks varchar(5) DEFAULT '', prav varchar(3) DEFAULT '.F.', evc varchar(30) DEFAULT '', pov_ucel varchar(254) DEFAULT '',
  cisbyt varchar(20) DEFAULT '', poschodie varchar(10) DEFAULT '', platnod varchar(10) DEFAULT '', platndo varchar(10) DEFAULT '',
  spos_uhrady varchar(60) DEFAULT '', p_dan numeric(15,2) DEFAULT 0, uhrp_dan numeric(15,2) DEFAULT 0, zvysp_dan numeric(15,2) DEFAULT 0,
  a_rok varchar(5) DEFAULT '', vs varchar(20) DEFAULT '', predmet varchar(254) DEFAULT '', ucel varchar(254) DEFAULT '',
  spolu numeric(15,2) DEFAULT 0);
INSERT INTO najom2026 (tmst, rodcis, rodcis1, priezvisko, ks, evc, pov_ucel, cisbyt, poschodie, platnod, platndo, spos_uhrady, p_dan, a_rok,
  vs, predmet, ucel, spolu) VALUES
 ('05.01.2026  10:00:00:301', 1, 1, 'Nováková', '43', 'N-2026/01', 'nájom bytu', '4', '1', '01.01.2026', '31.12.2026', 'prevodom', 90.00, '2026',
  '4300101', 'byt č. 4, Panská 12', 'bývanie', 90.00),
 ('05.01.2026  10:00:00:302', 1, 2, 'Nováková', '43', 'N-2026/02', 'Nebytový priestor', '', '0', '01.01.2026', '31.12.2026', 'prevodom', 200.00, '2026',
  '4300102', 'pivnica, Panská 12', 'sklad', 200.00),
 ('05.01.2026  10:00:00:303', 3, 1, 'Stavby Staré Mesto s.r.o.', '43', 'N-2026/03', 'nájom bytu', '12', '3', '01.01.2026', '', 'poštou', 80.00, '2026',
  '4300301', 'byt č. 12, Radničná 3', 'služobný byt', 80.00);
-- the contracts' instalments (one splatky row per contract: pov_rodcis = the contract's rodcis1)
INSERT INTO splatky (tmst, rodcis, ks, prav, priezvisko, suma, splzvysok, pocet, spl1, spl2, spl3, spl4, splzvys1, splzvys2, splzvys3, splzvys4,
  datspl1, datspl2, datspl3, datspl4, a_rok, p_dan, pov_rodcis) VALUES
 ('05.01.2026  10:00:00:311', 1, '43', '.F.', 'Nováková', 90.00, 90.00, '2', 30.00, 60.00, 0, 0, 30.00, 60.00, 0, 0,
  '31.03.2026', '30.09.2026', ' ', ' ', '2026', 90.00, 1),
 ('05.01.2026  10:00:00:312', 1, '43', '.F.', 'Nováková', 200.00, 200.00, '1', 200.00, 0, 0, 0, 200.00, 0, 0, 0,
  '15.06.2026', ' ', ' ', ' ', '2026', 200.00, 2),
 ('05.01.2026  10:00:00:313', 3, '43', '.T.', 'Stavby Staré Mesto s.r.o.', 80.00, 80.00, '4', 20.00, 20.00, 20.00, 20.00, 20.00, 20.00, 20.00, 20.00,
  '31.03.2026', '31.05.2026', '31.08.2026', '30.11.2026', '2026', 80.00, 1);
-- zmluvyzost: the contracts report (ZmluvyZostava truncates it and inserts 17 values by position: row, taxpayer, kind,
-- name, contract (evc), way of payment, charge, payment, its document, rest, arrear's number, arrear, its payment and
-- document, its rest, the balance as text and as a number; sum(saldo1) is read back)
CREATE TABLE IF NOT EXISTS zmluvyzost (por_cis integer, rodcis integer, druh varchar(10), meno varchar(150), evc varchar(60),
  spos_uhrady varchar(60), predpis numeric(14,2), uhrada numeric(14,2), doklad varchar(60), zvysok numeric(14,2),
  rodcis1 varchar(20), nedopl numeric(14,2), nedopluhr numeric(14,2), nedopldoklad varchar(60), nedoplzvysok numeric(14,2),
  saldo varchar(20), saldo1 numeric(14,2));

-- ---- PES-STATISTIKA: the dogs, sub_<G_DBPES> = sub_pes<rok>, one row a dog and change (id), the current rows
-- aktualny='A'; read by VytvorPesZverejnenieId_statistika (id, rodcis, znamka, porcis, typ_majit, datumodhl) and
-- PesStatistika2013 (+ priezvisko, predpis, predpis1, ulava), 008 (evc, farba, id_upvs, tmst, rodcis1), 002 (datumdo)
CREATE TABLE IF NOT EXISTS sub_pes2026 (tmst varchar(24), rodcis integer, rodcis1 integer DEFAULT 0, porcis integer DEFAULT 0,
  priezvisko varchar(100) DEFAULT '', evc varchar(30) DEFAULT '', znamka varchar(20) DEFAULT '', typ_majit varchar(60) DEFAULT '',
  plemeno varchar(60) DEFAULT '', farba varchar(30) DEFAULT '', datumod varchar(10) DEFAULT '', datumdo varchar(10) DEFAULT '',
  datumodhl varchar(10) DEFAULT '', aktualny varchar(3) DEFAULT 'A', sadzba numeric(15,2) DEFAULT 0, predpis numeric(15,2) DEFAULT 0,
  predpis1 numeric(15,2) DEFAULT 0, ulava numeric(15,2) DEFAULT 0, typ_ws varchar(30) DEFAULT '', id_upvs varchar(60) DEFAULT '',
  a_rok varchar(5) DEFAULT '', id integer GENERATED BY DEFAULT AS IDENTITY);
INSERT INTO sub_pes2026 (tmst, rodcis, rodcis1, porcis, priezvisko, evc, znamka, typ_majit, plemeno, datumod, datumodhl, aktualny, sadzba, predpis, a_rok) VALUES
 ('10.01.2026  10:00:00:401', 1, 1, 1, 'Nováková', '1', 'BA-0001', 'pes v bytovom dome', 'labrador', '01.01.2026', '', 'A', 50.00, 50.00, '2026'),
 ('10.01.2026  10:00:00:402', 1, 2, 2, 'Nováková', '2', 'BA-0002', 'pes v bytovom dome', 'kríženec', '01.07.2026', '', 'A', 50.00, 25.00, '2026'),
 ('10.01.2026  10:00:00:403', 2, 1, 1, 'Horváth', '1', 'BA-0003', 'pes v rodinnom dome', 'kríženec', '01.01.2026', '', 'N', 20.00, 0, '2026'),
 ('10.01.2026  10:00:00:404', 2, 1, 1, 'Horváth', '1', 'BA-0003', 'pes v rodinnom dome', 'kríženec', '01.01.2026', '', 'A', 20.00, 20.00, '2026'),
 ('10.01.2026  10:00:00:405', 2, 2, 2, 'Horváth', '2', 'BA-0004', 'pes v rodinnom dome', 'labrador', '01.01.2026', '30.04.2026', 'A', 20.00, 7.00, '2026');
-- the kinds of the dog fee (koef, skratka PES: popis is the kind, pzakl the rate)
INSERT INTO koef (tmst, skratka, druh, popis, pzakl, a_rok) VALUES
 ('01.01.2026  08:00:00:201', 'PES', '1', 'pes v rodinnom dome', 20.00, '2026'),
 ('01.01.2026  08:00:00:202', 'PES', '2', 'pes v bytovom dome', 50.00, '2026'),
 ('01.01.2026  08:00:00:203', 'PES', '3', 'pes dôchodcu', 10.00, '2026');
-- the templates of these reports (keywords in druhdokl, see TalmelorOkno.TalmelorEXE)
INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:00:007', 'Štatistika psov', '', 'c:\vzory\RP3zost2_sql.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'PES-STATISTIKA', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:008', 'Zostava zmlúv', '', 'c:\vzory\zmluvyzost.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'ZMLUVY-ZOSTAVA', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:009', 'Zostava nájomných zmlúv s úhradami', '', 'c:\vzory\zmluvybp2.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'ZMLUVYBP2-ZOSTAVA', '', '', '', '', 0, '', 1, '');
-- ---- CreateExcel: excelcip, the waste collection points the office loads for the waste firm's database;
-- CreateExcel exports it to Excel under the column titles the firm wants (the SQL dialect writes [x] as lower case)
CREATE TABLE IF NOT EXISTS excelcip ("číslo zberného miesta/wcp" varchar(20), priezvisko varchar(100), pocetosob integer DEFAULT 0,
  psč varchar(6), obec varchar(60), ulica varchar(60), cisor varchar(10), "druh odpadu" varchar(60), "typ nádoby" varchar(60));
INSERT INTO excelcip VALUES ('ZM-0001', 'Nováková Jana', 3, '81101', 'Bratislava', 'Panská', '12', 'zmesový komunálny odpad', '120 l');
INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:00:010', 'Zberné miesta pre databázu odpadov', '', 'c:\vzory\excelcip.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'CreateExcel', '', '', '', '', 0, '', 1, '');
-- ---- POPLATKY-ZOSTAVA: pescelkzost, the fee report per taxpayer (TalmelorOkno.PoplatkyZostava truncates it
-- and inserts 14 values by position: row, taxpayer, name, street, charge, relief, kind, payment, its date and kind,
-- arrear, additional assessment, the balance as text and as a number)
CREATE TABLE IF NOT EXISTS pescelkzost (por_cis integer, rodcis integer, meno varchar(150), ulica varchar(100), dan numeric(14,2),
  ulava numeric(14,2), typ_majit varchar(60), uhrada numeric(14,2), datuhr varchar(10), druh varchar(5), nedopl numeric(14,2),
  dovpredpis numeric(14,2), saldo varchar(20), saldo1 numeric(14,2));
INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:00:011', 'Poplatky - celková zostava', '', 'c:\vzory\pescelkzost.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'POPLATKY-ZOSTAVA', '', '', '', '', 0, '', 1, '');
INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:00:012', 'Výpis nájomných zmlúv', '', 'c:\vzory\zmluvyzostbp.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'ZMLUVYBP-ZOSTAVA', '', '', '', '', 0, '', 1, '');
INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:00:013', 'Pohľadávky podľa splatnosti', '', 'c:\vzory\pohladavky.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'POHLADAVKY-VRAKUNA', '', '', '', '', 0, '', 1, '');
-- ---- the payments reports (UHRADY-OBDOBIE, MESACNEUHRADY2013, DZN2013-SUMAR: the Word mail
-- merge over the table G_Talmelor_cez_sql_File; ANALÝZA ÚHRAD: the payments against the instalments), the entry permits
-- statistics (VJAZD-STATISTIKA) and the exports to Excel for the waste firm's ErasDataPro and the TKO lists
INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:00:014', 'Úhrady za obdobie', '', 'c:\vzory\uhrobd.doc', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'UHRADY-OBDOBIE', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:015', 'Mesačné úhrady', '', 'c:\vzory\mesuhr.doc', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'MESACNEUHRADY2013', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:016', 'Sumár dane z nehnuteľností', '', 'c:\vzory\sumar.doc', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'DZN2013-SUMAR', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:017', 'Analýza úhrad', '', 'c:\vzory\analyza.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'ANALÝZA ÚHRAD', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:018', 'Štatistika vjazdov', '', 'c:\vzory\RP3zost2_sql.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'VJAZD-STATISTIKA', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:019', 'Daň z nehnuteľností pre ErasDataPro', '', 'c:\vzory\export.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'DZN-ERASDATAPRO', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:020', 'Psy pre ErasDataPro', '', 'c:\vzory\export.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'PES-ERASDATAPRO', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:021', 'Odpad pre ErasDataPro', '', 'c:\vzory\export.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'TKO-ERASDATAPRO', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:022', 'Adresy pre ErasDataPro', '', 'c:\vzory\export.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'ADRESY-ERASDATAPRO', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:023', 'Ulice pre ErasDataPro', '', 'c:\vzory\export.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'ULICE-ERASDATAPRO', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:024', 'Odpad fyzických osôb do Excelu', '', 'c:\vzory\export.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'TKO-FO', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:025', 'Odpad - zoznam pre zberovú firmu', '', 'c:\vzory\export.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'TKO-ZALMEZO', '', '', '', '', 0, '', 1, '');
-- the demo property objects' cadastral area, owner and floor area (DZN-ERASDATAPRO; columns in 01_schema.sql)
UPDATE byt2026 SET cisku = 'Staré Mesto', vlastnik = '.T.', r17a = vymera;
UPDATE stavby2026 SET cisku = 'Staré Mesto', spravca = '.T.', perc_znizenie = 10;
UPDATE pozemky2026 SET cisku = 'Staré Mesto', vlastnik = '.T.';
-- PES-ERASDATAPRO: the dogs' kind (druh), where they are kept (chovpr) and relief in percent on sub_pes<rok>; the dog
-- fee table of a dog user PES<rok> (G_FORMAT of KS 31): per taxpayer the number of dogs, owner or keeper
ALTER TABLE sub_pes2026 ADD COLUMN IF NOT EXISTS druh varchar(30) DEFAULT '', ADD COLUMN IF NOT EXISTS chovpr varchar(60) DEFAULT '',
  ADD COLUMN IF NOT EXISTS ulavaperc integer DEFAULT 0, ADD COLUMN IF NOT EXISTS chkdodvymer varchar(3) DEFAULT '.F.',
  ADD COLUMN IF NOT EXISTS splatka integer DEFAULT 0;
UPDATE sub_pes2026 SET druh = plemeno, chovpr = CASE WHEN rodcis = 1 THEN 'Panská 12' ELSE 'Obchodná 5' END;
-- the dog tax is a part of the property-tax user's taxes since 2013 (kody.chkdzn, 008 AktPocetSplatokDzn2013): its
-- instalment row per taxpayer (KS 02, id_mcasti 'PES', pov_rodcis 2) holds the sum of the dogs' predpis (the row a change
-- replaced, aktualny 'N', none), as the register's refresh writes it
INSERT INTO splatky (tmst, rodcis, ks, prav, priezvisko, suma, splzvysok, pocet, spl1, splzvys1, datspl1, a_rok, pov_rodcis, id_mcasti,
  suma_pes, sumabsp)
SELECT '20.02.2026  11:00:00:20' || rodcis, rodcis, '02', '.F.', min(priezvisko), sum(predpis), sum(predpis), '1', sum(predpis), sum(predpis),
  '31.03.2026', '2026', 2, 'PES', sum(predpis), sum(predpis) FROM sub_pes2026 GROUP BY rodcis;
CREATE TABLE IF NOT EXISTS pes2026 (tmst varchar(24), rodcis integer, rodcis1 integer DEFAULT 0, priezvisko varchar(100) DEFAULT '',
  ks varchar(5) DEFAULT '', prav varchar(3) DEFAULT '.F.', pocet integer DEFAULT 0, chkvlastnik varchar(3) DEFAULT '.F.',
  chkdrzitel varchar(3) DEFAULT '.F.', typ_majit varchar(60) DEFAULT '', ulava numeric(15,2) DEFAULT 0, p_dan numeric(15,2) DEFAULT 0,
  uhrp_dan numeric(15,2) DEFAULT 0, zvysp_dan numeric(15,2) DEFAULT 0, spolu numeric(15,2) DEFAULT 0, a_rok varchar(5) DEFAULT '');
INSERT INTO pes2026 (tmst, rodcis, priezvisko, ks, prav, pocet, chkvlastnik, chkdrzitel, typ_majit, p_dan, a_rok) VALUES
 ('10.01.2026  10:00:00:411', 1, 'Nováková', '31', '.F.', 2, '.T.', '.F.', 'pes v bytovom dome', 75.00, '2026'),
 ('10.01.2026  10:00:00:412', 2, 'Horváth', '31', '.F.', 1, '.F.', '.T.', 'pes v rodinnom dome', 27.00, '2026');
-- the dog tables of 2025 (GDPR forgetting goes down through the years of e_skratka<year>): Nováková's labrador, which
-- ParamOkno's "Prenos predpisu psov" carries into 2026
CREATE TABLE pes2025 (LIKE pes2026 INCLUDING DEFAULTS);
CREATE TABLE sub_pes2025 (LIKE sub_pes2026 INCLUDING DEFAULTS INCLUDING IDENTITY);
INSERT INTO pes2025 (tmst, rodcis, priezvisko, ks, prav, pocet, chkvlastnik, chkdrzitel, typ_majit, p_dan, a_rok) VALUES
 ('10.01.2025  10:00:00:411', 1, 'Nováková', '31', '.F.', 1, '.T.', '.F.', 'pes v bytovom dome', 50.00, '2025');
INSERT INTO sub_pes2025 (tmst, rodcis, rodcis1, porcis, priezvisko, evc, znamka, typ_majit, plemeno, datumod, datumodhl, aktualny, sadzba, predpis, a_rok) VALUES
 ('10.01.2025  10:00:00:401', 1, 1, 1, 'Nováková', '1', 'BA-0001', 'pes v bytovom dome', 'labrador', '01.01.2025', '', 'A', 50.00, 50.00, '2025');
-- the administrative fees' print (W_SpravPopl8 opens the library for its caption "[Správne poplatky]": the receipt from
-- the fee row) and the decision sent to the taxpayer through the registry and ÚPVS (btnGeneruj1: a template that may
-- write documents, t_doklad .T.; a Word document with its HRM field list beside it). The templates themselves are
-- shipped in 000_Global/drives/c/vzory (laid into $DAP_DRIVES/c/vzory by scripts/setup.sh and the tests).
INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:00:026', 'Potvrdenie o zaplatení správneho poplatku', '', 'c:\vzory\spravpopl.txt', '', 'txt', 'Správne poplatky',
  'c:\talmelor\', 'notepad', '', '.F.', '.F.', '', '', 'SPRPOPL', '', '', '', '', 0, '', 1, ''),
 ('01.01.2026 08:00:00:027', 'Rozhodnutie - daň z nehnuteľností (ÚPVS)', '', 'c:\vzory\rozhodnutie.doc', '', 'hrm', 'Evid. poplatníkov',
  '', '', '', '.T.', '.F.', '', '', 'ROZH', '', '', '', '', 0, '', 1, '');

-- the statement of the property tax (keyword VYKAZ: ShellOkno.Vykaz fills vykazdzn, the report lists it): the values the
-- land tax report (007 BuildLandTaxReport, rows R1..R9 of land kinds by columns S1..S9) adds to its insert, in their
-- order after the year; the tax rates' part (VykazDzn_Sadzby_Zalmezo) goes only to the CSV beside it. The row is the
-- DzN user's (t_kod dzn): the rates' part reads the cadastral areas, which only a DzN user's start reads (G_NAZKU)
CREATE TABLE vykazdzn (rok varchar(4));
DO $$ DECLARE r integer; s integer; BEGIN
  FOREACH r IN ARRAY ARRAY[1, 2, 3, 7, 6, 4, 8, 5, 9] LOOP
    FOR s IN 1..9 LOOP EXECUTE format('ALTER TABLE vykazdzn ADD COLUMN r%ss%s varchar(20)', r, s); END LOOP;
  END LOOP;
END $$;
INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:28:001', 'Výkaz dane z pozemkov', '', 'c:\vzory\vykaz.rpt', '', 'exe', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', 'dzn', 'VYKAZ', '', '', '', '', 0, '', 1, '');
