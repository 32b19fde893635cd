/*
 * Builds a whole-population report in the pescelkzost table by reading several SQL result sets
 * into in-memory key/value arrays and then inserting one or more rows per person. The person list
 * comes from the vymer table, and each person's evid, dog-tax, payment, arrears and prescription
 * data are found by scanning those arrays for the current rodcis. Every pair that is used has its
 * key overwritten with -1, so later scans for the same person reach that person's next pair. Later
 * matches become extra rows, and the person's balance goes only on the last row written for them.
 * Statements run through the shell window with periodic commits and a rollback on failure.
 */
using System;
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
#pragma warning disable RCS1018
namespace TALMELOR
{
	public static partial class Functions
	{
		/// <summary>
		/// Returns true when the user declines, false after any query or insert error, and true
		/// once every row is written and committed.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "talmelor" })]
		public static __Usual PesZostavaPribevex(params __Usual[] args)
		{
			// The FindRodcis helper reads this variable, so it must hold the current person's key
			// before each scan.
			int rodcis = 0;

			void HideInfo() => ((Window)Global.Functions.oInfoOkno).Hide();
			void SendShell(string method) => RT.Send(new __Usual(Global.Functions.oShellOkno), method);
			bool Exec(string text) => (bool)RT.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", text);
			// Formats a number with 2 decimals, trims it and turns a decimal comma into a dot, so
			// a value of 12.5 becomes "12.50" in the SQL.
			string Amount(__Usual value) => Core.AllTrim(RT.Str(value, 14, 2)).Replace(",", ".");
			// Doubles single quotes so text fits inside a quoted SQL literal: O'Neil becomes
			// O''Neil, and null becomes an empty string.
			string SqlText(string value) => value == null ? "" : value.Replace("'", "''");
			// Code block used with AEval that trims the second element of each key/value pair in
			// place.
			ICodeblock TrimSecond() => new CodeBlock(new Projector<__Usual, __Usual>(row => ((IIndexer)row)[1] = Core.AllTrim((string)((IIndexer)row)[1])), "{|x|x[2] := AllTrim(x[2])}");
			// Returns the 1-based position of the first pair whose key inexact-equals rodcis, or 0
			// when there is none.
			int FindRodcis(__Array table) => (int)RT.AScan(table, new __Usual(new CodeBlock(new Projector<__Usual, __Usual>(row => __Usual.__InexactEquals(((IIndexer)row)[0], rodcis)), "{|x|x[1]=lrodcis}")));

			if ((bool)!UtilityFunctions.Functions.OznamOtazka("Celková zostava ", "Chceš vytvorenie novej celkovej zostavy?"))
			{
				return true;
			}
			// Runs before any data is read, so the vymer queries below see its result.
			UtilityFunctions.Functions.AktualizujVymer();
			Global.Functions.oInfoOkno.info("Celková zostava", "Čakaj - pracujem");

			SQLSelect evidSelect = new SQLSelect(string.Concat("select rodcis,meno,titul,prav,ulica from evidpopl where rodcis in (", Global.Functions.EvidStmt, ")"), new __Usual(Global.Functions.oSpojenie1));
			evidSelect.Execute();
			if ((bool)!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(evidSelect)))
			{
				HideInfo();
				return false;
			}
			// Three lookups come from one result set, with GoTop between them. Position n in
			// evidNames, evidTitles and evidStreets therefore describes the same record, and the
			// loop indexes all three with one found value.
			__Array evidNames = (__Array)evidSelect.GetLookupTable(evidSelect.RecCount, "rodcis", "meno");
			evidSelect.GoTop();
			__Array evidTitles = (__Array)evidSelect.GetLookupTable(evidSelect.RecCount, "prav", "titul");
			evidSelect.GoTop();
			__Array evidStreets = (__Array)evidSelect.GetLookupTable(evidSelect.RecCount, "rodcis", "ulica");
			evidSelect.Close();
			RT.AEval(evidNames, TrimSecond());
			RT.AEval(evidTitles, TrimSecond());
			RT.AEval(evidStreets, TrimSecond());

			// Sorting by priezvisko here sets the order of the report rows, because the main loop
			// walks this array.
			SQLSelect vymerSelect = new SQLSelect(string.Concat("select rodcis,priezvisko,saldo from ", Global.Functions.G_VYMERC, " order by priezvisko"), new __Usual(Global.Functions.oSpojenie1));
			vymerSelect.Execute();
			if ((bool)!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(vymerSelect)))
			{
				HideInfo();
				return false;
			}
			// vymerNames and vymerBalances are read in the same order, so row n of each belongs to
			// the same person.
			__Array vymerNames = (__Array)vymerSelect.GetLookupTable(vymerSelect.RecCount, "rodcis", "priezvisko");
			vymerSelect.GoTop();
			__Array vymerBalances = (__Array)vymerSelect.GetLookupTable(vymerSelect.RecCount, "rodcis", "saldo");
			vymerSelect.Close();
			RT.AEval(vymerNames, TrimSecond());

			Global.Functions.oInfoOkno.info("Nedoplatky", "Čakaj - pracujem");
			// Arrears are limited to the year condition, the first entry of G_INDKS as ks, and the
			// persons in EvidStmt.
			string query = (string)((__Usual)string.Concat("select rodcis,nedopl from nedopl where ", Global.Functions.G_RokPodmienka, " and ks='") + Global.Functions.G_INDKS[0] + (__Usual)"'");
			query = string.Concat(query, " and rodcis IN (", Global.Functions.EvidStmt, ")");
			SQLSelect arrearsSelect = new SQLSelect(query, new __Usual(Global.Functions.oSpojenie1));
			arrearsSelect.Execute();
			if ((bool)!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(arrearsSelect)))
			{
				HideInfo();
				return false;
			}
			__Array arrears = (__Array)arrearsSelect.GetLookupTable(arrearsSelect.RecCount, "rodcis", "nedopl");
			arrearsSelect.Close();

			Global.Functions.oInfoOkno.info("Dov.predpis", "Čakaj - pracujem");
			query = (string)((__Usual)string.Concat("select rodcis,dovpredpis from dovpredpis where ", Global.Functions.G_RokPodmienka, " and ks='") + Global.Functions.G_INDKS[0] + (__Usual)"'");
			query = string.Concat(query, " and rodcis IN (", Global.Functions.EvidStmt, ")");
			SQLSelect prescriptionSelect = new SQLSelect(query, new __Usual(Global.Functions.oSpojenie1));
			prescriptionSelect.Execute();
			if ((bool)!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(prescriptionSelect)))
			{
				HideInfo();
				return false;
			}
			__Array prescriptions = (__Array)prescriptionSelect.GetLookupTable(prescriptionSelect.RecCount, "rodcis", "dovpredpis");
			prescriptionSelect.Close();

			Global.Functions.oInfoOkno.info("Pes", "Čakaj - pracujem");
			query = (string)((__Usual)"select rodcis,p_dan,ulava,priezvisko as typ_majit from " + Global.Functions.G_FORMAT[0] + (__Usual)" where rodcis in (" + (__Usual)Global.Functions.EvidStmt + (__Usual)")");
			SQLSelect dogSelect = new SQLSelect(query, new __Usual(Global.Functions.oSpojenie1));
			dogSelect.Execute();
			if ((bool)!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(dogSelect)))
			{
				HideInfo();
				return false;
			}
			__Array dogTaxes = (__Array)dogSelect.GetLookupTable(dogSelect.RecCount, "rodcis", "p_dan");
			dogSelect.GoTop();
			// Pairs ulava with typ_majit in the same order as dogTaxes. A dog found at position n
			// in dogTaxes takes its relief and owner type from dogDetails n.
			__Array dogDetails = (__Array)dogSelect.GetLookupTable(dogSelect.RecCount, "ulava", "typ_majit");
			dogSelect.Close();
			RT.AEval(dogDetails, TrimSecond());

			Global.Functions.oInfoOkno.info("Úhrady", "Čakaj - pracujem");
			query = (string)((__Usual)string.Concat("select rodcis,suma,datprev,druh from ", Global.Functions.G_DBUHRADY, " where ", Global.Functions.G_KSPodmienkaUhrady, " and ") + Global.Functions.G_Okruh);
			query = string.Concat(query, " and rodcis IN (", Global.Functions.EvidStmt, ")");
			SQLSelect paymentSelect = new SQLSelect(query, new __Usual(Global.Functions.oSpojenie1));
			paymentSelect.Execute();
			if ((bool)!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(paymentSelect)))
			{
				HideInfo();
				return false;
			}
			__Array paymentAmounts = (__Array)paymentSelect.GetLookupTable(paymentSelect.RecCount, "rodcis", "suma");
			paymentSelect.GoTop();
			// Holds druh as the key and datprev as the value, in step with paymentAmounts.
			__Array paymentDetails = (__Array)paymentSelect.GetLookupTable(paymentSelect.RecCount, "druh", "datprev");
			paymentSelect.Close();

			// The old report is cleared and committed before any insert, so a later failure leaves
			// the table cleared.
			string statement = "truncate table pescelkzost";
			if (!Exec(statement))
			{
				HideInfo();
				SendShell("Rollback");
				return false;
			}
			SendShell("Commit");

			// insertNo numbers every row written, main and extra, so a person's extra rows follow
			// the main row in sequence.
			int insertNo = 0;
			int progress = 0;
			int extraRows = 0;
			// These hold a person's second and later matches from each source. They are emptied at
			// the end of every iteration.
			__Array extraPaymentSums = new __Array(new __Usual[0]);
			__Array extraPaymentDates = new __Array(new __Usual[0]);
			__Array extraPaymentKinds = new __Array(new __Usual[0]);
			__Array extraArrears = new __Array(new __Usual[0]);
			__Array extraPrescriptions = new __Array(new __Usual[0]);
			__Array extraDogTaxes = new __Array(new __Usual[0]);
			__Array extraDogReliefs = new __Array(new __Usual[0]);
			__Array extraOwnerTypes = new __Array(new __Usual[0]);

			for (int row = 1; row <= (int)RT.ALen(vymerNames); row++)
			{
				progress++;
				Global.Functions.oInfoOkno.info(RT.Str(progress, 5), "Celková zostava");
				// Commits every 20 persons so an open transaction never grows past about 20
				// persons' inserts.
				if (progress % 20 == 0)
				{
					SendShell("Commit");
				}
				__Usual balance = ((IIndexer)vymerBalances[row - 1])[1];
				rodcis = (int)((IIndexer)vymerNames[row - 1])[0];
				string name = (string)((IIndexer)vymerNames[row - 1])[1];

				// A person missing from evidpopl stops the whole run after a message, without a
				// rollback of earlier rows.
				int found = FindRodcis(evidNames);
				if (found == 0)
				{
					UtilityFunctions.Functions.OZT(rodcis, "Neexistuje v EvidPopl");
					HideInfo();
					return false;
				}
				// When the prav value inexact-equals ".F.", the evid name and title are appended
				// to the vymer surname.
				if (__Usual.__InexactEquals(((IIndexer)evidTitles[found - 1])[0], ".F."))
				{
					name = (string)((__Usual)name + ((__Usual)" " + ((IIndexer)evidNames[found - 1])[1]));
					name = (string)((__Usual)name + ((__Usual)" " + ((IIndexer)evidTitles[found - 1])[1]));
				}
				string street = (string)((IIndexer)evidStreets[found - 1])[1];

				// Column order of the main row: number, rodcis, name, street, dog tax, relief,
				// owner type, payment sum, date, kind, arrears, prescription, balance as text,
				// balance as number.
				insertNo++;
				statement = "insert into pescelkzost values(";
				statement = string.Concat(statement, Core.AllTrim(RT.Str(insertNo)), ",");
				statement = string.Concat(statement, Core.AllTrim(RT.Str(rodcis, 5)));
				statement = string.Concat(statement, ",'", SqlText(name), "','", SqlText(street), "'");

				found = FindRodcis(dogTaxes);
				if (found == 0)
				{
					statement = string.Concat(statement, ",0,0,' '");
				}
				else
				{
					statement = string.Concat(statement, ",", Amount(((IIndexer)dogTaxes[found - 1])[1]));
					statement = string.Concat(statement, ",", Amount(((IIndexer)dogDetails[found - 1])[0]));
					statement = string.Concat(statement, ",'", SqlText((string)((IIndexer)dogDetails[found - 1])[1]), "'");
					((IIndexer)dogTaxes[found - 1])[0] = -1;
					// The first match was re-keyed to -1 just above, so each pass finds the next
					// dog of the same person. At most 30 more are collected into the extra arrays.
					for (int i = 1; i <= 30; i++)
					{
						found = FindRodcis(dogTaxes);
						if (found <= 0)
						{
							break;
						}
						RT.AAdd(extraDogTaxes, ((IIndexer)dogTaxes[found - 1])[1]);
						RT.AAdd(extraDogReliefs, ((IIndexer)dogDetails[found - 1])[0]);
						RT.AAdd(extraOwnerTypes, ((IIndexer)dogDetails[found - 1])[1]);
						((IIndexer)dogTaxes[found - 1])[0] = -1;
					}
				}

				// The first payment fills the main row's columns. Up to 30 more payments follow
				// the same -1 marking pattern as the dog taxes.
				found = FindRodcis(paymentAmounts);
				if (found == 0)
				{
					statement = string.Concat(statement, ",0,' ',' '");
				}
				else
				{
					statement = string.Concat(statement, ",", Amount(((IIndexer)paymentAmounts[found - 1])[1]));
					// The date (value) comes before the kind (key), matching the column order.
					statement = string.Concat(statement, ",'", SqlText(Core.AllTrim((string)((IIndexer)paymentDetails[found - 1])[1])), "'");
					statement = string.Concat(statement, ",'", SqlText(Core.AllTrim((string)((IIndexer)paymentDetails[found - 1])[0])), "'");
					((IIndexer)paymentAmounts[found - 1])[0] = -1;
					for (int i = 1; i <= 30; i++)
					{
						found = FindRodcis(paymentAmounts);
						if (found <= 0)
						{
							break;
						}
						RT.AAdd(extraPaymentSums, ((IIndexer)paymentAmounts[found - 1])[1]);
						RT.AAdd(extraPaymentDates, ((IIndexer)paymentDetails[found - 1])[1]);
						RT.AAdd(extraPaymentKinds, ((IIndexer)paymentDetails[found - 1])[0]);
						((IIndexer)paymentAmounts[found - 1])[0] = -1;
					}
				}

				// Arrears add one column, and any further arrears for this person go to
				// extraArrears.
				found = FindRodcis(arrears);
				if (found == 0)
				{
					statement = string.Concat(statement, ",0");
				}
				else
				{
					statement = string.Concat(statement, ",", Amount(((IIndexer)arrears[found - 1])[1]));
					((IIndexer)arrears[found - 1])[0] = -1;
					for (int i = 1; i <= 30; i++)
					{
						found = FindRodcis(arrears);
						if (found <= 0)
						{
							break;
						}
						RT.AAdd(extraArrears, ((IIndexer)arrears[found - 1])[1]);
						((IIndexer)arrears[found - 1])[0] = -1;
					}
				}

				// extraRows becomes the longest extra list. For example, 2 extra payments and 1
				// extra arrear give 2 extra rows.
				extraRows = (int)RT.ALen(extraPaymentSums);
				if ((int)RT.ALen(extraArrears) > extraRows)
				{
					extraRows = (int)RT.ALen(extraArrears);
				}
				if ((int)RT.ALen(extraDogTaxes) > extraRows)
				{
					extraRows = (int)RT.ALen(extraDogTaxes);
				}

				// The prescription must be appended after arrears to keep the column order, which
				// is why the maximum is finished only afterwards.
				found = FindRodcis(prescriptions);
				if (found == 0)
				{
					statement = string.Concat(statement, ",0");
				}
				else
				{
					statement = string.Concat(statement, ",", Amount(((IIndexer)prescriptions[found - 1])[1]));
					((IIndexer)prescriptions[found - 1])[0] = -1;
					for (int i = 1; i <= 30; i++)
					{
						found = FindRodcis(prescriptions);
						if (found <= 0)
						{
							break;
						}
						RT.AAdd(extraPrescriptions, ((IIndexer)prescriptions[found - 1])[1]);
						((IIndexer)prescriptions[found - 1])[0] = -1;
					}
				}

				if ((int)RT.ALen(extraPrescriptions) > extraRows)
				{
					extraRows = (int)RT.ALen(extraPrescriptions);
				}
				if ((int)RT.ALen(extraDogTaxes) > extraRows)
				{
					extraRows = (int)RT.ALen(extraDogTaxes);
				}

				// With no extra rows the balance closes the main row. Otherwise the main row gets
				// a blank and 0, and the balance moves to the last extra row.
				if (extraRows == 0)
				{
					statement = string.Concat(statement, ",'", Amount(balance), "'");
					statement = string.Concat(statement, ",", Amount(balance), ")");
				}
				else
				{
					statement = string.Concat(statement, ",' ',0)");
				}
				// A failed insert rolls back everything since the last commit and ends the run.
				if (!Exec(statement))
				{
					HideInfo();
					SendShell("Rollback");
					return false;
				}

				if (extraRows > 0)
				{
					// ASize pads shorter lists with NIL up to extraRows, so every index below is
					// valid for all eight arrays.
					RT.ASize(extraPaymentSums, (uint)extraRows);
					RT.ASize(extraPaymentDates, (uint)extraRows);
					RT.ASize(extraPaymentKinds, (uint)extraRows);
					RT.ASize(extraArrears, (uint)extraRows);
					RT.ASize(extraPrescriptions, (uint)extraRows);
					RT.ASize(extraDogTaxes, (uint)extraRows);
					RT.ASize(extraDogReliefs, (uint)extraRows);
					RT.ASize(extraOwnerTypes, (uint)extraRows);
					for (int index = 1; index <= extraRows; index++)
					{
						// Payment sums, dates and kinds are always appended together, so a NIL sum
						// means the matching date and kind are padding too. The dog arrays are
						// handled the same way.
						if (RT.IsNil(extraPaymentSums[index - 1]))
						{
							extraPaymentSums[index - 1] = 0;
							extraPaymentDates[index - 1] = " ";
							extraPaymentKinds[index - 1] = " ";
						}
						if (RT.IsNil(extraArrears[index - 1]))
						{
							extraArrears[index - 1] = 0;
						}
						if (RT.IsNil(extraPrescriptions[index - 1]))
						{
							extraPrescriptions[index - 1] = 0;
						}
						if (RT.IsNil(extraDogTaxes[index - 1]))
						{
							extraDogTaxes[index - 1] = 0;
							extraDogReliefs[index - 1] = 0;
							extraOwnerTypes[index - 1] = " ";
						}
					}
					for (int index = 1; index <= extraRows; index++)
					{
						insertNo++;
						statement = "insert into pescelkzost values(";
						statement = string.Concat(statement, Core.AllTrim(RT.Str(insertNo)), ",");
						// Extra rows carry 0 as rodcis and blank name and street, so only the main
						// row identifies the person.
						statement = string.Concat(statement, "0");
						statement = string.Concat(statement, ",' ',' ',");
						statement = string.Concat(statement, Amount(extraDogTaxes[index - 1]));
						statement = string.Concat(statement, ",", Amount(extraDogReliefs[index - 1]));
						statement = string.Concat(statement, ",'", SqlText(Core.AllTrim((string)extraOwnerTypes[index - 1])), "'");
						statement = string.Concat(statement, ",", Amount(extraPaymentSums[index - 1]));
						statement = string.Concat(statement, ",'", SqlText(Core.AllTrim((string)extraPaymentDates[index - 1])), "'");
						statement = string.Concat(statement, ",'", SqlText(Core.AllTrim((string)extraPaymentKinds[index - 1])), "'");
						statement = string.Concat(statement, ",", Amount(extraArrears[index - 1]));
						statement = string.Concat(statement, ",", Amount(extraPrescriptions[index - 1]));
						// Only the final extra row gets the balance. For 3 extra rows, rows 1 and
						// 2 get ' ' and 0, and row 3 gets the balance.
						if (index == extraRows)
						{
							statement = string.Concat(statement, ",'", Amount(balance), "'");
							statement = string.Concat(statement, ",", Amount(balance), ")");
						}
						else
						{
							statement = string.Concat(statement, ",' ',0)");
						}
						if (!Exec(statement))
						{
							HideInfo();
							SendShell("Rollback");
							return false;
						}
					}
				}
				// New empty arrays stop one person's extras from being written under the next
				// person.
				extraPaymentSums = new __Array(new __Usual[0]);
				extraPaymentDates = new __Array(new __Usual[0]);
				extraPaymentKinds = new __Array(new __Usual[0]);
				extraArrears = new __Array(new __Usual[0]);
				extraPrescriptions = new __Array(new __Usual[0]);
				extraDogTaxes = new __Array(new __Usual[0]);
				extraDogReliefs = new __Array(new __Usual[0]);
				extraOwnerTypes = new __Array(new __Usual[0]);
				extraRows = 0;
			}
			// Commits the inserts made since the last 20-person commit before reporting success.
			SendShell("Commit");
			HideInfo();
			return true;
		}
	}
}
