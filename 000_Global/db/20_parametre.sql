-- Part 002 (Parametre): what the parameters window's jobs need beyond 01_schema.sql and 02_demo.sql.

-- nedopl: the year carry-over inserts its rows by position (34 values: 002 BTN_Nedopl, BTN_Popl, BTN_Pokuta,
-- BTN_DovPredpis, Prevod_SPLATKY_NAJOM...). The 24th value is the fee's type ('Daň z nehnuteľností', 'Pes', 'Automaty
-- predajné'..., which 002 and 003 look for as typ='...'), the 25th the kind of the debt ('3' additional assessment,
-- '6' fee, '8' fine...). The demo row of 02_demo.sql has them the other way round, as 01_schema.sql orders them: the
-- two column names are swapped (the values stay with their column, so the demo row reads typ='Daň z nehnuteľností').
ALTER TABLE nedopl RENAME COLUMN druh TO p002_typ;
ALTER TABLE nedopl RENAME COLUMN typ TO druh;
ALTER TABLE nedopl RENAME COLUMN p002_typ TO typ;
ALTER TABLE nedopl ALTER COLUMN druh TYPE varchar(20);
-- BTN_DovPredpis carries the taxpayer's prav from dovpredpis, as BTN_Pokuta from pokuty
ALTER TABLE dovpredpis ADD prav varchar(3) DEFAULT '.F.';

-- the previous year's (2025) debts that the carry-over into 2026 takes over (the 2025 assessments are byt2025, 02_demo);
-- the fines and additional assessments of the property tax's part (id_mcasti 2 = kody.rozdel of demo: BTN_Pokuta, BTN_DovPredpis)
INSERT INTO nedopl (tmst, rodcis, priezv, ks, prav, nedopl, rok, popis, a_rok, priezvisko, zvysok, rodcis1, povnedopl, uhrady,
  datvyrub, typ, druh, byty)
VALUES ('02.01.2025  07:00:00:001', 2, 'DzN', '02', '.F.', 12.00, '2024', 'Nedoplatok 2024', '2025', 'Horváth', 12.00, 1,
        12.00, 0, '20.02.2024', 'Daň z nehnuteľností', '8', 12.00);
INSERT INTO pokuty (tmst, rodcis, rodcis1, ks, prav, priezvisko, pokuta, zvysok, uhrady, datpok, pozn, a_rok, id_mcasti)
VALUES ('15.06.2025  09:00:00:001', 1, 1, '02', '.F.', 'Nováková', 5.00, 5.00, 0, '15.06.2025', 'oneskorené priznanie', '2025', 2);
INSERT INTO urok (tmst, rodcis, rodcis1, ks, ks1, priezvisko, urok, urokcelkom, urokzvysok, zvysok, datprep, a_rok)
VALUES ('31.12.2025  09:00:00:001', 2, 1, '02', '02', 'Horváth', 3.40, 3.40, 3.40, 3.40, '31.12.2025', '2025');
INSERT INTO penale (tmst, rodcis, rodcis1, ks, ks1, priezvisko, sumapen, suma, zvysok, datprep, a_rok)
VALUES ('31.12.2025  09:00:00:002', 1, 1, '02', '02', 'Nováková', 2.00, 2.00, 2.00, '31.12.2025', '2025');
INSERT INTO dovpredpis (tmst, rodcis, rodcis1, ks, priezv, priezvisko, dovpredpis, zvysok, datvyrub, popis, rok, a_rok, prav, id_mcasti)
VALUES ('10.09.2025  09:00:00:001', 3, 1, '02', 'Stavby Staré Mesto s.r.o.', 'Stavby Staré Mesto s.r.o.', 10.00, 10.00,
        '10.09.2025', 'Dodatočný výmer 2025', '2025', '2025', '.T.', 2);
