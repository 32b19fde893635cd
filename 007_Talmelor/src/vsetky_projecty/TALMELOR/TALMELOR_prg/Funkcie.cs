/*
 * Finds and reads the HRM control file for a template, and splits one HRM field definition into
 * its parts. ReadHRM takes the file path either from an explicit name or from the template name,
 * and returns "" when that file is absent. A "[[name]]" marker at the start of the text brings in
 * a shared file before the text. Under one version and format setting, such a marker near the end
 * brings one in after it. SplitHRMFieldDefinition writes the parts of a comma-separated definition
 * into the item it is given.
 */
using System;
using System.IO;
using XSharp;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Utilities.Functions;

namespace TALMELOR
{ 
    public static partial class Functions
    {
		public static string GZmluvyPredmet = "";
        public static string ReadHRM(string TalmelorVzor, string TalmelorHRM)
        {
			string hrmname = "";
			string hrmbuf = "";
			string first60 = "";
			string vzornavzor = "";
			string newhrm = "";
			string zakaznik = "";
			// Null is turned into "" so that the Empty check below treats it the same as no name.
			if (TalmelorHRM == null)
			{
				TalmelorHRM = "";
			}
			if (!Empty(TalmelorHRM))
			{
				// The prefix check ignores case. A name that already starts with the template
				// folder is used as it is, and any other name is joined to that folder.
				if (!Upper(TalmelorHRM).StartsWith(Upper(Global.Functions.G_TalmelorVzor)))
				{
					hrmname = Path.Combine(Global.Functions.G_TalmelorVzor, TalmelorHRM);
				}
				else
				{
					hrmname = TalmelorHRM;
				}
			}
			else if (At(".docx", Lower(TalmelorVzor)) > 0 || At(".docm", Lower(TalmelorVzor)) != 0)
			{
				if (At("@", TalmelorVzor) != 0)
				{
					hrmname = SubStr(TalmelorVzor, 1, At("@", TalmelorVzor) - 1) + ".hrm";
				}
				else
				{
					// Cutting four characters keeps the dot, so "a.docx" becomes "a." plus "hrm",
					// which is "a.hrm".
					hrmname = SubStr(TalmelorVzor, 1, Len(TalmelorVzor) - 4) + "hrm";
				}
			}
			else if (At("@", TalmelorVzor) != 0)
			{
				hrmname = SubStr(TalmelorVzor, 1, At("@", TalmelorVzor) - 1) + ".hrm";
			}
			else
			{
				// This assumes a three-character extension, so "a.doc" becomes "a.hrm".
				hrmname = SubStr(TalmelorVzor, 1, Len(TalmelorVzor) - 3) + "hrm";
			}
			if (!File(hrmname))
			{
				OZT("Neexistuje riadiaci súbor HRM ", hrmname);
				return "";
			}
			debugwrite(__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, "ZistiHrmbuf", "hrmbuf := MemoRead(hrmname) - načítanie súboru HRM");
			hrmbuf = MemoRead(hrmname);
			first60 = Left(hrmbuf, 60);
			if (__StringEquals(Left(first60, 2), "[["))
			{
				uint pocc = At("]]", first60);
				if (pocc == 0)
				{
					OZT("Chyba", "Chybne zadané spoločné hrm ([[xxxxx]] )");
				}
				else
				{
					// SubStr counts from 1. For "[[spol.hrm]]", At returns 11, so the slice starts
					// at 3 with length 8 and gives "spol.hrm".
					first60 = SubStr(first60, 3, pocc - 3);
					newhrm = Global.Functions.G_TalmelorVzor + "\\" + first60;
					if (Global.Functions.G_THINK && At("upvs\\", Lower(first60)) != 0)
					{
						zakaznik = AllTrim((string)SelectValueString("samo", "zakaznik", "rok='" + Global.Functions.G_ROK + "'"));
						first60 = StrTran(Lower(first60), "upvs\\", "upvs_" + (string)BezDiakrit(zakaznik) + "\\");
						newhrm = "c:\\popl2011_vzory\\" + first60;
					}
					// If the shared file is missing, it is skipped and the buffer stays as it was.
					if (File(newhrm))
					{
						vzornavzor = MemoRead(newhrm);
						hrmbuf = vzornavzor + "\r\n" + hrmbuf;
					}
				}
			}
			// Here the code looks only at the last 60 characters, and a shared file found this way
			// is appended after the text.
			if (__StringEquals(Global.Functions.G_VERSION, "Teltavik") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ"))
			{
				first60 = Right(hrmbuf, 60);
				uint zaciatok = At("[[", first60);
				if (zaciatok != 0)
				{
					// The text is cut back to start at "[[" so the parsing below can be the same
					// as the parsing for the leading marker.
					first60 = SubStr(first60, zaciatok);
					if (__StringEquals(Left(first60, 2), "[["))
					{
						uint pocc1 = At("]]", first60);
						if (pocc1 == 0)
						{
							OZT("Chyba", "Chybne zadané spoločné hrm ([[xxxxx]] )");
						}
						else
						{
							first60 = SubStr(first60, 3, pocc1 - 3);
							newhrm = Global.Functions.G_TalmelorVzor + "\\" + first60;
							if (Global.Functions.G_THINK && At("upvs\\", Lower(first60)) != 0)
							{
								zakaznik = AllTrim((string)SelectValueString("samo", "zakaznik", "rok='" + Global.Functions.G_ROK + "'"));
								first60 = StrTran(Lower(first60), "upvs\\", "upvs_" + (string)BezDiakrit(zakaznik) + "\\");
								newhrm = "c:\\popl2011_vzory\\" + first60;
							}
							if (File(newhrm))
							{
								vzornavzor = MemoRead(newhrm);
								hrmbuf = hrmbuf + "\r\n" + vzornavzor;
							}
						}
					}
				}
			}
			return hrmbuf;
        }

		public static __Usual SplitHRMFieldDefinition(FieldListHRMItem item, string definition)
        {
			string hrmitem = "";
			uint pocc = 0;
			hrmitem = definition;
			item.Definition = hrmitem;
			// The number of commas is counted before any cutting, and it decides which of type,
			// length and decimals get set. With no comma, only Name is set.
			uint pocet = Occurs(",", hrmitem);
			pocc = At(",", hrmitem);
			if (pocc != 0)
			{
				item.Name = SubStr(hrmitem, 0, pocc - 1);
				hrmitem = SubStr(hrmitem, pocc + 1);
			}
			else
			{
				item.Name = hrmitem;
			}
			if (pocet != 0)
			{
				pocc = At(",", hrmitem);
				if (pocc != 0)
				{
					item.Type = SubStr(hrmitem, 0, pocc - 1);
					hrmitem = SubStr(hrmitem, pocc + 1);
				}
				else
				{
					item.Type = hrmitem;
				}
			}
			if (pocet > 1)
			{
				pocc = At(",", hrmitem);
				if (pocc != 0)
				{
					item.Length = (uint)Val(SubStr(hrmitem, 0, pocc - 1));
					hrmitem = SubStr(hrmitem, pocc + 1);
				}
				else
				{
					item.Length = (uint)Val(hrmitem);
				}
			}
			if (pocet > 2)
			{
				// Decimals take everything after the third comma, and Val reads the leading number
				// from it.
				item.Decimals = (uint)Val(hrmitem);
			}
			if (__StringEquals(item.Name, "EMPTY"))
			{
				item.Empty = true;
			}
			// The result is always NIL, and the output is only the changes made to item.
			return __Usual._NIL;

		}

		public static void EmptyHookOne()
		{
		}

		public static void EmptyHookTwo()
		{
		}
    }
}
