-- The fee tables of parts 009 (public space, W_Verej) and 010 (entry permits, parking cards, terraces, parking/public
-- space variants, contracts, KP4528, towing, administrative fees, offences) and their catalogues, named as the fee
-- windows' SQL names them (the format of cispristup + the year: VEREJ2026, VJAZD2026, ...). Types as 01_schema.sql:
-- dates 'dd.mm.yyyy' text, logicals '.T.'/'.F.', amounts numeric. Column order matters where a window inserts by
-- position (VJAZD: EntryWindow.InsVjazdKopia); the Ins* functions insert tmst,rodcis,rodcis1,priezvisko,prav,ks.
-- Every fee table has the money columns and the UPVS columns (ShellOkno.NaplnUpvs/UpdUpvs) at its end.

CREATE FUNCTION dap_poplatky_tables(r text) RETURNS void LANGUAGE plpgsql AS $$
DECLARE
  peniaze text := 'p_dan numeric(15,2) DEFAULT 0, uhrp_dan numeric(15,2) DEFAULT 0, zvysp_dan numeric(15,2) DEFAULT 0,
    pokuty numeric(15,2) DEFAULT 0, uhrpok numeric(15,2) DEFAULT 0, zvyspok numeric(15,2) DEFAULT 0, spolu numeric(15,2) DEFAULT 0,
    preplatok numeric(15,2) DEFAULT 0';
  upvs text := 'popis_ws varchar(254) DEFAULT '''', typ_ws varchar(60) DEFAULT '''', id_upvs varchar(60) DEFAULT '''',
    datumpodania varchar(10) DEFAULT '''', caspodania varchar(10) DEFAULT '''', formavystupu varchar(60) DEFAULT '''',
    pocetpriloh integer DEFAULT 0, datumprevzatia varchar(10) DEFAULT '''', datumnotifikacie varchar(10) DEFAULT ''''';
  obdobia text := '';
  i int;
  s text;
BEGIN
  -- VJAZD: entry permits (EntryWindow; positional insert of InsVjazdKopia up to cislozaznamuoznamenia)
  EXECUTE format('CREATE TABLE vjazd%s (tmst varchar(24), rodcis integer, rodcis1 integer DEFAULT 0, priezvisko varchar(100) DEFAULT '''',
    ks varchar(5) DEFAULT '''', prav varchar(3) DEFAULT ''.F.'', combopopis varchar(254) DEFAULT '''', datum varchar(10) DEFAULT '''',
    poplatok numeric(15,2) DEFAULT 0, ulavaperc numeric(15,2) DEFAULT 0, ulava numeric(15,2) DEFAULT 0, p_dan numeric(15,2) DEFAULT 0,
    uhrp_dan numeric(15,2) DEFAULT 0, zvysp_dan numeric(15,2) DEFAULT 0, pokuty numeric(15,2) DEFAULT 0, uhrpok numeric(15,2) DEFAULT 0,
    zvyspok numeric(15,2) DEFAULT 0, spolu numeric(15,2) DEFAULT 0, pozn varchar(254) DEFAULT '''', sadzba numeric(15,3) DEFAULT 0,
    pocet numeric(10,0) DEFAULT 0, cspisu varchar(30) DEFAULT '''', datumod varchar(10) DEFAULT '''', datumdo varchar(10) DEFAULT '''',
    pocetdni integer DEFAULT 0, pocetvozidiel integer DEFAULT 0, czaznamu varchar(30) DEFAULT '''', evidcislo varchar(30) DEFAULT '''',
    ulica varchar(60) DEFAULT '''', chkpausal varchar(3) DEFAULT ''.F.'', karta numeric(15,2) DEFAULT 0, chkpracdni varchar(3) DEFAULT ''.F.'',
    chkzapisdni varchar(3) DEFAULT ''.F.'', chkspis varchar(3) DEFAULT ''.F.'', chkpondelok varchar(3) DEFAULT ''.F.'',
    chkutorok varchar(3) DEFAULT ''.F.'', chkstreda varchar(3) DEFAULT ''.F.'', chkstvrtok varchar(3) DEFAULT ''.F.'',
    chkpiatok varchar(3) DEFAULT ''.F.'', chksobota varchar(3) DEFAULT ''.F.'', parkovanie varchar(60) DEFAULT '''',
    poplatokpredzanikom numeric(15,2) DEFAULT 0, datumdopredzanikom varchar(10) DEFAULT '''', chkzanik varchar(3) DEFAULT ''.F.'',
    datumoznameniazaniku varchar(10) DEFAULT '''', datumoznameniavzniku varchar(10) DEFAULT '''', chknedela varchar(3) DEFAULT ''.F.'',
    rokoznamenia integer DEFAULT 0, cislozaznamuoznamenia integer DEFAULT 0, preplatok numeric(15,2) DEFAULT 0, %s)', r, upvs);

  -- PARKKARTY: parking cards (W_ParkKarty)
  EXECUTE format('CREATE TABLE parkkarty%s (tmst varchar(24), rodcis integer, rodcis1 integer DEFAULT 0, priezvisko varchar(100) DEFAULT '''',
    ks varchar(5) DEFAULT '''', prav varchar(3) DEFAULT ''.F.'', combopopis varchar(254) DEFAULT '''', datum varchar(10) DEFAULT '''',
    poplatok numeric(15,2) DEFAULT 0, ulavaperc numeric(15,2) DEFAULT 0, ulava numeric(15,2) DEFAULT 0, pozn varchar(254) DEFAULT '''',
    pozn1 varchar(254) DEFAULT '''', sadzba numeric(15,3) DEFAULT 0, cislo integer DEFAULT 0, cspisu varchar(30) DEFAULT '''',
    ulica varchar(60) DEFAULT '''', datplatod varchar(10) DEFAULT '''', datplatdo varchar(10) DEFAULT '''',
    datum_zac_neplatnosti varchar(10) DEFAULT '''', datum_konca_neplatnosti varchar(10) DEFAULT '''', spz varchar(20) DEFAULT '''',
    rok varchar(4) DEFAULT '''', vydal varchar(60) DEFAULT '''', vs varchar(20) DEFAULT '''', datsplat varchar(10) DEFAULT '''',
    porcis integer DEFAULT 0, %s, %s)', r, peniaze, upvs);

  -- TERASY, PARKOVANIE, VEREJ1, VEREJ2: terraces and the public-space variants (W_Terasy, W_Verej1)
  EXECUTE format('CREATE TABLE terasy%s (tmst varchar(24), rodcis integer, rodcis1 integer DEFAULT 0, priezvisko varchar(100) DEFAULT '''',
    ks varchar(5) DEFAULT '''', prav varchar(3) DEFAULT ''.F.'', r_z varchar(30) DEFAULT '''', r_z1 varchar(30) DEFAULT '''',
    r_z2 numeric(10,0) DEFAULT 0, dat_roz varchar(10) DEFAULT '''', vyuzitie varchar(100) DEFAULT '''', umiestnenie varchar(100) DEFAULT '''',
    rozhodnutie varchar(100) DEFAULT '''', ciskon varchar(30) DEFAULT '''', ztp varchar(3) DEFAULT ''.F.'', korekcia varchar(3) DEFAULT ''.F.'',
    ziadost varchar(10) DEFAULT '''', splatnost varchar(10) DEFAULT '''', zrusenie varchar(3) DEFAULT ''.F.'', vymera numeric(15,2) DEFAULT 0,
    datumod varchar(10) DEFAULT '''', datumdo varchar(10) DEFAULT '''', dni integer DEFAULT 0, sadzba numeric(15,3) DEFAULT 0,
    ma_dat numeric(15,2) DEFAULT 0, ulava numeric(15,2) DEFAULT 0, ulica varchar(60) DEFAULT '''', evc_zaznam_d varchar(30) DEFAULT '''',
    pocmiest numeric(10,0) DEFAULT 0, dlzka numeric(15,2) DEFAULT 0, sirka numeric(15,2) DEFAULT 0, rozmer_ext1 varchar(254) DEFAULT '''',
    spz varchar(20) DEFAULT '''', pokuta numeric(15,2) DEFAULT 0, pokuta10 numeric(15,2) DEFAULT 0, popis varchar(254) DEFAULT '''',
    pozn varchar(254) DEFAULT '''', dodavatel varchar(100) DEFAULT '''', ulica_dod varchar(60) DEFAULT '''', cis_ul_dod numeric(10,0) DEFAULT 0,
    mesto_dod varchar(60) DEFAULT '''', psc_dod varchar(10) DEFAULT '''', zodp_ziad varchar(100) DEFAULT '''', zodp_dod varchar(100) DEFAULT '''',
    %s, %s)', r, peniaze, upvs);
  EXECUTE format('CREATE TABLE parkovanie%s (LIKE terasy%s INCLUDING DEFAULTS)', r, r);
  EXECUTE format('CREATE TABLE verej1%s (LIKE terasy%s INCLUDING DEFAULTS)', r, r);
  EXECUTE format('CREATE TABLE verej2%s (LIKE terasy%s INCLUDING DEFAULTS)', r, r);

  -- ZMLUVY, ZMLUVYBP, ZMLUVYPOZ, KP4528, ODTAH: contracts, KP4528 and towing (ContractDataWindow, CreateInstallmentWindow, Odtah)
  EXECUTE format('CREATE TABLE zmluvy%s (tmst varchar(24), rodcis integer, rodcis1 integer DEFAULT 0, priezvisko varchar(100) DEFAULT '''',
    ks varchar(5) DEFAULT '''', prav varchar(3) DEFAULT ''.F.'', druh varchar(30) DEFAULT '''', evc varchar(30) DEFAULT '''',
    evc1 varchar(30) DEFAULT '''', pov_ucel varchar(254) DEFAULT '''', predmet varchar(254) DEFAULT '''', parccislo varchar(60) DEFAULT '''',
    supisne numeric(15,2) DEFAULT 0, platnod varchar(10) DEFAULT '''', platndo varchar(10) DEFAULT '''', aktod varchar(10) DEFAULT '''',
    aktdo varchar(10) DEFAULT '''', vymera numeric(15,2) DEFAULT 0, sadzba numeric(15,3) DEFAULT 0, poplatok numeric(15,2) DEFAULT 0,
    nazov varchar(254) DEFAULT '''', kataster varchar(254) DEFAULT '''', pocet_rok numeric(10,0) DEFAULT 0, ulava numeric(15,2) DEFAULT 0,
    ulava_perc numeric(15,2) DEFAULT 0, korekcia varchar(3) DEFAULT ''.F.'', chk_neurcito varchar(3) DEFAULT ''.F.'',
    vs varchar(20) DEFAULT '''', ucel varchar(254) DEFAULT '''', popis varchar(254) DEFAULT '''', pozn varchar(254) DEFAULT '''',
    %s, %s)', r, peniaze, upvs);
  EXECUTE format('CREATE TABLE zmluvybp%s (LIKE zmluvy%s INCLUDING DEFAULTS)', r, r);
  EXECUTE format('CREATE TABLE zmluvypoz%s (LIKE zmluvy%s INCLUDING DEFAULTS)', r, r);
  EXECUTE format('CREATE TABLE kp4528%s (LIKE zmluvy%s INCLUDING DEFAULTS)', r, r);
  EXECUTE format('CREATE TABLE odtah%s (LIKE zmluvy%s INCLUDING DEFAULTS)', r, r);
  -- the rent contracts of flats and garages (KS 43/46) the register counts when it deletes a taxpayer (003 EvidOkno)
  EXECUTE format('CREATE TABLE zmluvynajb%s (LIKE zmluvy%s INCLUDING DEFAULTS)', r, r);
  EXECUTE format('CREATE TABLE zmluvygo%s (LIKE zmluvy%s INCLUDING DEFAULTS)', r, r);

  -- SPRAVPOPL8: administrative fees (W_SpravPopl8); its copies go to spravpopl8<rok>_kopia (KopiaZaznamu: select * into)
  EXECUTE format('CREATE TABLE spravpopl8%s (tmst varchar(24), rodcis integer, rodcis1 integer DEFAULT 0, priezvisko varchar(100) DEFAULT '''',
    ks varchar(5) DEFAULT '''', prav varchar(3) DEFAULT ''.F.'', combopopis varchar(254) DEFAULT '''', datum varchar(10) DEFAULT '''',
    datsplat varchar(10) DEFAULT '''', poplatok numeric(15,2) DEFAULT 0, ulavaperc numeric(15,2) DEFAULT 0, ulava numeric(15,2) DEFAULT 0,
    sadzba numeric(15,3) DEFAULT 0, pocet numeric(10,0) DEFAULT 0, cspisu varchar(30) DEFAULT '''', varsym varchar(20) DEFAULT '''',
    pozn varchar(254) DEFAULT '''', rodcis_dodv integer DEFAULT 0, %s, %s)', r, peniaze, upvs);

  -- PRIESTUPKY: offences (W_Priestupky)
  EXECUTE format('CREATE TABLE priestupky%s (tmst varchar(24), rodcis integer, rodcis1 integer DEFAULT 0, priezvisko varchar(100) DEFAULT '''',
    ks varchar(5) DEFAULT '''', prav varchar(3) DEFAULT ''.F.'', korekcia varchar(3) DEFAULT ''.F.'', zariadenie varchar(100) DEFAULT '''',
    typ varchar(60) DEFAULT '''', ciskon varchar(30) DEFAULT '''', ziadulav varchar(10) DEFAULT '''', splatnost varchar(10) DEFAULT '''',
    ubytkap numeric(15,2) DEFAULT 0, sadzba numeric(15,3) DEFAULT 0, ulava numeric(15,2) DEFAULT 0, pozn varchar(254) DEFAULT '''',
    ep_dan numeric(15,2) DEFAULT 0, euhrp_dan numeric(15,2) DEFAULT 0, espolu numeric(15,2) DEFAULT 0, %s, %s)', r, peniaze, upvs);

  -- VEREJ: public space (W_Verej), 13 usage periods 0..12 (period 0 without a number)
  FOR i IN 0..12 LOOP
    s := CASE WHEN i = 0 THEN '' ELSE i::text END;
    obdobia := obdobia || format(', datumod%1$s varchar(10) DEFAULT '''', datumdo%1$s varchar(10) DEFAULT '''', dni%1$s integer DEFAULT 0,
      vymera%1$s numeric(15,2) DEFAULT 0, sadzba%1$s numeric(15,3) DEFAULT 0, ma_dat%1$s numeric(15,2) DEFAULT 0,
      chkpondelok%1$s varchar(3) DEFAULT ''.F.'', chkutorok%1$s varchar(3) DEFAULT ''.F.'', chkstreda%1$s varchar(3) DEFAULT ''.F.'',
      chkstvrtok%1$s varchar(3) DEFAULT ''.F.'', chkpiatok%1$s varchar(3) DEFAULT ''.F.'', chksobota%1$s varchar(3) DEFAULT ''.F.'',
      chknedela%1$s varchar(3) DEFAULT ''.F.'', chkpracdni%1$s varchar(3) DEFAULT ''.F.''', s);
  END LOOP;
  FOR i IN 0..10 LOOP
    obdobia := obdobia || format(', perc%s numeric(15,2) DEFAULT 0', i);
  END LOOP;
  EXECUTE format('CREATE TABLE verej%s (tmst varchar(24), rodcis integer, rodcis1 integer DEFAULT 0, rodcis2 integer DEFAULT 0,
    pov_rodcis integer DEFAULT 0, priezvisko varchar(100) DEFAULT '''', ks varchar(5) DEFAULT '''', prav varchar(3) DEFAULT ''.F.'',
    r_z varchar(30) DEFAULT '''', dat_roz varchar(10) DEFAULT '''', ciskon varchar(30) DEFAULT '''', ztp varchar(3) DEFAULT ''.F.'',
    korekcia varchar(3) DEFAULT ''.F.'', popis varchar(254) DEFAULT '''', vyuzitie varchar(100) DEFAULT '''',
    umiestnenie varchar(100) DEFAULT '''', spz varchar(20) DEFAULT '''', povolvymera numeric(15,2) DEFAULT 0, perc numeric(15,2) DEFAULT 0,
    ulava numeric(15,2) DEFAULT 0, pozn varchar(254) DEFAULT '''', rodcis_dodv integer DEFAULT 0, ziadost varchar(10) DEFAULT '''',
    splatnost varchar(10) DEFAULT '''', datohlasod varchar(10) DEFAULT '''', datohlasdo varchar(10) DEFAULT '''', id_ulica integer DEFAULT 0
    %s, %s, %s)', r, obdobia, peniaze, upvs);

  -- the catalogue of the fees by KS (CiselnikPnl/CiselnikDlg, the fee combos of the windows)
  EXECUTE format('CREATE TABLE spravpop_cisel%s (tmst varchar(24), ks varchar(5), popis varchar(254) DEFAULT '''',
    poplatok numeric(15,3) DEFAULT 0, cspisu numeric(10) DEFAULT 0, popis1 varchar(254) DEFAULT '''')', r);
END $$;

SELECT dap_poplatky_tables('2025');
SELECT dap_poplatky_tables('2026');

-- catalogues without a year: contract types, decision numbers
CREATE TABLE ciszml (popis varchar(254));
CREATE TABLE cisr_z (r_z varchar(30));
-- code lists of the contracts (008 NaplnG_Zmluvy, DIALOGPredmet): places, subjects; ciszmlbyt (30_talmelor.sql) gets the kind
ALTER TABLE ciszmlbyt ADD COLUMN IF NOT EXISTS druh varchar(30) DEFAULT '';
CREATE TABLE cismiesto (popis varchar(254));
CREATE TABLE cispredmet (popis varchar(254));
INSERT INTO ciszmlbyt (tmst, popis, a_rok, druh) VALUES ('01.01.2026 08:00:00:102', 'Nebytový priestor', '2026', 'NP');
INSERT INTO cismiesto (popis) VALUES ('Radničná'), ('Panská');
INSERT INTO cispredmet (popis) VALUES ('Nájom pozemku'), ('Nájom nebytového priestoru');
INSERT INTO ciszml (popis) VALUES ('Nájomná zmluva'), ('Zmluva o výpožičke');

-- a little demo catalogue for 2026 (the entry permits KS 35, the parking cards KS 36, the administrative fees KS 08, the
-- items of the contracts KS 40 and 44, KP4528 KS 41 and towing KS 42 their windows' combo pov_ucel offers: a new towing
-- row takes the first one; the land of the land contracts ZMLUVYPOZ under ks POZ, their "Číselník majetku")
INSERT INTO spravpop_cisel2026 (tmst, ks, popis, poplatok, cspisu, popis1) VALUES
 ('01.01.2026  08:00:00:109', '36', 'Parkovacia karta rezidenta', 30.00, 361, 'ročná'),
 ('01.01.2026  08:00:00:106', '40', 'Nájom pozemku', 120.00, 401, 'ročný'),
 ('01.01.2026  08:00:00:110', '44', 'Nájom záhrady', 60.00, 441, 'ročný'),
 ('01.01.2026  08:00:00:111', 'POZ', 'Pozemok parc. 101/7, záhrada 300 m2', 60.00, 442, 'Panská'),
 ('01.01.2026  08:00:00:112', 'POZ', 'Pozemok parc. 15/2, zastavaná plocha 420 m2', 210.00, 443, 'Radničná'),
 ('01.01.2026  08:00:00:107', '41', 'Záber priestranstva', 200.00, 411, 'ročný'),
 ('01.01.2026  08:00:00:108', '42', 'Odťah osobného vozidla', 80.00, 421, 'odťah'),
 ('01.01.2026  08:00:00:101', '35', 'a1/ vjazd osobné motorové vozidlo', 100.00, 351, 'ročný'),
 ('01.01.2026  08:00:00:102', '35', 'b/ vjazd nákladné vozidlo deň', 2.00, 352, 'denný'),
 ('01.01.2026  08:00:00:103', '35', '§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov', 5.00, 353, '5 vjazdov'),
 ('01.01.2026  08:00:00:104', '08', 'Výpis z registra', 5.00, 81, 'správny poplatok'),
 ('01.01.2026  08:00:00:105', '08', 'Overenie podpisu', 2.00, 82, 'správny poplatok');

-- the public-space rates (W_Verej's combo "popis" from 008 NaplnKoef): KOEF rows of the public-space fee's access code,
-- the skratka CisKoefPnl keeps a fee's coefficients under (G_SKRATKA); param1 = EUR a m2 a day
INSERT INTO koef (tmst, skratka, druh, popis, param1, a_rok)
SELECT '01.01.' || c.a_rok || '  08:00:00:2' || k.n, c.pristup, k.n, k.p, k.s, c.a_rok
FROM cispristup c, (VALUES ('1', 'predajný stánok', 0.50), ('2', 'letná terasa', 0.20), ('3', 'stavebné zariadenie', 0.30)) AS k(n, p, s)
WHERE c.format = 'VEREJ';
-- the places of the terraces (KS 37) and of parking (KS 38): W_Terasy's and W_Verej1's list Umiestnenie (008
-- NaplnFillUsing_A: the KOEF rows of the fee's KS, of the row's Využitie when it has one)
INSERT INTO koef (tmst, skratka, druh, popis, a_rok) VALUES
 ('01.01.2026  08:00:00:231', '37', '', 'Hlavné námestie', '2026'), ('01.01.2026  08:00:00:232', '37', '', 'Panská - pešia zóna', '2026'),
 ('01.01.2026  08:00:00:233', '38', '', 'Radničná', '2026'), ('01.01.2026  08:00:00:234', '38', '', 'Obchodná', '2026');

-- the demo taxpayers 1..3 may carry these fees (the register's e_skratka rows by KS: VEREJ 33, VJAZD 35, PARKKARTY 36,
-- TERASY 37, PARKOVANIE 38, ZMLUVY 40, KP4528 41, ODTAH 42, NAJOM 43, ZMLUVYPOZ 44, SPRAVPOPL8 08, PRIESTUPKY 45)
INSERT INTO e_skratka2026 (rodcis, ks, rozdel, prav)
SELECT r, k, 0, '.F.' FROM unnest(ARRAY[1, 2, 3]) r, unnest(ARRAY['33', '35', '36', '37', '38', '40', '41', '42', '43', '44', '08', '45']) k;

-- TELVEREL (customer Velrifen: 003's menu Telverel -> "Evidpopl iba VS", the owner change of an ODPADY row): the exchange
-- tables with their state (stav 'Z' changed) and the links of containers/properties to taxpayer and odpady<rok> row.
-- odpady<rok>: the waste-fee register (also read by 008's KontrolaIdUlicaOdpady: tmst, rodcis, ulica, id_ulica).
CREATE TABLE IF NOT EXISTS odpady2025 (tmst varchar(24), rodcis integer, ulica varchar(60), id_ulica integer DEFAULT 0,
  lozkokap integer DEFAULT 0);
CREATE TABLE IF NOT EXISTS odpady2026 (tmst varchar(24), rodcis integer, ulica varchar(60), id_ulica integer DEFAULT 0,
  lozkokap integer DEFAULT 0);
CREATE TABLE telverel_evidpopl (rodcis integer, stav varchar(1) DEFAULT '');
CREATE TABLE telverel_nadoby (idodpadovanadoba integer, stav varchar(1) DEFAULT '');
CREATE TABLE telverel_nehnutelnosti (idnehnutelnost integer, stav varchar(1) DEFAULT '');
CREATE TABLE telverel_nadoby1 (idodpadovanadoba integer, idsubjekterp integer, tmstodpady varchar(24));
CREATE TABLE telverel_nehnutelnosti1 (idnehnutelnost integer, idsubjekterp integer, tmstodpady varchar(24));
-- odpady<rok>: the columns the waste exports read (007 TKOErasDataPro, ExportTkoToExcel, TKOZalmezo): the row's number,
-- the taxpayer's name, charge and payment, the kind of waste fee (typ_odpad), containers (pocet, druhnadoby), stolicky
ALTER TABLE odpady2025 ADD COLUMN IF NOT EXISTS rodcis1 integer DEFAULT 0, ADD COLUMN IF NOT EXISTS priezvisko varchar(100) DEFAULT '',
  ADD COLUMN IF NOT EXISTS p_dan numeric(15,2) DEFAULT 0, ADD COLUMN IF NOT EXISTS uhrp_dan numeric(15,2) DEFAULT 0,
  ADD COLUMN IF NOT EXISTS typ_odpad varchar(60) DEFAULT '', ADD COLUMN IF NOT EXISTS stolicky integer DEFAULT 0,
  ADD COLUMN IF NOT EXISTS pocet integer DEFAULT 0, ADD COLUMN IF NOT EXISTS druhnadoby varchar(30) DEFAULT '';
ALTER TABLE odpady2026 ADD COLUMN IF NOT EXISTS rodcis1 integer DEFAULT 0, ADD COLUMN IF NOT EXISTS priezvisko varchar(100) DEFAULT '',
  ADD COLUMN IF NOT EXISTS p_dan numeric(15,2) DEFAULT 0, ADD COLUMN IF NOT EXISTS uhrp_dan numeric(15,2) DEFAULT 0,
  ADD COLUMN IF NOT EXISTS typ_odpad varchar(60) DEFAULT '', ADD COLUMN IF NOT EXISTS stolicky integer DEFAULT 0,
  ADD COLUMN IF NOT EXISTS pocet integer DEFAULT 0, ADD COLUMN IF NOT EXISTS druhnadoby varchar(30) DEFAULT '';
-- demo: the household of taxpayer 1 and the company's container (ids of the streets as in cisulic)
INSERT INTO odpady2026 (tmst, rodcis, rodcis1, priezvisko, ulica, id_ulica, p_dan, uhrp_dan, typ_odpad, stolicky, pocet, druhnadoby) VALUES
 ('05.01.2026  10:00:00:501', 1, 1, 'Nováková', 'Panská 12', 2, 54.00, 20.00, 'fyz.osoby', 0, 3, '110 l'),
 ('05.01.2026  10:00:00:502', 3, 1, 'Stavby Staré Mesto s.r.o.', 'Radničná 3', 1, 480.00, 480.00, '1100 l, 52 vývozov, vlastná nádoba', 2, 1, '1100 l');
-- demo entry permits (KS 35, the vjazd user's fee; the statistics VJAZD-STATISTIKA counts them by kind): two cars for a
-- year, one lorry for three days, at the catalogue's rates
INSERT INTO vjazd2026 (tmst, rodcis, rodcis1, priezvisko, ks, prav, combopopis, datum, poplatok, sadzba, pocet, pocetdni, datumod, datumdo,
  p_dan, zvysp_dan, spolu) VALUES
 ('10.01.2026  10:00:00:601', 1, 1, 'Nováková', '35', '.F.', 'a1/ vjazd osobné motorové vozidlo', '10.01.2026', 100.00, 100.000, 1, 0,
  '01.01.2026', '31.12.2026', 100.00, 100.00, 100.00),
 ('10.01.2026  10:00:00:602', 3, 1, 'Stavby Staré Mesto s.r.o.', '35', '.T.', 'a1/ vjazd osobné motorové vozidlo', '10.01.2026', 100.00, 100.000, 1, 0,
  '01.01.2026', '31.12.2026', 100.00, 100.00, 100.00),
 ('09.03.2026  10:00:00:603', 3, 2, 'Stavby Staré Mesto s.r.o.', '35', '.T.', 'b/ vjazd nákladné vozidlo deň', '09.03.2026', 6.00, 2.000, 1, 3,
  '10.03.2026', '12.03.2026', 6.00, 6.00, 6.00);
