-- Part 002 (the parameters window's registry settings) and the registry sends of 007: the office's registry.
-- The registry is ISSAMO's registry database, named by PARAMSAMO kod 'posta' (G_POSTA_DATABAZA); the program reaches
-- its tables as <posta>.dbo.<table>, which the SQL dialect maps to dbo.<table>, so they live here beside DaP's own.
-- The demo sets no 'posta' (with it every Word print of the print library writes a registry record): an office
-- turns it on in PARAMSAMO (ParamSamoPnl), as the tests do. Demo rows: one day book, one file (spis) and one
-- filing-plan mark for the demo year, the kinds of mail.
CREATE TABLE cisdennik (value varchar(10), popis varchar(60));
INSERT INTO cisdennik (value, popis) VALUES ('SM', 'Staré Mesto');
-- the files (spisy) of the registry, in the order DaP's Insert_R_Spis gives the values; EVC_ROK is the file's number
-- within the day book's year: the registry gives it (and ROK_SPISU, EVC) to a new file it is written with 0.
-- DAN_RODCIS/DAN_KS tie a file to a taxpayer and fee (INSERT_R_ZAZNAM looks for the taxpayer's file by them).
CREATE TABLE r_spis (id_spis varchar(24), id_spis_nadr varchar(24), rok_spisu integer, evc_rok integer,
  kod_dennik varchar(10), rok_dennik integer, vec text, vec_popis varchar(254), spis_text1 varchar(100),
  spis_text2 varchar(100), povodca varchar(20), povodca_nazov varchar(254), datum_zalozenia timestamp,
  zalozil_orgstr1 varchar(10), zalozil_orgstr2 varchar(10), zalozil varchar(20), zalozil_popis varchar(254),
  stav varchar(10), vybavuje_orgstr1 varchar(10), vybavuje_orgstr2 varchar(10), vybavuje_kto varchar(20),
  vybavuje_popis varchar(254), datum_vybav varchar(10), vybavil varchar(100), datum_uzavretia varchar(10),
  povodca_popis varchar(254), datum_archiv varchar(10), spis_text3 varchar(100), spis_text4 varchar(100),
  spis_text5 varchar(100), spis_text6 varchar(100), spis_text7 varchar(100), orgstr1 varchar(10), orgstr2 varchar(10),
  orgstr_popis varchar(254), reg_plan_id varchar(10), datum_vyradenia varchar(10), nazov_typu_zal varchar(100),
  datum_1 varchar(10), datum_2 varchar(10), typ_zal_odoslane varchar(30), datum_3 varchar(10), typ_zal varchar(30),
  ts varchar(30), cis_max integer, kn_zasielky varchar(20), typ_zal_stlpce varchar(100), id_org_struktury varchar(30),
  evc integer DEFAULT 0, dan_rodcis integer DEFAULT 0, dan_ks varchar(5) DEFAULT '');
CREATE FUNCTION r_spis_cislo() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
  IF coalesce(NEW.evc_rok, 0) = 0 THEN
    NEW.evc_rok := (SELECT coalesce(max(evc_rok), 0) + 1 FROM r_spis WHERE rok_dennik = NEW.rok_dennik);
  END IF;
  IF coalesce(NEW.rok_spisu, 0) = 0 THEN NEW.rok_spisu := NEW.rok_dennik; END IF;
  IF coalesce(NEW.evc, 0) = 0 THEN NEW.evc := NEW.evc_rok; END IF;
  RETURN NEW;
END $$;
CREATE TRIGGER r_spis_cislo BEFORE INSERT ON r_spis FOR EACH ROW EXECUTE FUNCTION r_spis_cislo();
INSERT INTO r_spis (id_spis, rok_dennik, evc_rok, kod_dennik, vec, reg_plan_id, stav) VALUES
 ('01.02.2026 08:00:00:001', 2026, 12, 'SM', 'Daň z nehnuteľností 2026', '3', 'OTV');
-- the filing plan: registry marks (the program gives and compares its ID as text)
CREATE TABLE r_reg_plan (id varchar(10), znacka varchar(20), popis varchar(100));
INSERT INTO r_reg_plan (id, znacka, popis) VALUES ('3', 'DAN-01', 'Miestne dane'), ('4', 'POP-01', 'Miestne poplatky');
-- the kinds of mail (the registry's list), DaP's preset for its own mail (one row)
CREATE TABLE typzasielky (value varchar(30));
INSERT INTO typzasielky (value) VALUES ('Obyčajne'), ('Doporučene'), ('Do vlastných rúk');
CREATE TABLE preddef_posta (id integer DEFAULT 0, typzasielky varchar(30) DEFAULT '', postovne numeric(8,2) DEFAULT 0,
  druhmedia varchar(30) DEFAULT '');
-- the registry's people and departments: a registry user (ID_ZAM, KODY.KOD_POSTA names it) and the two levels of the
-- organisation, with the short marks the record's number (cislo konania) is made of
CREATE TABLE r_orgstr1 (id varchar(10), popis varchar(100), skratka varchar(10));
CREATE TABLE r_orgstr2 (orgstr1 varchar(10), id varchar(10), popis varchar(100), skratka varchar(10));
CREATE TABLE r_adresy (id_zam varchar(20), aktivny varchar(1) DEFAULT 'A', orgstr1 varchar(10), orgstr2 varchar(10),
  popis_zam varchar(100), skratka_zam varchar(10));
INSERT INTO r_orgstr1 (id, popis, skratka) VALUES ('01', 'Finančný odbor', 'FO');
INSERT INTO r_orgstr2 (orgstr1, id, popis, skratka) VALUES ('01', '02', 'Oddelenie miestnych daní', 'DAN');
INSERT INTO r_adresy (id_zam, aktivny, orgstr1, orgstr2, popis_zam, skratka_zam) VALUES ('demo', 'A', '01', '02', 'Demo Referent', 'DR');
-- the pattern of a record's number (the registry's parameter CisloKonania; <posta>.dbo.paramsam is dbo.paramsam here)
INSERT INTO paramsam (kod, hodnota, popis) VALUES ('CisloKonania', 'SKRORG1/SKRORG2/SPIS-EVC/ROK/SKRZAM', 'číslo konania');
-- the registry's records (R_ZAZNAM), in the order DaP's INSERT_R_ZAZNAM gives the values; SMER_POSTY 'O' is outgoing
-- mail. The registry numbers a record within its day book's year (EVC_ZAZNAM_ROK) when it is written.
CREATE TABLE r_zaznam (id_zaznam varchar(24), kod_dennik varchar(10), rok_dennik integer, evc_zaznam_rok integer,
  evc_zaznam integer, id_spis varchar(24), poradie integer, smer_posty varchar(1), druh_posty1 varchar(60),
  druh_posty2 varchar(60), druh_media varchar(30), vec text, datum_pod varchar(10), cas_pod varchar(5),
  pridelene_orgstr1 varchar(10), pridelene_orgstr2 varchar(10), pridelene_komu varchar(20), pridelene_popis varchar(254),
  pozn_prijal varchar(254), datum_prijal varchar(10), vybavuje_orgstr1 varchar(10), vybavuje_orgstr2 varchar(10),
  vybavuje_kto varchar(20), vybavuje_popis varchar(254), odoslane_orgstr1 varchar(10), odoslane_orgstr2 varchar(10),
  odoslane_kto varchar(20), odoslane_popis varchar(254), datum_odosl varchar(10), pozn_odosl varchar(254),
  datum_vybav varchar(10), datum_bez_zs varchar(10), navrh_text varchar(254), navrh_kto varchar(20), navrh_skd varchar(20),
  navrh_vybkto varchar(20), sposob_doslania varchar(30), datum_oznam varchar(10), datum_vrat varchar(10),
  datum_doruc varchar(10), cas_doruc varchar(5), suvisi_text varchar(254), odpoved_na varchar(30), akcia_popis varchar(254),
  epripisane integer, edorucene integer, typ_zasielky varchar(30), posta varchar(30), postovne numeric(8,2),
  popis_ponuky varchar(254), meno_potvrdil varchar(30), typ_potvrd varchar(10), koreposta varchar(1), druh_posty integer,
  d_odoslania varchar(10), cis_rozh varchar(30), poznamka varchar(254), adr_cislo1 integer, adr_text1 varchar(100),
  cislo_konania varchar(60), adr_ulica varchar(100), adr_cislo2 integer, adr_text2 varchar(100), adr_cislo3 integer,
  adr_psc varchar(10), adr_mesto varchar(60), adr_meno varchar(254), adr_text3 varchar(100), id_govis varchar(100),
  id_ex_posta varchar(100), vybavene_poznamka varchar(254), podpis integer,
  interna varchar(1) DEFAULT 'N', stav_podatelna varchar(1) DEFAULT '', dokument_typ varchar(30) DEFAULT '',
  posta_dna varchar(10) DEFAULT '', dorucene_dna varchar(10) DEFAULT '', evidovane_dna varchar(10) DEFAULT '');
CREATE FUNCTION r_zaznam_cislo() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
  IF coalesce(NEW.evc_zaznam_rok, 0) = 0 THEN
    NEW.evc_zaznam_rok := (SELECT coalesce(max(evc_zaznam_rok), 0) + 1 FROM r_zaznam WHERE rok_dennik = NEW.rok_dennik);
  END IF;
  RETURN NEW;
END $$;
CREATE TRIGGER r_zaznam_cislo BEFORE INSERT ON r_zaznam FOR EACH ROW EXECUTE FUNCTION r_zaznam_cislo();
-- the parties of a file; the message type of a record sent electronically (ÚPVS form)
CREATE TABLE r_spis_index (ico varchar(20), id_spis varchar(24), rok integer);
CREATE TABLE r_zaznam_ext (id_zaznam varchar(24), id_sprava varchar(60), messagetype varchar(100),
  messageversion varchar(20), messageclass varchar(100));
-- one record of the demo year: Horváth's message received from his electronic box into the file, with its form's type
INSERT INTO r_zaznam (id_zaznam, kod_dennik, rok_dennik, id_spis, smer_posty, druh_posty1, druh_media, vec, datum_pod,
  typ_zasielky, druh_posty, cislo_konania, adr_meno, id_govis) VALUES ('02.02.2026 09:00:00:001', 'SM', 2026,
  '01.02.2026 08:00:00:001', 'D', 'Daň z nehnuteľností', 'Elektronická pošta', 'Žiadosť o rozhodnutie', '02.02.2026',
  'Elektronická schránka', 100, 'FO/DAN/12-1/2026/DR', 'Horváth Peter', 'rc://sk/7010101109_horvath_peter');
INSERT INTO r_zaznam_ext VALUES ('02.02.2026 09:00:00:001', '', 'App.GeneralAgenda', '1.9', 'EGOV_APPLICATION');
CREATE TABLE druhmedia (value varchar(30));
INSERT INTO druhmedia (value) VALUES ('listinná'), ('Elektronická pošta');
-- the office of the demo (Staré Mesto) keeps a taxpayer's ÚPVS box (rc://sk/..., ico://sk/...) in EVIDPOPL.DATUM_PODANIA,
-- where btnGeneruj1 and INSERT_R_ZAZNAM read it for this customer: the column holds such an address
ALTER TABLE evidpopl ALTER COLUMN datum_podania TYPE varchar(60);
-- Horváth's box is active for delivery (faxp 'ANO'), so the decision (ÚPVS) of the print library can be sent to it
UPDATE evidpopl SET datum_podania = 'rc://sk/7010101109_horvath_peter', faxp = 'ANO' WHERE rodcis = 2;
