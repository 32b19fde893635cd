/*
 * Builds a fixed-width text report from the rows of urok1tlac, writes one line per row into the
 * per-login genrpt table, and sets the global heading, title and totals strings. A first pass over
 * the distinct ks values builds two parallel arrays, mapping each ks to a format name read from
 * GCISPRISTUP. A second pass, in priezvisko and rodcis order, sums amounts for each row from
 * tables chosen by pRokSpl, G_DANZNEHN and the first letter of indurok. It then formats the line,
 * inserts it, commits it and adds it to the running totals. It returns false if CreateGENRPT
 * fails, if either query fails or finds no rows, or if an insert fails.
 */
using System;
using System.Linq;
using XSharp;
using VO;
using XSharp.RT;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;
namespace TALMELOR
{
	public static partial class Functions
	{
		[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "pIbauhradene", "prokspl" })]
		public static __Usual Urok1Talmelor_zostava(params __Usual[] args)
		{
			// Clipper-style call: any argument not passed stays NIL.
			int argCount = args == null ? 0 : args.Length;
			__Usual pIbauhradene = argCount < 1 ? __Usual._NIL : args[0];
			__Usual pRokSpl = argCount < 2 ? __Usual._NIL : args[1];

			string kod1, kod2, kod3, kod4, sprisp, sPriezvisko, sks;
			string kod, kods, kodUhr, kodUrok;
			SQLSelect sql;
			__Float spolu1, spolu2, spolu3, spolu4;
			__Float celkom1, celkom2, celkom3, celkom4;
			__Array aKsPr, aFormat;
			int rodc, rodc1;
			uint r;

			kod1 = "";
			kod2 = "";
			sPriezvisko = "";
			sks = "";
			kod3 = "";
			sprisp = "";
			kod4 = "";
			kodUrok = "";
			kodUhr = "";
			kod = "";
			kods = "";

			// pIbauhradene defaults to false and only changes the title text; it filters nothing.
			if (pIbauhradene.IsNil)
			{
				pIbauhradene = false;
			}

			aKsPr = new __Array(new __Usual[0]);
			aFormat = new __Array(new __Usual[0]);

			celkom4 = 0;
			celkom1 = 0;
			celkom3 = 0;
			celkom2 = 0;

			// The genrpt table must exist before the second pass inserts into it, so a failure
			// here stops the report.
			if (!(bool)CreateGENRPT())
			{
				return false;
			}

			kod1 = "select distinct ks as ks from urok1tlac";
			sql = new SQLSelect(kod1, oSpojenie1);
			sql.Execute();
			if (!(bool)ShowSelError_xide(false, false, sql))
			{
				return false;
			}
			// EoF and BoF both true means an empty result set, which makes the report fail.
			if ((bool)sql.EoF && (bool)sql.BoF) //nerobil povinnej ulohy a dal si spustit zostavu
			{
				sql.Close();
				return false;
			}

			// Each ks is appended to aKsPr and its format to aFormat at the same step, so equal
			// positions in the two arrays belong together.
			while (!(bool)sql.EoF)
			{
				sks = AllTrim((string)sql.FIELDGET(FieldNames._ks));

				// Quotes are doubled so the ks can sit inside an SQL string literal.
				kod3 = (string)SelectValueString(GCISPRISTUP, "format", "ksymbol='" + sks.Replace("'", "''") + "'");
				AAdd(aKsPr, sks);
				AAdd(aFormat, AllTrim(kod3));

				sql.Skip();
			}
			sql.Close();

			// With G_DANZNEHN set, a single fixed label replaces the format list, and the loop
			// skips the per-row lookup, so kod3 keeps this label on every row.
			if (G_DANZNEHN)
			{
				aFormat = new __Array(new __Usual[] { "Daň z nehnuteľností" });
				kod3 = "Daň z nehnuteľností";
			}

			G_TALMELOR_RP2HLAV = "Priezvisko                         VS        Formát           Istina Druh    Nová suma   Vyrub.Suma       Úrok spolu   Úhrada     Zostatok";
			G_TALMELOR_RP2SUCET = "";
			// Without G_DANZNEHN, kod3 here holds the format of the last ks read in the first
			// pass.
			G_TALMELOR_RP2NADPIS = "                    " + kod3 + "- úrok " + ((bool)pIbauhradene ? " (Iba uhradené)" : "") + " za obdobie " + DToC(G_DATUMOD) + "-" + DToC(G_DATUMDO) + "\r\n";

			G_TALMELOR_RP2ORDER = "";
			kod1 = "select * from urok1tlac order by priezvisko,rodcis";
			sql = new SQLSelect(kod1, oSpojenie1);
			sql.Execute();
			if (!(bool)ShowSelError_xide(false, false, sql))
			{
				return false;
			}
			if ((bool)sql.EoF && (bool)sql.BoF) //nerobil povinnej ulohy a dal si spustit zostavu
			{
				sql.Close();
				return false;
			}
			oInfoOkno.info(kod3 + " - úrok", "Čakaj - pracujem");
			while (!(bool)sql.EoF)
			{
				sks = AllTrim((string)sql.FIELDGET(FieldNames._ks));
				sprisp = AllTrim((string)sql.FIELDGET(FieldNames._indurok));
				if (!G_DANZNEHN)
				{
					// AScan returns a 1-based position, hence the minus one for the 0-based
					// indexer.
					r = AScan(aKsPr, sks);
					kod3 = (string)aFormat[(int)r - 1];
				}
				rodc = (int)sql.FIELDGET(FieldNames._rodcis);
				rodc1 = (int)sql.FIELDGET(FieldNames._rodcis1);
				sPriezvisko = (string)sql.FIELDGET(FieldNames._priezvisko);
				spolu1 = (__Float)sql.FIELDGET(FieldNames._sumapen);

				string sksSql = sks.Replace("'", "''");

				// For years up to 2010, tables are read from another database, whose name is
				// SQL_DATABAZA with its last four characters replaced by the year. For example,
				// "abcd2015" with 2009 gives "abcd2009".
				if (pRokSpl <= 2010)
				{
					kods = XSharp.RT.Functions.SubStr(SQL_DATABAZA, 1, XSharp.RT.Functions.Len(SQL_DATABAZA) - 4u) + AllTrim(Str(pRokSpl));
					if (G_DANZNEHN)
					{
						kod = "rodcis=" + AllTrim(Str(rodc)) + " and rtrim(ks)='" + sksSql + "'";
						// Three tables are summed into spolu2, each filtered only by rodcis and
						// ks.
						spolu2 = (__Float)SelectValueNumeric(kods + ".dbo.byt", "sum(p_dan) as spolu", kod);
						spolu2 = spolu2 + (__Float)SelectValueNumeric(kods + ".dbo.stavby", "sum(p_dan) as spolu", kod);
						spolu2 = spolu2 + (__Float)SelectValueNumeric(kods + ".dbo.pozemky", "sum(p_dan) as spolu", kod);
					}
					else
					{
						kod = "rodcis=" + AllTrim(Str(rodc)) + " and rodcis1=" + AllTrim(Str(rodc1)) + " and rtrim(ks)='" + sksSql + "'";
						spolu2 = (__Float)SelectValueNumeric(kods + ".dbo." + kod3, "sum(spolu) as spolu", kod);
					}

					kodUhr = "rodcis=" + AllTrim(Str(rodc));

					// From G_ROK 2013 on with G_DANZNEHN set, payments are matched against the
					// G_KSUHRADYDZN2013 list rather than against the row's ks.
					if (Val(G_ROK) >= 2013 && G_DANZNEHN)
					{
						kodUhr += " and RTrim(kspopl) in " + G_KSUHRADYDZN2013;
					}
					else
					{
						kodUhr += " and RTrim(kspopl)='" + sksSql + "'";
					}

					kodUhr += " and (okruh ='DA' or okruh ='PO' or okruh ='VA' or okruh ='HB' or okruh='BA')";

					kodUhr += " and druh='7' and rodcis1=" + AllTrim(Str(rodc1));
					spolu3 = (__Float)SelectValueNumeric(kods + ".dbo.uhrady", "sum(suma) as UhrSuma", kodUhr);
					// An indurok starting with "D" reads penale. Otherwise urok is read, and in
					// this older branch only the urok query filters on A_ROK.
					if (Left(sprisp, 1) == "D")
					{
						kodUrok = "rodcis=" + AllTrim(Str(rodc)) + " and pov_rodcis=" + AllTrim(Str(rodc1)) + " and rtrim(ks)='" + sksSql + "'";
						spolu4 = (__Float)SelectValueNumeric(kods + ".dbo.penale", "sum(sumapen) as PenaleSuma", kodUrok);
					}
					else
					{
						kodUrok = "A_ROK='" + G_ROK + "' and rodcis=" + AllTrim(Str(rodc)) + " and pov_rodcis=" + AllTrim(Str(rodc1)) + " and rtrim(ks)='" + sksSql + "'";
						spolu4 = (__Float)SelectValueNumeric(kods + ".dbo.urok", "sum(urokcelkom) as UrokCelkom", kodUrok);
					}
				}
				else
				{
					if (G_DANZNEHN)
					{
						kod = "rodcis=" + AllTrim(Str(rodc)) + " and rtrim(ks)='" + sksSql + "'";
						// Table names get the year as a suffix only above 2011. For example, 2011
						// reads "byt" and 2012 reads "byt2012".
						spolu2 = (__Float)SelectValueNumeric("byt" + (pRokSpl > 2011 ? AllTrim(Str(pRokSpl)) : ""), "sum(p_dan) as spolu", kod);
						spolu2 = spolu2 + (__Float)SelectValueNumeric("stavby" + (pRokSpl > 2011 ? AllTrim(Str(pRokSpl)) : ""), "sum(p_dan) as spolu", kod);
						spolu2 = spolu2 + (__Float)SelectValueNumeric("pozemky" + (pRokSpl > 2011 ? AllTrim(Str(pRokSpl)) : ""), "sum(p_dan) as spolu", kod);
					}
					else
					{
						kod = "rodcis=" + AllTrim(Str(rodc)) + " and rodcis1=" + AllTrim(Str(rodc1)) + " and rtrim(ks)='" + sksSql + "'";
						spolu2 = (__Float)SelectValueNumeric(kod3 + (pRokSpl > 2011 ? AllTrim(Str(pRokSpl)) : ""), "sum(spolu) as spolu", kod);
					}

					kodUhr = " rodcis=" + AllTrim(Str(rodc));

					if (Val(G_ROK) >= 2013 && G_DANZNEHN)
					{
						kodUhr += " and RTrim(kspopl) in " + G_KSUHRADYDZN2013;
					}
					else
					{
						kodUhr += " and RTrim(kspopl)='" + sksSql + "'";
					}

					kodUhr += " and (okruh ='DA' or okruh ='PO' or okruh ='VA' or okruh ='HB' or okruh='BA')";

					kodUhr += " and druh='7' and rodcis1=" + AllTrim(Str(rodc1));
					spolu3 = (__Float)SelectValueNumeric(G_DBUHRADY, "sum(suma) as UhrSuma", kodUhr);

					if (Left(sprisp, 1) == "D")
					{
						kodUrok = "A_ROK='" + G_ROK + "' and rodcis=" + AllTrim(Str(rodc)) + " and pov_rodcis=" + AllTrim(Str(rodc1));
						kodUrok += " and rtrim(ks)='" + sksSql + "' and rokspl='" + AllTrim(Str(pRokSpl)) + "'";
						// GPenale1 switches the source between penale and penale1, and both are
						// filtered by rokspl.
						spolu4 = (__Float)SelectValueNumeric(!GPenale1 ? "penale" : "penale1", "sum(sumapen) as PenaleSuma", kodUrok);
					}
					else
					{
						kodUrok = "A_ROK='" + G_ROK + "' and rodcis=" + AllTrim(Str(rodc)) + " and pov_rodcis=" + AllTrim(Str(rodc1));
						kodUrok += " and rtrim(ks)='" + sksSql + "' and rokspl='" + AllTrim(Str(pRokSpl)) + "'";
						spolu4 = (__Float)SelectValueNumeric("urok1", "sum(sumapen) as PenaleSuma", kodUrok);
					}
				}

				celkom4 = celkom4 + spolu4;
				celkom1 = celkom1 + spolu1;
				celkom3 = celkom3 + spolu3;
				celkom2 = celkom2 + spolu2;

				// Columns are padded to fixed widths, and the last three are spolu1+spolu4, spolu3
				// and their difference. For example, 10.00, 2.50 and 5.00 give 12.50 and 7.50.
				kod2 = (string)leftJustify(sPriezvisko, 35) + " ";
				kod2 += Str(rodc, 5) + "/";
				kod2 += Str(rodc1, 2);
				kod2 = kod2 + " " + (string)leftJustify(kod3, 10);
				kod2 += " " + Str(spolu2, 12, 2) + " " + (string)leftJustify(sprisp, 4) + " " + Str(spolu1, 12, 2) + " " + Str(spolu4, 12, 2);
				kod2 += " " + Str(spolu1 + spolu4, 12, 2) + " " + Str(spolu3, 12, 2) + " " + Str(spolu1 + spolu4 - spolu3, 12, 2);

				kod4 = "insert into dbo.genrpt_" + SQL_KOD_LOGIN + " values ('" + kod2.Replace("'", "''") + "')";
				// Each line is committed on its own, so after a failed insert and rollback the
				// lines already committed stay in the table.
				if (!(bool)Send(oShellOkno, "StmtExec", kod4))
				{
					Send(oShellOkno, "Rollback");
					return false;
				}
				Send(oShellOkno, "Commit");
				sql.Skip();
			}

			sql.Close();
			oInfoOkno.Hide();
			// Spaces fill the name, VS, format and Druh columns, so the totals line up under the
			// numeric columns of the data lines.
			G_TALMELOR_RP2SUCET = Space(35) + "      /  ";
			G_TALMELOR_RP2SUCET += " " + Space(10);
			G_TALMELOR_RP2SUCET += " " + Str(celkom2, 12, 2) + " " + Space(4) + " " + Str(celkom1, 12, 2) + " " + Str(celkom4, 12, 2);
			G_TALMELOR_RP2SUCET += " " + Str(celkom1 + celkom4, 12, 2) + " " + Str(celkom3, 12, 2) + " " + Str(celkom1 + celkom4 - celkom3, 12, 2);

			return true;
		}
	}
}
