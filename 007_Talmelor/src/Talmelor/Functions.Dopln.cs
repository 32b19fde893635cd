/*
 * DOPLN turns one placeholder of a print template into the text printed for it. When called with
 * one argument, a field number is first resolved through PARTLAC lookups into a field definition,
 * a mask, a special command and a condition. The condition is evaluated under a temporary error
 * block. The definition's leading characters then choose how the value is produced: "%" calls a
 * procedure through VykonajPro, "@" evaluates an expression, and anything else reads a field of
 * ZostavaPointer. Results and side effects go through shared state such as SpecPole, MenoPola, the
 * G_ globals, A_SUMA sums and the width DokDlzkaPola.
 */
using System;
using VO;
using XSharp;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{
		/// <summary>
		/// One shared instance is installed around each Evaluate call, so runtime errors in
		/// template expressions go to MyError rather than to the handler that was active before.
		/// </summary>
		private static readonly XSharp.Codeblock ErrorHandler = new MyErrorBlock();

		/// <summary>
		/// The attribute maps the params array onto the two named Clipper parameters, so callers
		/// may pass zero, one or two arguments.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "t_pole", "ind_hromadna" })]
		public static __Usual DOPLN(params __Usual[] x)
		{
			var nx = x?.Length ?? 0;
			__Usual t_pole = nx >= 1 ? x[0] : __Usual._NIL;
			__Usual ind_hromadna = nx >= 2 ? x[1] : __Usual._NIL;
			__Usual vysl = __Usual._NIL, uuu = __Usual._NIL;
			__Usual ld;
			bool pp9 = false;
			string p2 = "", p3 = "", p4 = "", p5 = "", p6 = "";
			uint c = 0;
			string typ = "";
			bool l_zobraz = false;
			string cstr = "", spec_param = "", sql_xide = "";
			string maska = "", podmienka = "";
			bool koniec_tlace = false;
			string cislo_pola = "", cpole = "", pole_mena = "", nazpole = "";

			// SpecPole is reset on every call so that a special command from an earlier field
			// cannot act on this one.
			SpecPole = ("");

			// Only when the second argument is omitted is t_pole treated as a field number.
			// Otherwise it is parsed as a definition directly.
			if (__Usual.__InexactEquals(ind_hromadna, __Usual._NIL))
			{
				// For example, "12." becomes "12 " and then "12".
				t_pole = StrTran(t_pole, ".", " ");
				t_pole = RTrim((string)t_pole);
				cislo_pola = (string)t_pole;
				// Only numeric values without a leading zero are looked up. Prefix P gives the
				// mask, S the special command, O the condition, and the bare number gives the
				// definition that replaces t_pole.
				if (IsDigit((string)t_pole) && SubStr(t_pole, 1, 1) != "0")
				{
					maska = (string)PARTLAC("[P" + (string)t_pole + "]");
					SpecPole = (string)PARTLAC("[S" + (string)t_pole + "]");
					podmienka = (string)PARTLAC("[O" + (string)t_pole + "]");
					// The lowercase "o" condition is a fallback. Using it marks that G_KoniecTlace
					// is set once the condition holds.
					if (Empty(podmienka))
					{
						podmienka = (string)PARTLAC("[o" + (string)t_pole + "]");
						koniec_tlace = true;
					}

					t_pole = PARTLAC("[" + (string)t_pole + "]");
					// An undefined number is reported and the string "FALSE" is returned in place
					// of field text.
					if (Len(t_pole) == 0)
					{
						UtilityFunctions.Functions.OZT("K zadanému číslu " + cislo_pola + " sa nenašla definícia poľa", t_RiadBuf);
						return ("FALSE");
					}
				}
			}

			if (!Empty(podmienka))
			{
				podmienka = (string)StrtranPreVista(podmienka);
				ErrGenCode = 0;
				// ErrorBlock returns the previous block, which is restored after the try on both
				// the success and the failure path.
				ld = ErrorBlock(ErrorHandler);
				try
				{
					try
					{
						XSharp.Internal.CompilerServices.EnterBeginSequence();
						// If evaluation throws, pp9 stays false and the field is blanked just as
						// for a false condition.
						pp9 = (bool)Evaluate(podmienka);
					}
					finally
					{
						XSharp.Internal.CompilerServices.ExitBeginSequence();
					}
				}
				catch (Exception)
				{
					UtilityFunctions.Functions.OZT("Doplň - podmienka=" + Str(ErrGenCode), podmienka);
				}
				ErrorBlock((XSharp.Codeblock)ld);

				if (pp9 == false)
				{
					// A failed condition yields blanks of the field width rather than "FALSE", so
					// the layout keeps its width.
					return (Space(DokDlzkaPola));
				}

				if (koniec_tlace)
				{
					G_KoniecTlace = true;
				}
			}

			// The default "x" means no prefix. A leading space, dot or zero is stripped and
			// remembered for character padding and numeric zero fill further down.
			cpole = ("x");
			if ((SubStr(t_pole, 1, 1) == " ") || (SubStr(t_pole, 1, 1) == ".") || (SubStr(t_pole, 1, 1) == "0"))
			{
				cpole = SubStr(t_pole, 1, 1);
				t_pole = SubStr(t_pole, 2);
			}

			pole_mena = ("");
			if ((SubStr(t_pole, 1, 1) == "@") || (SubStr(t_pole, 1, 1) == "%"))
			{
				pole_mena = SubStr(t_pole, 1, 1);
				t_pole = SubStr(t_pole, 2);
			}
			else
			{
				// A plain definition must name a field of ZostavaPointer. It is remembered in
				// MenoPola, and otherwise "FALSE" is returned.
				int npos = (int)((DataServer)ZostavaPointer).FieldPos(t_pole);
				if (npos > 0)
				{
					MenoPola = (string)t_pole;
				}
				else
				{
					UtilityFunctions.Functions.OZT("DOKLAD DOPLN Pole:" + (string)t_pole, "Pole neexistuje v databáze alebo vzorový súbor nie je uložený vo formáte 6.0");
					return ("FALSE");
				}
			}

			if (Len(AllTrim(SpecPole)) != 0)
			{
				if (At("GetRodcis", SpecPole) != 0)
				{
					// For "GetRodcis,IDENT", spec_param is "IDENT".
					spec_param = SubStr(SpecPole, At(",", SpecPole) + 1);
					G_RODCIS = (int)((DataServer)ZostavaPointer).FIELDGET("RODCIS");
					if (!IsNil(ZostavaPointer.FieldInfo(1, "PRIEZVISKO")))
					{
						G_PRIEZV = AllTrim((string)((DataServer)ZostavaPointer).FIELDGET("PRIEZVISKO"));
					}
					else if (!IsNil(ZostavaPointer.FieldInfo(1, "PODNIK")))
					{
						G_PRIEZV = AllTrim((string)((DataServer)ZostavaPointer).FIELDGET("PODNIK"));
					}
					else
					{
						G_PRIEZV = "";
					}

					if (!IsNil(ZostavaPointer.FieldInfo(1, "PRAV")))
					{
						G_PRAV = (string)((DataServer)ZostavaPointer).FIELDGET("PRAV");
					}
					else
					{
						G_PRAV = ".F.";
					}

					if (__StringEquals(spec_param, "IDENT"))
					{
						if (At("rcico", G_DAP_GDPR) != 0)
						{
							// When G_DAP_GDPR contains "rcico", the RC column is produced by the
							// Crypt function of database GCryptZdroj instead of being read
							// plainly.
							sql_xide = "select [" + GCryptZdroj + "].[dbo].[Crypt](RTrim(rc),31) as RC,* from evidpopl where rodcis=" + AllTrim(Str(G_RODCIS));
						}
						else
						{
							sql_xide = "select * from evidpopl where rodcis=" + AllTrim(Str(G_RODCIS));
						}

						SQLSelect oSel = new SQLSelect(sql_xide, oSpojenie1);
						oSel.Execute();
						// The G_ values are filled only when ShowSelError_xide returns true;
						// otherwise their previous values remain.
						if ((bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel))
						{
							G_MENO = AllTrim((string)((DataServer)oSel).FIELDGET("MENO"));
							G_TITUL = AllTrim((string)((DataServer)oSel).FIELDGET("TITUL"));
							G_RC = AllTrim((string)((DataServer)oSel).FIELDGET("RC"));
							G_ULICA = AllTrim((string)((DataServer)oSel).FIELDGET("ULICA"));
							G_PSC = AllTrim(Str(((DataServer)oSel).FIELDGET("PSC")));
							G_MESTO = AllTrim((string)((DataServer)oSel).FIELDGET("NAZOV"));
							G_ICO = AllTrim(Str(((DataServer)oSel).FIELDGET("FOICO")));
							G_FOFIRMA = AllTrim((string)((DataServer)oSel).FIELDGET("FOFIRMA"));
							// With PRAV ".T.", the current row's name becomes G_IDENT and the
							// looked-up person, with an optional title, becomes G_ZASTUPCA.
							if (__StringEquals(G_PRAV, ".T."))
							{
								G_IDENT = G_PRIEZV;
								G_ZASTUPCA = AllTrim((string)((DataServer)oSel).FIELDGET("PRIEZV"));
								if (Len(G_TITUL) != 0)
								{
									G_ZASTUPCA = G_ZASTUPCA + " " + G_MENO + " " + G_TITUL;
								}
								else
								{
									G_ZASTUPCA = G_ZASTUPCA + " " + G_MENO;
								}
							}
							else
							{
								G_PRIEZV = AllTrim((string)((DataServer)oSel).FIELDGET("PRIEZVISKO"));
								if (Len(G_TITUL) != 0)
								{
									G_IDENT = G_PRIEZV + " " + G_MENO + " " + G_TITUL;
								}
								else
								{
									G_IDENT = G_PRIEZV + " " + G_MENO;
								}
							}
						}

						((DataServer)oSel).Close();
						oSel = null;
					}
				}
				else if (At("SKIP 1 AFTER", SpecPole) == 0)
				{
					// "SKIP 1 AFTER" is accepted here without action. "SKIP 1 BEFORE" advances the
					// record first and, on EOF, sets G_TalmelorEOF and returns blanks. Other known
					// commands pass silently, while unknown ones are reported but processing
					// continues.
					if (At("SKIP 1 BEFORE", SpecPole) != 0)
					{
						((DataServer)ZostavaPointer).Skip();
						if ((bool)((DataServer)ZostavaPointer).EoF)
						{
							G_TalmelorEOF = true;
							return (Space(DokDlzkaPola));
						}
					}
					else if (At("SKIP -1", SpecPole) == 0 && At("CHANGE_POINTER", SpecPole) == 0 && At("TALMELOR_CISDOKL", SpecPole) == 0)
					{
						UtilityFunctions.Functions.OZT(SpecPole, "Neznámy špeciálny príkaz [Sx]");
					}
				}
			}

			if (pole_mena == "%")
			{
				l_zobraz = false;
				// A second "%" asks for the result to be shown. For example, "%VykonajPro(a,b)"
				// gives pp1 "VykonajPro", p2 "a" and p3 "b".
				if (SubStr(t_pole, 1, 1) == "%")
				{
					t_pole = SubStr(t_pole, 2);
					l_zobraz = true;
				}

				c = At("(", (string)t_pole);
				// The call must contain "(" and end with ")".
				if (c == 0 || SubStr(t_pole, Len(t_pole), 1) != ")")
				{
					UtilityFunctions.Functions.OZT("Chybné zátvorky", t_pole);
					return ("FALSE");
				}

				string pp1 = SubStr(t_pole, 1, c - 1);
				t_pole = SubStr(t_pole, c + 1);
				t_pole = SubStr(t_pole, 1, Len(t_pole) - 1);
				c = At(",", (string)t_pole);
				// Up to five comma-separated arguments fill p2 to p6. Missing ones stay "", and
				// anything after a sixth comma is dropped.
				if (c != 0)
				{
					// parametre
					p2 = SubStr(t_pole, 1, c - 1);
					t_pole = SubStr(t_pole, c + 1);
					c = At(",", (string)t_pole);
					if (c != 0)
					{
						p3 = SubStr(t_pole, 1, c - 1);
						t_pole = SubStr(t_pole, c + 1);
						c = At(",", (string)t_pole);
						if (c != 0)
						{
							p4 = SubStr(t_pole, 1, c - 1);
							t_pole = SubStr(t_pole, c + 1);
							c = At(",", (string)t_pole);
							if (c != 0)
							{
								p5 = SubStr(t_pole, 1, c - 1);
								t_pole = SubStr(t_pole, c + 1);
								c = At(",", (string)t_pole);
								if (c != 0)
								{
									p6 = SubStr(t_pole, 1, c - 1);
									t_pole = SubStr(t_pole, c + 1);
								}
								else
								{
									p6 = (string)t_pole;
								}
							}
							else
							{
								p5 = (string)t_pole;
							}
						}
						else
						{
							p4 = (string)t_pole;
						}
					}
					else
					{
						p3 = (string)t_pole;
					}
				}
				else
				{
					p2 = (string)t_pole;
				}

				// Only VYKONAJPRO is recognised, in any case. p6 picks the data source:
				// DBEVID_OBYV or DBZOSTAVA select a database, other "db" names are reported and
				// leave vysl NIL, and any other value is passed on with ZostavaPointer.
				if (Upper(pp1) == "VYKONAJPRO")
				{
					if (!Empty(p6))
					{
						if (Lower(SubStr(p6, 1, 2)) == "db")
						{
							if (__StringEquals(p6, "DBEVID_OBYV"))
							{
								// databáza obyvateľstva
								vysl = VykonajPro(l_zobraz, p2, p3, p4, p5, dbevidpopl, "evidpopl", DokDlzkaPola);
							}
							else if (__StringEquals(p6, "DBZOSTAVA"))
							{
								// databáza ZOSTAVA
								vysl = VykonajPro(l_zobraz, p2, p3, p4, p5, dbtlac, __Usual._NIL, DokDlzkaPola);
							}
							else
							{
								UtilityFunctions.Functions.OZT(p6, "Neznámy DB.... vo VykonajPro");
							}
						}
						else
						{
							vysl = VykonajPro(l_zobraz, p2, p3, p4, p5, ZostavaPointer, p6, DokDlzkaPola);
						}
					}
					else
					{
						vysl = VykonajPro(l_zobraz, p2, p3, p4, p5, ZostavaPointer, __Usual._NIL, DokDlzkaPola);
					}
				}
				else
				{
					UtilityFunctions.Functions.OZT("Neznámy program", t_pole);
					return ("FALSE");
				}

				// Either marker, "_NAVRAT" in CLIP_DIALOG1 or the sentinel G_DATUMOD, makes the
				// field return "FALSE" and is cleared so it acts once.
				if (At("_NAVRAT", CLIP_DIALOG1) != 0)
				{
					CLIP_DIALOG1 = "";
					return ("FALSE");
				}

				if (G_DATUMOD == CToD("01.01.2099"))
				{
					G_DATUMOD = CToD("");
					return ("FALSE");
				}

				if (l_zobraz)
				{
					// The mask is not applied to blank strings.
					if (Len(maska) != 0)
					{
						if (!(ValType(vysl) == "C" && Len(AllTrim((string)vysl)) == 0))
						{
							vysl = Transform(vysl, maska);
						}
					}

					if (ValType(vysl) == "C")
					{
						// Only fields listed in A_SUMA and numbered up to 50 are summed. For
						// example, "1 234,50" becomes "1234,50", then 1234.5.
						if (AScanExact(A_SUMA, cislo_pola) != 0)
						{
							cstr = StrTran(vysl, Space(1), "");
							cstr = StrTran(cstr, ".", "");
							if (At(",", cstr) != 0)
							{
								cstr = StrTran(cstr, ",", ".");
							}

							__Float nuuu = (__Float)Val(cstr);
							if (Val(cislo_pola) <= 50)
							{
								CreateSuma(cislo_pola, nuuu);
							}
						}

						// Strings are cut or padded to exactly DokDlzkaPola. Numbers are
						// right-aligned by Str, dates and logicals are converted without padding,
						// and other types give blanks.
						if (Len(vysl) > DokDlzkaPola)
						{
							return SubStr(vysl, 1, DokDlzkaPola);
						}

						return vysl + Space(DokDlzkaPola - Len(vysl));
					}

					if (ValType(vysl) == "N")
					{
						if (AScanExact(A_SUMA, cislo_pola) != 0)
						{
							if (Val(cislo_pola) <= 50)
							{
								CreateSuma(cislo_pola, vysl);
							}
						}

						return Str(vysl, DokDlzkaPola);
					}

					if (ValType(vysl) == "D")
					{
						return DToC((__Date)vysl);
					}

					if (ValType(vysl) == "L")
					{
						return LTOC((bool)vysl);
					}

					return Space(DokDlzkaPola);
				}

				// Without display, the procedure's result is discarded and blanks are returned.
				return Space(DokDlzkaPola);
			}

			if (pole_mena == "@")
			{
				// The ten-character marker is removed, and the evaluated value is later copied
				// into G_VARSYM.
				if (__StringEquals((string)t_pole, "[G_VARSYM]"))
				{
					nazpole = ("G_VARSYM");
					t_pole = SubStr(t_pole, 11);
				}

				t_pole = StrtranPreVista(t_pole);
				ErrGenCode = 0;
				ld = ErrorBlock(ErrorHandler);
				try
				{
					try
					{
						XSharp.Internal.CompilerServices.EnterBeginSequence();
						uuu = Evaluate((string)t_pole);
					}
					finally
					{
						XSharp.Internal.CompilerServices.ExitBeginSequence();
					}
				}
				catch (Exception)
				{
					// ErrGenCode selects the message. After an error uuu is still NIL, so vysl is
					// NIL.
					if (ErrGenCode == 5)
					{
						UtilityFunctions.Functions.OZT("DOPLN @ prikaz-delenie nulou", t_pole);
					}
					else if (ErrGenCode == 14)
					{
						UtilityFunctions.Functions.OZT("DOPLN @ prikaz", "Globálna premenná " + (string)t_pole + " neexistuje");
					}
					else
					{
						UtilityFunctions.Functions.OZT("DOPLN @ prikaz/" + (string)t_pole, "Chyba pri evaluate:" + Str(ErrGenCode));
					}
				}
				ErrorBlock((XSharp.Codeblock)ld);
				vysl = uuu;

				if (__StringEquals(nazpole, "G_VARSYM"))
				{
					G_VARSYM = (string)vysl;
				}

				if (Len(maska) != 0)
				{
					if (!(IsString(vysl) && Len(AllTrim((string)vysl)) == 0))
					{
						vysl = Transform(vysl, maska);
					}
				}

				// Unlike the "%" branch, commas are not turned into decimal points before Val
				// here.
				if (AScanExact(A_SUMA, cislo_pola) != 0)
				{
					cstr = StrTran(vysl, Space(1), "");
					cstr = StrTran(cstr, ".", "");
					if (Val(cislo_pola) <= 50)
					{
						CreateSuma(cislo_pola, Val(cstr));
					}
				}
			}
			else
			{
				vysl = ((DataServer)ZostavaPointer).FIELDGET(t_pole);
				// FieldInfo with 2 returns the field type. Types other than D, C and N are
				// returned raw.
				typ = (string)ZostavaPointer.FieldInfo(2, t_pole);
				if (typ == "D")
				{
					vysl = DToC((__Date)vysl);
				}
				else if (typ == "C")
				{
					// A space prefix keeps the stored value. A dot prefix trims and appends one
					// dot per trailing space, so "AB   " becomes "AB...". No prefix trims fully.
					if (!__StringEquals(cpole, " "))
					{
						if (__StringEquals(cpole, "."))
						{
							vysl = AllTrim((string)vysl) + Replicate(cpole, Len(vysl) - Len(Trim((string)vysl)));
						}
						else
						{
							vysl = AllTrim((string)vysl);
						}
					}

					if (Len(maska) != 0)
					{
						vysl = Transform(vysl, maska);
					}

					// Character values are only cut to the width, never padded.
					if (Len(vysl) > DokDlzkaPola)
					{
						vysl = SubStr(vysl, 1, DokDlzkaPola);
					}
				}
				else if (typ == "N")
				{
					// The raw number is summed before it is formatted.
					if (AScanExact(A_SUMA, cislo_pola) != 0)
					{
						if (Val(cislo_pola) <= 50)
						{
							CreateSuma(cislo_pola, vysl);
						}
					}

					if (Len(maska) != 0)
					{
						vysl = Transform(vysl, maska);
					}
					else
					{
						vysl = Str(vysl, DokDlzkaPola);
					}

					// For example, "   42" becomes "00042".
					if (__StringEquals(cpole, "0"))
					{
						vysl = StrTran(vysl, " ", "0");
					}
				}
			}

			// Only the "@" and plain-field branches reach this point, because the "%" branch
			// always returns earlier.
			if (At("TALMELOR_CISDOKL", SpecPole) != 0)
			{
				G_TALMELOR_CISDOKL = vysl;
			}

			return (vysl);
		}

		/// <summary>
		/// Adapts MyError as a one-parameter codeblock. Eval passes the first argument, or NIL when
		/// none is given.
		/// </summary>
		private sealed class MyErrorBlock : XSharp.Codeblock
		{
			public MyErrorBlock() : base(1)
			{
			}

			public override __Usual Eval(params __Usual[] args)
			{
				return MyError(args != null && args.Length > 0 ? args[0] : __Usual._NIL);
			}
		}
	}
}
