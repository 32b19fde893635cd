-- The part Global (missing from the first commit): a little demo data for DaP's database: the office (SAMO,
-- PARAMSAMO), one user (KODY/PRISTUP/CISPRISTUP) for property tax (KS 02: flats, buildings, land), code lists,
-- three taxpayers with their assessments, instalments, arrears and payments. Years 2026 (the demo year) and 2025.
-- An empty date is written as DToC of an empty date, '  .  .    ', as the program writes and looks for it.
-- The user's password in KODY.HESLO is stored as the program stores it (Zakryptuj, 008), see 03_demo_password.sql.

INSERT INTO samo (rok, zakaznik, nazovuradu, ulicauradu, pscmestouradu, icouradu, ikntext, alterpoc, novaverzia) VALUES
 ('2025', 'Staré Mesto', 'Mestská časť Staré Mesto', 'Radničná 1', '811 01 Bratislava', '00603147', 'N', 0, ''),
 ('2026', 'Staré Mesto', 'Mestská časť Staré Mesto', 'Radničná 1', '811 01 Bratislava', '00603147', 'N', 1, '');

-- the instalment dates datspl1..4 with the year, as 002's carry-over writes them (left(hodnota,8) + the year's digits)
INSERT INTO paramsamo (kod, hodnota, popis, a_rok)
SELECT p.kod, CASE WHEN p.kod LIKE 'datspl_' THEN p.hodnota || r.rok ELSE p.hodnota END, p.popis, r.rok
FROM (VALUES ('2025'), ('2026')) AS r(rok),
     (VALUES ('splatky', '4', 'počet splátok'),
             ('datspl1', '31.03.', 'dátum 1. splátky'), ('datspl2', '31.05.', 'dátum 2. splátky'),
             ('datspl3', '31.08.', 'dátum 3. splátky'), ('datspl4', '30.11.', 'dátum 4. splátky'),
             ('p_spllimit', '33', 'limit splátok FO'), ('f_spllimit', '33', 'limit splátok PO'), ('danlimit', '3', 'limit dane'),
             ('zurnal', 'A', 'žurnál práce'), ('cisulic', 'A', 'číselník ulíc'), ('rc_lomitko', 'A', 'rodné číslo s lomítkom'),
             ('uctzdroj', 'uct', 'databáza účtovníctva'), ('dbuhrady', 'uhrady', 'tabuľka úhrad'),
             ('dbeskratka', 'e_skratka', 'tabuľka skratiek'), ('ikntext', 'N', 'kataster'), ('gdpr', '', 'GDPR'),
             ('funkcia', 'starosta', 'funkcia'), ('meno_starostu', 'Ján Vzorový', 'meno starostu'),
             ('v_obci', 'Bratislave', 'v obci'), ('cislo_vzn', '1/2025', 'číslo VZN'),
             ('vjazd5', 'A', 'automatické nastavenie sadzby pre §7-h'),
             ('pocet_dni', '15', 'počet dní splatnosti od doručenia')) AS p(kod, hodnota, popis);

INSERT INTO paramsam (kod, hodnota, popis) VALUES
 ('NAZOV_SERVERA', 'localhost', 'názov servera'), ('IRSP_URL', '', 'IRSP'), ('GDPR', '', 'GDPR'),
 ('CESTA_DMS_DOKUMENT', 'c:\dms', 'priečinok dokumentov DMS');

-- the demo user: code "demo" (the PostgreSQL login role of the same name is created by scripts/setup.sh)
INSERT INTO kody (kod, heslo, priezvisko, telefon, email, komentar, rozne, tmst)
VALUES ('demo', '', 'Demo Referent', '02/12345678', 'demo@example.sk', 'demo používateľ', '', '01.01.2025  08:00:00:001');
-- the part (oddiel) of the property tax the user works in: 2 (the summary DZN2013-SUMAR, the checks and the register of
-- inhabitants' update select by it; the taxpayers' e_skratka rows of KS 02 carry the same part)
UPDATE kody SET rozdel = 2 WHERE kod = 'demo';
INSERT INTO pristup (kod, program, pristup, spis) VALUES ('demo', 'POPLATKY', 'BYT', 0);
-- the user of the property-tax module DzN (kody.chkdzn '.T.', 001 VyberPristup: G_DANZNEHN): since 2013 its taxes are the
-- objects' tax, the dogs and the gaming machines of KS 02 (the instalments by id_mcasti DZN/PES/AUP/AUN, the payments
-- of KS 02/31/23/24); the register sums them (003 NastavPravDzN2013) and only this user changes a taxpayer's base data
-- (005 WinEdit: a fee-program user of KS 02, as demo, is told "môže vykonať iba daň z nehnuteľností")
INSERT INTO kody (kod, heslo, priezvisko, telefon, email, komentar, rozne, tmst, chkdzn, rozdel)
VALUES ('dzn', '', 'Demo Daň z nehnuteľností', '02/12345678', 'dzn@example.sk', 'demo používateľ DzN', '', '01.01.2025  08:00:00:002', '.T.', 2);
INSERT INTO pristup (kod, program, pristup, spis) VALUES ('dzn', 'POPLATKY', 'BYT', 0), ('dzn', 'POPLATKY', 'STA', 0), ('dzn', 'POPLATKY', 'POZ', 0);
INSERT INTO cispristup (a_rok, program, pristup, ksymbol, format, meno, popis, spis)
SELECT r, 'POPLATKY', p, '02', f, 'Daň z nehnuteľností', 'Daň z nehnuteľností', 0
FROM unnest(ARRAY['2025', '2026']) r, (VALUES ('BYT', 'BYT'), ('STA', 'STAVBY'), ('POZ', 'POZEMKY')) AS c(p, f);
-- the fee users (demo year 2026), one a fee: the fee windows and the reports work on the user's first fee (G_FORMAT[0],
-- G_INDKS[0]: a fee window of another fee would delete, copy and recompute in the first one's table), and a user of
-- several fees works read-only unless KODY.ROZNE carries old_dzn (001 VyberPristup). Each opens its fee from the
-- register's button "Poplatok" (EvidOknoBr UNIT). The access codes PO1..PO12 follow the KS order, the order in which
-- VyberPristup lists a user's accesses (the register's buttons PO1..PO29). The password of every user is demo's.
INSERT INTO cispristup (a_rok, program, pristup, ksymbol, format, meno, popis, spis)
SELECT '2026', 'POPLATKY', 'PO' || row_number() OVER (ORDER BY ks), ks, f, m, m, 0
FROM (VALUES ('08', 'SPRAVPOPL8', 'Správne poplatky'), ('33', 'VEREJ', 'Verejné priestranstvo'), ('35', 'VJAZD', 'Vjazd'),
             ('36', 'PARKKARTY', 'Parkovacie karty'), ('37', 'TERASY', 'Terasy'), ('38', 'PARKOVANIE', 'Parkovanie'),
             ('40', 'ZMLUVY', 'Zmluvy'), ('41', 'KP4528', 'KP4528'), ('42', 'ODTAH', 'Odťahy'), ('43', 'NAJOM', 'Nájom bytov'),
             ('44', 'ZMLUVYPOZ', 'Zmluvy - pozemky'), ('45', 'PRIESTUPKY', 'Priestupky')) AS c(ks, f, m);
INSERT INTO kody (kod, heslo, priezvisko, telefon, email, komentar, rozne, tmst)
SELECT lower(c.format), '', 'Demo ' || c.meno, '02/12345678', lower(c.format) || '@example.sk', 'demo používateľ poplatku',
       '', '01.01.2025  08:00:00:0' || (10 + row_number() OVER (ORDER BY c.ksymbol))
FROM cispristup c WHERE c.a_rok = '2026' AND c.pristup LIKE 'PO%';
INSERT INTO pristup (kod, program, pristup, spis) SELECT lower(format), 'POPLATKY', pristup, 0 FROM cispristup WHERE a_rok = '2026' AND pristup LIKE 'PO%';

INSERT INTO nazku (cislo, nazku) VALUES (804096, 'Staré Mesto'), (804274, 'Karlova Ves');
INSERT INTO cisulic (ulica, psc, posta, id_ulica) VALUES
 ('Radničná', '81101', 'Bratislava', 1), ('Panská', '81101', 'Bratislava', 2), ('Obchodná', '81106', 'Bratislava', 3);
INSERT INTO sviatky (sviatok) VALUES ('01.01.2026'), ('06.01.2026'), ('01.05.2026'), ('08.05.2026'), ('05.07.2026'),
 ('29.08.2026'), ('01.09.2026'), ('15.09.2026'), ('01.11.2026'), ('17.11.2026'), ('24.12.2026'), ('25.12.2026'), ('26.12.2026');
INSERT INTO pravna_forma (kod, forma) VALUES ('101', 'Fyzická osoba'), ('112', 'Spoločnosť s ručením obmedzeným');
INSERT INTO ctkrajina (krajina_id, krajina_popis) VALUES ('SK', 'Slovensko'), ('CZ', 'Česko');
INSERT INTO pes_plemena (plemeno) VALUES ('kríženec'), ('labrador');
INSERT INTO koef (tmst, skratka, druh, popis, p75, pzakl, ppodn, pobyv, pperc, param1, param2, kataster, a_rok)
SELECT '01.01.' || r || '  08:00:00:00' || n, s, d, p, 0, z, 0, 0, 0, 0, 0, '', r
FROM unnest(ARRAY['2025', '2026']) r,
     (VALUES (1, 'BYT', '1', 'byty', 0.50), (2, 'STA', '1', 'stavby na bývanie', 0.60), (3, 'POZ', '1', 'záhrady', 0.25)) AS k(n, s, d, p, z);

-- taxpayers (rodcis = the taxpayer's number in DaP; rc = the birth number, of a legal person its IČO, as the card stores
-- it and 004 links the cadastre owners by it); the names as the card (005 WinEdit) writes them: priezvisko its surname
-- field (of a legal person the name), meno the first name, priezv ' ' (of a legal person its statutory's surname, none
-- here) and priezv_bez_abc = BezDiakrit(priezvisko); the rows below copy priezvisko as the fee windows do (G_PRIEZV)
INSERT INTO evidpopl (tmst, rodcis, priezv, meno, titul, ulica, obec, psc, nazov, statt, telefon, fax, ulicap, obecp, pscp, nazovp,
  statp, telefp, faxp, pen_ust, ucet, nskb, pozn, rc, prav, a_rok, priezvisko, ico, priezv_bez_abc, chkdp, foico, fofirma,
  pravna_forma, postav_k_po, pov_rodcis, id_mcasti, datum_podania, pom_ind, chkdp2006)
VALUES
 ('05.01.2025  09:00:00:001', 1, ' ', 'Jana', 'Ing.', 'Panská 12', 0, 81101, 'Bratislava', 'Slovensko', '0900111222', '',
  '', 0, 0, '', '', '', '', '', 'SK3111000000001234567890', '', '', '655512/1232', '.F.', '02', 'Nováková', 0, 'novakova',
  '.T.', 0, '', '101', '', 0, 0, '31.01.2025', 2, '.F.'),
 ('05.01.2025  09:00:00:002', 2, ' ', 'Peter', '', 'Obchodná 5', 0, 81106, 'Bratislava', 'Slovensko', '', '',
  '', 0, 0, '', '', '', '', '', '', '', '', '701010/1109', '.F.', '02', 'Horváth', 0, 'horvath',
  '.T.', 0, '', '101', '', 0, 0, '30.01.2025', 1, '.F.'),
 ('05.01.2025  09:00:00:003', 3, '', '', '', 'Radničná 3', 0, 81101, 'Bratislava', 'Slovensko', '', '',
  '', 0, 0, '', '', '', '', '', '', '', '', '35123456', '.T.', '02', 'Stavby Staré Mesto s.r.o.', 35123456, 'stavby stare mesto s.r.o.',
  '.T.', 0, '', '112', '', 0, 0, '28.01.2025', 3, '.F.');

-- the taxpayers' e-mail addresses (EMAIL.tmst = EVIDPOPL.tmst: the register's e-mail box, GEmail), and the office's
-- addresses of its own mail (PARAMSAMO emailfrom/emailto: the print library sends a report to emailto)
INSERT INTO email (tmst, email) VALUES ('05.01.2025  09:00:00:001', 'jana.novakova@example.sk'),
 ('05.01.2025  09:00:00:003', 'podatelna@stavby-sm.example.sk');
INSERT INTO paramsamo (kod, hodnota, popis, a_rok)
SELECT k, h, p, r FROM unnest(ARRAY['2025', '2026']) r, (VALUES ('emailfrom', 'dane@staremesto.example.sk', 'e-mail odosielateľa'),
  ('emailto', 'podatelna@staremesto.example.sk', 'e-mail adresáta')) AS e(k, h, p);

INSERT INTO e_skratka2025 (rodcis, ks, rozdel, prav) VALUES (1, '02', 2, '.F.'), (2, '02', 2, '.F.'), (3, '02', 2, '.T.');
INSERT INTO e_skratka2026 (rodcis, ks, rozdel, prav) VALUES (1, '02', 2, '.F.'), (2, '02', 2, '.F.'), (3, '02', 2, '.T.');

-- objects and the tax on them
INSERT INTO byt2026 (tmst, rodcis, rodcis1, ks, prav, priezvisko, ulica, supis, cisbytu, parcela, lv, kataster, druh, popis, vymera,
  sadzba, podiel, p_dan, spolu, zvysp_dan, a_rok)
VALUES ('10.01.2026  10:00:00:001', 1, 1, '02', '.F.', 'Nováková', 'Panská 12', '120', '4', '101/1', '1500', 804096, '1',
        'byt', 68.00, 0.50, 1, 34.00, 34.00, 34.00, '02'),
       ('10.01.2026  10:00:00:002', 2, 1, '02', '.F.', 'Horváth', 'Obchodná 5', '55', '12', '220/3', '2100', 804096, '1',
        'byt', 82.50, 0.50, 1, 41.25, 41.25, 41.25, '02');
INSERT INTO stavby2026 (tmst, rodcis, rodcis1, ks, prav, priezvisko, ulica, supis, parcela, lv, kataster, druh, popis, vymera,
  sadzba, podiel, p_dan, spolu, zvysp_dan, a_rok)
VALUES ('10.01.2026  10:00:00:003', 3, 1, '02', '.T.', 'Stavby Staré Mesto s.r.o.', 'Radničná 3', '7', '15/2', '300', 804096, '1',
        'stavba', 420.00, 0.60, 1, 252.00, 252.00, 252.00, '02');
INSERT INTO pozemky2026 (tmst, rodcis, rodcis1, ks, prav, priezvisko, ulica, parcela, lv, kataster, druh, popis, vymera,
  sadzba, podiel, p_dan, spolu, zvysp_dan, a_rok)
VALUES ('10.01.2026  10:00:00:004', 1, 2, '02', '.F.', 'Nováková', 'Panská 12', '101/7', '1500', 804096, '1',
        'záhrada', 300.00, 0.25, 1, 75.00, 75.00, 75.00, '02');
INSERT INTO byt2025 SELECT * FROM byt2026;
UPDATE byt2025 SET tmst = replace(tmst, '2026', '2025');
INSERT INTO stavby2025 SELECT * FROM stavby2026;
UPDATE stavby2025 SET tmst = replace(tmst, '2026', '2025');
INSERT INTO pozemky2025 SELECT * FROM pozemky2026;
UPDATE pozemky2025 SET tmst = replace(tmst, '2026', '2025');

-- the assessments (doklady), instalments (splatky), payments (uhrady2026) and arrears (nedopl)
-- of the property tax: its documents are the tax's assessment (druhdokl 'výmer', the library's kind of the assessment
-- template the print writes and the payment analysis looks for; druhpredpisu '6', the kind the status report takes) of
-- the instalments with pov_rodcis 1 (rodcis2), and the payments of the tax name the same (rodcis1 1); an arrear's priezv
-- is the kind the carry-over marks it with (002 Prevod_SPLATKY_DZN: 'DzN', as the carry-over checks sum it)
INSERT INTO doklady (tmst, rodcis, rodcis1, rodcis2, a_rok, ks, priezv, priezvisko, druhdokl, druhpredpisu, popis, sumadokl, sumauhr,
  sumazost, datum, datdor, datprav, datprav1)
VALUES ('20.02.2026  11:00:00:001', 1, 1, 1, '2026', '02', 'Nováková', 'Nováková', 'výmer', '6', 'Rozhodnutie - daň z nehnuteľností 2026',
        109.00, 50.00, 59.00, '20.02.2026', '25.02.2026', '13.03.2026', '13.03.2026'),
       ('20.02.2026  11:00:00:002', 2, 1, 1, '2026', '02', 'Horváth', 'Horváth', 'výmer', '6', 'Rozhodnutie - daň z nehnuteľností 2026',
        41.25, 0, 41.25, '20.02.2026', '  .  .    ', '  .  .    ', '  .  .    '),
       ('20.02.2026  11:00:00:003', 3, 1, 1, '2026', '02', 'Stavby Staré Mesto s.r.o.', 'Stavby Staré Mesto s.r.o.', 'výmer', '6',
        'Rozhodnutie - daň z nehnuteľností 2026', 252.00, 252.00, 0, '20.02.2026', '23.02.2026', '10.03.2026', '10.03.2026');
INSERT INTO splatky (tmst, rodcis, ks, prav, priezvisko, suma, splzvysok, pocet, spl1, spl2, splzvys1, splzvys2, datspl1, datspl2,
  a_rok, uhrady, p_dan, pov_rodcis, sumabyty, sumapozemky, sumastavby)
VALUES ('20.02.2026  11:00:00:101', 1, '02', '.F.', 'Nováková', 109.00, 59.00, '2', 54.50, 54.50, 4.50, 54.50, '13.03.2026', '31.05.2026',
        '2026', 50.00, 109.00, 1, 34.00, 75.00, 0),
       ('20.02.2026  11:00:00:102', 2, '02', '.F.', 'Horváth', 41.25, 41.25, '1', 41.25, 0, 41.25, 0, '31.03.2026', ' ',
        '2026', 0, 41.25, 1, 41.25, 0, 0),
       ('20.02.2026  11:00:00:103', 3, '02', '.T.', 'Stavby Staré Mesto s.r.o.', 252.00, 0, '1', 252.00, 0, 0, 0, '10.03.2026', ' ',
        '2026', 252.00, 252.00, 1, 0, 0, 252.00);
UPDATE splatky SET id_mcasti = 'DZN';   -- the objects' tax of the DzN instalments (008 AktPocetSplatokDzn2013)
INSERT INTO uhrady2026 (tmst, rodcis, rodcis1, kspopl, druh, podnik, priezvisko, datuhr, datprev, suma, uhradene, vs, popis, a_rok)
VALUES ('12.03.2026  08:30:00:001', 1, 1, '02', ' ', 'Nováková Jana', 'Nováková Jana', '12.03.2026', '12.03.2026', 50.00, 50.00, '1', 'úhrada dane', '2026'),
       ('09.03.2026  08:30:00:002', 3, 1, '02', ' ', 'Stavby Staré Mesto s.r.o.', 'Stavby Staré Mesto s.r.o.', '09.03.2026', '09.03.2026',
        252.00, 252.00, '3', 'úhrada dane', '2026');
INSERT INTO nedopl (tmst, rodcis, priezv, ks, prav, nedopl, rok, popis, a_rok, priezvisko, zvysok, rodcis1, povnedopl, uhrady,
  datvyrub, druh, typ, byty)
VALUES ('02.01.2026  07:00:00:001', 2, 'DzN', '02', '.F.', 12.00, '2025', 'Nedoplatok 2025', '2026', 'Horváth', 12.00, 1,
        12.00, 0, '20.02.2025', 'Daň z nehnuteľností', '8', 12.00);
INSERT INTO poznamka (tmst, rodcis, ks, pozn, pov_rodcis, id_mcasti, a_rok)
VALUES ('05.01.2026  09:00:00:001', 2, '02', 'Upomienka odoslaná', 2, 2026, '2026');

-- saved filters (as 008 FilterOkno/sqfilter stores them: okno the window's caption part '[Evid. poplatníkov]', quotes
-- of the condition as '#'), instalment calendar, delivery districts
INSERT INTO sqfilter (tmst, okno, ks, popis, filter1, filter2)
VALUES ('05.01.2026  09:10:00:001', '[Evid. poplatníkov]', '02', 'Právnické osoby', 'prav=#.T.#', '');
INSERT INTO splatkovykalendar (tmst, ks, odkial, popis, datspl1, datspl2, datspl3, datspl4)
VALUES ('05.01.2026  09:20:00:001', '02', 'demo', 'Štyri splátky', '31.03.2026', '31.05.2026', '31.08.2026', '30.11.2026');
INSERT INTO doruc_rajon (rajon, ulica, cislo) VALUES ('1', 'Panská', '1-20'), ('2', 'Obchodná', '1-60');

-- the user's own schema (SQL Server: the objects a user owns), where the program keeps its total-assessment table
-- G_VYMERC = <user>.<user>_VC_<rok> (008 CreateVymer drops and makes it again with select ... into)
CREATE SCHEMA demo AUTHORIZATION dap_users;
CREATE TABLE demo.demo_vc_2026 (rodcis integer, tmst varchar(24), priezvisko varchar(100), saldo numeric(14,2) DEFAULT 0,
  dan numeric(14,2) DEFAULT 0, nedopl numeric(14,2) DEFAULT 0, pokuta numeric(14,2) DEFAULT 0, dovpredpis numeric(14,2) DEFAULT 0,
  penale numeric(14,2) DEFAULT 0, urok numeric(14,2) DEFAULT 0, uhradene numeric(14,2) DEFAULT 0,
  nedopl_id_mcasti integer DEFAULT 0, nedopl_sk numeric(14,2) DEFAULT 0);   -- summed by 003 WinVymer
INSERT INTO demo.demo_vc_2026 (rodcis, tmst, priezvisko) SELECT rodcis, tmst, priezvisko FROM evidpopl;
CREATE TABLE demo.demo_vc_2025 (LIKE demo.demo_vc_2026 INCLUDING DEFAULTS);

-- the register of inhabitants (paramsamo evidobyv = 'evidobyv': the same database); its PSČ as '811 01' (005 reads
-- the first three and the last two characters)
INSERT INTO paramsamo (kod, hodnota, popis, a_rok) VALUES ('evidobyv', 'evidobyv', 'evidencia obyvateľstva', '2025'),
  ('evidobyv', 'evidobyv', 'evidencia obyvateľstva', '2026');
INSERT INTO evidobyv (rodcis, pobyt, priezvisko, meno, titul_pred, trv_ulica, trv_cislo_or, trv_psc, trv_mesto, statprisl, dat_prihlasenia)
VALUES ('655512/1232', 'P', 'Nováková', 'Jana', 'Ing.', 'Panská', '12', '811 01', 'Bratislava', 'SK', '2001-05-04'),
       ('701010/1109', 'P', 'Horváth', 'Peter', '', 'Obchodná', '5', '811 06', 'Bratislava', 'SK', '1995-03-01');
-- two inhabitants of one name who are no taxpayers (005's new card takes one from the register), one with a temporary address
INSERT INTO evidobyv (rodcis, pobyt, priezvisko, meno, titul_pred, trv_ulica, trv_cislo_or, trv_psc, trv_mesto, statprisl, dat_prihlasenia,
  prech_ulica, prech_cislo_or, prech_psc, prech_mesto)
VALUES ('905101/1002', 'P', 'Obyvateľová', 'Mária', '', 'Radničná', '1', '811 01', 'Bratislava', 'SK', '2010-06-01', 'Krátka', '3', '811 02', 'Bratislava'),
       ('905102/1001', 'P', 'Obyvateľová', 'Zuzana', '', 'Obchodná', '5', '811 06', 'Bratislava', 'SK', '2012-09-01', '', '', '', '');
INSERT INTO eo_ulica (ulica, obec, psc, id_ulica, or_cislo, sup_cislo) VALUES
 ('Radničná', 'Bratislava', '81101', 1, 1, 100), ('Panská', 'Bratislava', '81101', 2, 12, 120), ('Obchodná', 'Bratislava', '81106', 3, 5, 55);
INSERT INTO evobyvciszmien (typzmeny, popis) VALUES ('ADR', 'zmena adresy'), ('MEN', 'zmena mena'), ('UMR', 'úmrtie');
INSERT INTO evobyvzmeny (tmst, stav, typzmeny, rc, meno, ulica, mesto, psc, pozn, datumzmeny) VALUES
 ('02.03.2026  10:00:00:001', 'V', 'ADR', '655512/1232', 'Nováková Jana', 'Panská 12', 'Bratislava', '81101', '', '01.03.2026'),
 ('15.04.2026  10:00:00:002', 'N', 'ADR', '701010/1109', 'Horváth Peter', 'Obchodná 7', 'Bratislava', '81106', 'nové číslo domu', '14.04.2026'),
 ('20.05.2026  10:00:00:003', 'N', 'MEN', '655512/1232', 'Nováková-Malá Jana', 'Panská 12', 'Bratislava', '81101', '', '19.05.2026');
