/*
 * Compares six column totals of the table named by G_VYMERC with the same totals in the table of
 * that name plus "_kopia". Whenever two totals differ at two decimals, it calls
 * KontrolaStavovejZostavyPodrobnosti_PoAktDatum with a by-reference argument array and reads back
 * two arrays, the report text and the running difference totals. If any detail text was added, it
 * appends summary lines that reconcile the tax and saldo totals. It then asks the user whether to
 * print, and if so writes the report to a text file under G_TEMP_TXT and opens it.
 */
using System;




using XSharp;

using static XSharp.Core.Functions;

using static XSharp.RT.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{
		
		/// <summary>
		/// The attribute maps positional Clipper-style arguments onto the params array below, so
		/// callers may pass fewer than five values.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "ldatumdo", "lindks", "lZdrojPredpisu", "lmenodatumu", "pibaNenulove" })] 
		public static __Usual KontrolaStavovejZostavy_PoAktDatum(params __Usual[] x)
		{
			// A null argument array counts as zero arguments, so every parameter then falls back
			// to NIL.
			int y = x != null ? x.Length : 0;
			var ldatumdo = y >= 1  ? x[0] : __Usual._NIL;
			var lindks = y >= 2  ? x[1] : __Usual._NIL;
			var lZdrojPredpisu = y >= 3  ? x[2] : __Usual._NIL;
			var lmenodatumu = y >= 4  ? x[3] : __Usual._NIL;
			var pibaNenulove = y >= 5  ? x[4] : __Usual._NIL;
			// Stays empty when G_DANZNEHN is true but G_ROZDEL is none of 2, 31, 23 or 24, leaving
			// the report heading without a prefix.
			string cpopis = "";
			double ndphk;
			double ndhkp;
			// Both arrays start empty and pass by reference through every detail call, so each
			// call sees what earlier calls added.
			var apodm = new __Array(new __Usual[0]);
			var anev = new __Array(new __Usual[0]);
			__Usual[] args;
			if ((bool)(Global.Functions.G_DANZNEHN))
			{
				if ((long)(Global.Functions.G_ROZDEL) == 2)
				{
					cpopis = "Daň z nehnuteľností";
				}
				else if ((long)(Global.Functions.G_ROZDEL) == 31)
				{
					cpopis = "Pes";
				}
				else if ((long)(Global.Functions.G_ROZDEL) == 23)
				{
					cpopis = "Automaty predajné";
				}
				else if ((long)(Global.Functions.G_ROZDEL) == 24)
				{
					cpopis = "Nevýherné hracie prístroje";
				}
			}
			else
			{
				// When G_DANZNEHN is false, the heading comes from the first element of
				// G_FORMAT_BEZ_ROK.
				cpopis = (string)Global.Functions.G_FORMAT_BEZ_ROK[0];
			}
			UtilityFunctions.Functions.debugwrite(__Usual._NIL,"DEBUG_CELKOVÝ_VÝMER","StavovaZostavaDzn2013","KOntrolaStavovejZostavy","KontrolaStavovejZostavy_PoAktDatum");
			string hlasenie;
			hlasenie = cpopis+"  Kontrola - porovnanie sumy dokladov s vyrubenými sumami "+Chr(13)+Chr(10)+""+Chr(13)+Chr(10)+"";
			// Records the header length; a longer hlasenie later means at least one detail call
			// appended text, which gates the summaries and the print prompt.
			var iPocet_dlzka = Len(hlasenie);
			// Only the predpis detail call reads back this value (slot 6); every other check
			// leaves it at its current value.
			double celk_uhradene_rozdiel = 0;
			double celk_doklady_rozdiel = 0;
			
			// KONTROLA CELKOVÝCH SÚM
			// *************************** uhradené
			ndphk = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "sum(uhradene) as uhradene");
			// Runs the same aggregate against the "_kopia" table, so ndphk and ndhkp always hold
			// the two sides of one column.
			ndhkp = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric((string)Global.Functions.G_VYMERC+"_kopia", "sum(uhradene) as uhradene");
			// Comparing Str(...,12,2) strings compares values rounded to two decimals; for
			// example, 100.004 and 100.001 both give "100.00" and count as equal.
			if ((string) (Str(ndphk,12,2))  !=  (string) (Str(ndhkp,12,2)))
			{
				// Slots wrapped with new __Usual(x, true) are by-reference; after the call, slots
				// 1, 2, 4 and 5 are copied back into the locals. Slot 0 names the column and
				// ldatumdo passes by value.
				args = new __Usual[] { "uhradene", new __Usual((__Usual)apodm, true), new __Usual((__Usual)anev, true), ldatumdo, new __Usual((__Usual)hlasenie, true), new __Usual((__Usual)celk_doklady_rozdiel, true) };
				KontrolaStavovejZostavyPodrobnosti_PoAktDatum(args);
				apodm = (__Array)args[1];
				anev = (__Array)args[2];
				hlasenie = (string)args[4];
				celk_doklady_rozdiel = (double)(__Float)args[5];
			}
			// *************************** predpis - původně výměr
			ndphk = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "sum(dan) as predpis");
			ndhkp = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric((string) (Global.Functions.G_VYMERC)+"_kopia", "sum(dan) as predpis");
			if ((string) (Str(ndphk,12,2))  !=  (string) (Str(ndhkp,12,2)))
			{
				// Unlike the other checks, this call adds slot 6 so the callee can also update
				// celk_uhradene_rozdiel.
				args = new __Usual[] { "predpis", new __Usual((__Usual)apodm, true), new __Usual((__Usual)anev, true), ldatumdo, new __Usual((__Usual)hlasenie, true), new __Usual((__Usual)celk_doklady_rozdiel, true), new __Usual((__Usual)celk_uhradene_rozdiel, true) };
				KontrolaStavovejZostavyPodrobnosti_PoAktDatum(args);
				apodm = (__Array)args[1];
				anev = (__Array)args[2];
				hlasenie = (string)args[4];
				celk_doklady_rozdiel = (double)(__Float)args[5];
				celk_uhradene_rozdiel = (double)(__Float)args[6];
				// This test also passes if only the earlier uhradene check appended text, because
				// it measures growth from the original header.
				if ((long)(Len(hlasenie)) > iPocet_dlzka)
				{
					// celk_doklady_rozdiel here holds what has accumulated so far, from the
					// uhradene and predpis calls only.
					hlasenie = hlasenie+Chr(13)+Chr(10)+""+Chr(13)+Chr(10)+"Celková suma rozdielu dane medzi dokladmi a vyrubenými sumami:"+AllTrim(Str(celk_doklady_rozdiel))+"";
					if (celk_uhradene_rozdiel != 0)
					{
						hlasenie = hlasenie+Chr(13)+Chr(10)+"Z toho suma predpisov zatiaľ bez dokladov:"+AllTrim(Str(celk_uhradene_rozdiel))+"";
					}
					// Expects the copy total to equal the date-bound total moved by the absolute
					// difference, in the direction of the gap. For example, ndphk 900, ndhkp 1000
					// and difference -100 give Str(1000,12,2) on both sides, so the "rovná"
					// message is used.
					if (ndphk < ndhkp)
					{
						if ((string) (Str(ndhkp,12,2))  ==  (string) (Str(ndphk+Math.Abs(celk_doklady_rozdiel),12,2)))
						{
							hlasenie = hlasenie+Chr(13)+Chr(10)+"Suma dane výmeru bez dátumu:"+Str(ndhkp,12,2)+" sa rovná sume súčtu dane výmeru k dátumu a celkovej sumy rozdielu"+Chr(13)+Chr(10)+"";
						}
						else
						{
							hlasenie = hlasenie+Chr(13)+Chr(10)+"Suma dane výmeru bez dátumu:"+Str(ndhkp,12,2)+" sa nerovná sume súčtu dane výmeru k dátumu a celkovej sumy rozdielu:"+Str(ndphk+Math.Abs(celk_doklady_rozdiel),12,2)+""+Chr(13)+Chr(10)+"";
						}
					}
					else
					{
						// When ndphk is not below ndhkp, the absolute difference is subtracted
						// instead; equal totals also take this branch.
						if ((string) (Str(ndhkp,12,2))  ==  (string) (Str(ndphk-Math.Abs(celk_doklady_rozdiel),12,2)))
						{
							hlasenie = hlasenie+Chr(13)+Chr(10)+"Suma dane výmeru bez dátumu:"+Str(ndhkp,12,2)+" sa rovná sume súčtu dane výmeru k dátumu a celkovej sumy rozdielu"+Chr(13)+Chr(10)+"";
						}
						else
						{
							hlasenie = hlasenie+Chr(13)+Chr(10)+"Suma dane výmeru bez dátumu:"+Str(ndhkp,12,2)+" sa nerovná sume súčtu dane výmeru k dátumu a celkovej sumy rozdielu:"+Str(ndphk-Math.Abs(celk_doklady_rozdiel),12,2)+""+Chr(13)+Chr(10)+"";
						}
					}
				}
			}
			// *************************** nedopl.
			ndphk = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "sum(nedopl) as nedopl");
			ndhkp = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric((string)Global.Functions.G_VYMERC+"_kopia", "sum(nedopl) as nedopl");
			if ((string) (Str(ndphk,12,2))  !=  (string) (Str(ndhkp,12,2)))
			{
				args = new __Usual[] { "nedopl", new __Usual((__Usual)apodm, true), new __Usual((__Usual)anev, true), ldatumdo, new __Usual((__Usual)hlasenie, true), new __Usual((__Usual)celk_doklady_rozdiel, true) };
				KontrolaStavovejZostavyPodrobnosti_PoAktDatum(args);
				apodm = (__Array)args[1];
				anev = (__Array)args[2];
				hlasenie = (string)args[4];
				celk_doklady_rozdiel = (double)(__Float)args[5];
			}
			// *************************** dov. pred.
			ndphk = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "sum(dovpredpis) as dovpredpis");
			ndhkp = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric((string)Global.Functions.G_VYMERC+"_kopia", "sum(dovpredpis) as dovpredpis");
			if ((string) (Str(ndphk,12,2))  !=  (string) (Str(ndhkp,12,2)))
			{
				args = new __Usual[] { "dovpredpis", new __Usual((__Usual)apodm, true), new __Usual((__Usual)anev, true), ldatumdo, new __Usual((__Usual)hlasenie, true), new __Usual((__Usual)celk_doklady_rozdiel, true) };
				KontrolaStavovejZostavyPodrobnosti_PoAktDatum(args);
				apodm = (__Array)args[1];
				anev = (__Array)args[2];
				hlasenie = (string)args[4];
				celk_doklady_rozdiel = (double)(__Float)args[5];
			}
			// *************************** pokuta
			ndphk = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "sum(pokuta) as pokuta");
			ndhkp = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric((string)Global.Functions.G_VYMERC+"_kopia", "sum(pokuta) as pokuta");
			if ((string) (Str(ndphk,12,2))  !=  (string) (Str(ndhkp,12,2)))
			{
				args = new __Usual[] { "pokuta", new __Usual((__Usual)apodm, true), new __Usual((__Usual)anev, true), ldatumdo, new __Usual((__Usual)hlasenie, true), new __Usual((__Usual)celk_doklady_rozdiel, true) };
				KontrolaStavovejZostavyPodrobnosti_PoAktDatum(args);
				apodm = (__Array)args[1];
				anev = (__Array)args[2];
				hlasenie = (string)args[4];
				celk_doklady_rozdiel = (double)(__Float)args[5];
			}
			// *************************** úrok
			ndphk = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "sum(penale) as urok");
			ndhkp = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric((string)Global.Functions.G_VYMERC+"_kopia", "sum(penale) as urok");
			if ((string) (Str(ndphk,12,2))  !=  (string) (Str(ndhkp,12,2)))
			{
				args = new __Usual[] { "urok", new __Usual((__Usual)apodm, true), new __Usual((__Usual)anev, true), ldatumdo, new __Usual((__Usual)hlasenie, true), new __Usual((__Usual)celk_doklady_rozdiel, true) };
				KontrolaStavovejZostavyPodrobnosti_PoAktDatum(args);
				apodm = (__Array)args[1];
				anev = (__Array)args[2];
				hlasenie = (string)args[4];
				celk_doklady_rozdiel = (double)(__Float)args[5];
			}
			// The final summary uses the difference accumulated over all six checks and reconciles
			// the saldo totals with the same add-or-subtract rule.
			if ((long)(Len(hlasenie)) > iPocet_dlzka)
			{
				hlasenie = hlasenie+Chr(13)+Chr(10)+"Celková suma rozdielu medzi dokladmi a vyrubenými sumami:"+AllTrim(Str(celk_doklady_rozdiel))+"";
				ndphk = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "sum(saldo) as saldo");
				ndhkp = (double)(__Float)UtilityFunctions.Functions.SelectValueNumeric((string)Global.Functions.G_VYMERC+"_kopia", "sum(saldo) as saldo");
				// Reads saldo sums only inside this block, so they are queried only when some
				// detail text exists.
				if (ndphk < ndhkp)
				{
					if ((string) (Str(ndhkp,12,2))  ==  (string) (Str(ndphk+Math.Abs(celk_doklady_rozdiel),12,2)))
					{
						hlasenie = hlasenie+Chr(13)+Chr(10)+"Suma salda výmeru bez dátumu:"+Str(ndhkp,12,2)+" sa rovná sume súčtu salda výmeru k dátumu a celkovej sumy rozdielu"+Chr(13)+Chr(10)+"";
					}
					else
					{
						hlasenie = hlasenie+Chr(13)+Chr(10)+"Suma salda výmeru bez dátumu:"+Str(ndhkp,12,2)+" sa nerovná sume súčtu salda výmeru k dátumu a celkovej sumy rozdielu:"+Str(ndphk+Math.Abs(celk_doklady_rozdiel),12,2)+""+Chr(13)+Chr(10)+"";
					}
				}
				else
				{
					if ((string) (Str(ndhkp,12,2))  ==  (string) (Str(ndphk-Math.Abs(celk_doklady_rozdiel),12,2)))
					{
						hlasenie = hlasenie+Chr(13)+Chr(10)+"Suma salda výmeru bez dátumu:"+Str(ndhkp,12,2)+" sa rovná sume súčtu salda výmeru k dátumu a celkovej sumy rozdielu"+Chr(13)+Chr(10)+"";
					}
					else
					{
						hlasenie = hlasenie+Chr(13)+Chr(10)+"Suma salda výmeru bez dátumu:"+Str(ndhkp,12,2)+" sa nerovná sume súčtu salda výmeru k dátumu a celkovej sumy rozdielu:"+Str(ndphk-Math.Abs(celk_doklady_rozdiel),12,2)+""+Chr(13)+Chr(10)+"";
					}
				}
				// OznamOtazka shows the question; the file is written and opened only when it
				// returns true.
				if ((bool)(UtilityFunctions.Functions.OznamOtazka("KontrolaStavovejZostavy_poAktDatum","Chceš tlač podrobného popisu ?")))
				{
					// MemoWrit replaces any earlier podrobnosti.txt with the full report text,
					// joining the folder and file name with a backslash.
					MemoWrit(Global.Functions.G_TEMP_TXT+"\\podrobnosti.txt",hlasenie);
					UtilityFunctions.Functions.FileOpen(Global.Functions.G_TEMP_TXT+"\\podrobnosti.txt");
				}
			}
			// Returns NIL on every path; the results reach the user only through the written file.
			return __Usual._NIL;
		}
	}
}
