-- Part 008 (Utilities) jobs 9 and 10: the tables their SQL names, plainest form, columns as the code uses them.
-- odpady<rok>, the waste-fee register whose street ids KontrolaIdUlicaOdpady checks against eo_ulica, is in 40_poplatky.sql.
-- the accounting database (SQL_UCTZDROJ.dbo.x; the SQL dialect maps db.dbo.x to dbo.x), inserted by position:
-- TRANS_HL<first 4 characters of the period> (zapTRANS_HL)
CREATE TABLE IF NOT EXISTS trans_hl2026 (id varchar(30), dd varchar(10), okruh varchar(10), evc varchar(30), suma numeric(15,2),
  suma_val numeric(15,2), mena varchar(3), datdok varchar(10), popis varchar(80), meno varchar(40), ico varchar(12), stav varchar(1),
  obdobie varchar(10), typ varchar(10), symvs varchar(20), symks varchar(10), symss varchar(20), operator varchar(20),
  druhdph varchar(5), sposobuhr varchar(5), budid varchar(5), menodpos varchar(40), typdokl varchar(10), odpar varchar(1),
  zdroj varchar(1), priznak varchar(1), id_ext varchar(30));
-- PREDPISY: the invoices/assessments (zapisFAK)
CREATE TABLE IF NOT EXISTS predpisy (id varchar(30), typ varchar(10), dd varchar(10), stavuhr varchar(10), evc varchar(30),
  objed varchar(30), akcia varchar(20), varsym varchar(20), konsym varchar(10), dat_vys varchar(10), dat_spl varchar(10),
  dat_pln varchar(10), textfa varchar(254), poznfa varchar(254), podnik varchar(30), ico varchar(12), fu varchar(20),
  sk_tot numeric(15,2), uhradene numeric(15,2), kuhrade numeric(15,2), bkod varchar(4), banka varchar(40), bucet varchar(40),
  spesym varchar(20), tefa varchar(20), hs varchar(20), dokuhr varchar(20), datuhr varchar(10), zal_total numeric(15,2),
  automat varchar(5), zal_zuct numeric(15,2), typ_fpz varchar(10), dat_prij varchar(10), valuta numeric(15,2), mena varchar(3),
  atext varchar(254), neuct varchar(5), dat_hk varchar(10), r1 varchar(5), r2 varchar(5), r3 varchar(5), r4 varchar(5),
  r5 varchar(5), r6 varchar(5), r7 varchar(20), r8 varchar(20), r9 varchar(20), r10 varchar(20));
-- ADRESAR: the accounting address book (zapisADRESY)
CREATE TABLE IF NOT EXISTS adresar (id varchar(30), ico varchar(12), dico varchar(14), druh varchar(5), nazfir1 varchar(60),
  nazfir2 varchar(60), ulica varchar(60), pscmes varchar(60), fax varchar(20), tel varchar(20), priezvisko varchar(30),
  t_z varchar(5), pozn varchar(80), dat_po varchar(10), b_ucet varchar(40), b_sidlo varchar(40), b_kod varchar(5),
  skupina varchar(10), rabat varchar(10), dat_od varchar(10), km numeric(10,2), typ varchar(5), du varchar(10),
  danico varchar(14), vyber varchar(5));
-- a ReportPro template of the print library (t_riad rpt): its "Oprava vzoru" (TalmelorOkno.btneditvzor) sends the
-- shell OpenReport, which opens the report in the ReportPro editor
INSERT INTO tlaclib (tmst, t_popis, t_popis1, t_vzor, t_hrm, t_riad, t_format, t_tmpsub, t_program, t_typ, t_doklad, t_ibadms,
  t_ks, t_kod, druhdokl, druhpredpisu, t_ginis, t_pidginis, t_obalkaginis, t_kodobalka, t_rok, t_pocetkopii, t_formular) VALUES
 ('01.01.2026 08:00:00:081', 'Denný sumár úhrad', '', 'c:\vzory\dennysumar.rpt', '', 'rpt', 'Evid. poplatníkov', '', '', '', '.F.', '.F.',
  '', '', 'DENNY-SUMAR', '', '', '', '', 0, '', 1, '');
-- the central address list (G_CA) as 005's taxpayer card reads it by name (HladajCentralAdress, NasielCentralAdress,
-- ZoznamPopl "central"); after zapisADRESY's 25 columns so that its insert by position still fills the same ones
ALTER TABLE adresar ADD id_adr integer, ADD rodcis varchar(11), ADD meno varchar(30), ADD titul_pred varchar(20),
  ADD titul_za varchar(20), ADD ulica_bc varchar(40), ADD cislo_or varchar(10), ADD psc varchar(6), ADD mesto varchar(40),
  ADD ulica_bc1 varchar(40), ADD cislo_or1 varchar(10), ADD psc1 varchar(6), ADD mesto1 varchar(40), ADD ico_org varchar(12);
