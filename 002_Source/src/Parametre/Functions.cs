/*
 * Prepares one table per configured format for the year in G_ROK_LAST by copying the previous
 * year's table on the database connection behind oShellOkno. CreateOpbk first reads the format
 * list for program POPLATKY, then handles each format's table in turn, skipping tables that
 * already exist. Any failed statement rolls back, shows the statement, and returns false. Success
 * returns true.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

namespace Parametre
{
	/// <summary>
	/// The Functions class.
	/// </summary>
	public static partial class Functions
	{
		#region Functions

		/// <summary>
		/// The CreateOpbk function.
		/// </summary>
		/// <param name="u">A parameter of type __Usual</param>
		/// <returns>The return value, of type __Usual</returns>
		[ClipperCallingConvention(new string[] { })]
		public static __Usual CreateOpbk(params __Usual[] u)
		{
			string v, w, x, y;
			__Array aFormat = new __Array(new __Usual[0]);
			__Array aKsymbol = new __Array(new __Usual[0]);
			// G_RokPodmienka is spliced in as raw SQL, so it must be a valid condition on its own.
			x = "select format,ksymbol from cispristup_opbk where " + G_RokPodmienka + " and program='POPLATKY'";
			SQLSelect oSelect = new SQLSelect(x, oSpojenie1);
			oSelect.Execute();
			// On a select error nothing is read and false is returned.
			if (!(bool)ShowSelError_xide(false, false, oSelect))
			{
				OZT("Chyba", x);
				return false;
			}
			while (!(bool)oSelect.EoF)
			{
				AAdd(aFormat, AllTrim((string)oSelect.FIELDGET(ControlSymbols._format)));
				AAdd(aKsymbol, AllTrim((string)oSelect.FIELDGET(ControlSymbols._ksymbol)));
				oSelect.Skip();
			}
			oSelect.Close();
			for (int i = 1; i <= Len(aFormat); i++)
			{
				// With format "A" and G_ROK_LAST "25", the new table is "A25" and the source table
				// is "A24". AllTrim strips the padding that Str adds.
				w = (string)aFormat[i - 1] + G_ROK_LAST;
				y = (string)aFormat[i - 1] + AllTrim(Str(Val(G_ROK_LAST) - 1));
				// Each "]" is doubled so that names stay inside the bracket quoting used below.
				string wId = w.Replace("]", "]]");
				string yId = y.Replace("]", "]]");
				oInfoOkno.info("Príprava roku " + G_ROK_LAST, w);
				if (!(bool)(SelectPocet("sysobjects", "name='" + w.Replace("'", "''") + "'") > 0))
				{
					// SELECT INTO copies both the columns and the rows. The delete below then
					// empties the new table.
					v = "select * into dbo.[" + wId + "] from [" + yId + "]";
					if (!(bool)Send(oShellOkno, "StmtExec", v))
					{
						Send(oShellOkno, "Rollback");
						OZT("Chyba", v);
						return false;
					}
					v = "ALTER TABLE [" + wId + "] ADD CONSTRAINT [PK_" + wId + "] PRIMARY KEY  NONCLUSTERED ([tmst]) "
						+ " with  FILLFACTOR = 90  ON [PRIMARY]";
					// This result is not checked, so a failed primary key does not stop the run.
					Send(oShellOkno, "StmtExec", v, false);
					v = "delete from [" + wId + "]";
					if (!(bool)Send(oShellOkno, "StmtExec", v))
					{
						Send(oShellOkno, "Rollback");
						OZT("Chyba", v);
						return false;
					}
					v = "CREATE  INDEX [" + wId + "1] ON [" + wId + "]([RODCIS]) with  FILLFACTOR = 90 ON [PRIMARY]";
					v += "CREATE  INDEX [" + wId + "2] ON [" + wId + "]([PRIEZVISKO]) with  FILLFACTOR = 90 ON [PRIMARY]";
					if (!(bool)Send(oShellOkno, "StmtExec", v))
					{
						Send(oShellOkno, "Rollback");
						OZT("Chyba", v);
						return false;
					}
					v = "CREATE SCHEMA [" + wId + "]";
					if (!(bool)Send(oShellOkno, "StmtExec", v))
					{
						Send(oShellOkno, "Rollback");
						OZT("Chyba", v);
						return false;
					}
					v = "grant all on [" + wId + "] to public";
					if (!(bool)Send(oShellOkno, "StmtExec", v))
					{
						Send(oShellOkno, "Rollback");
						OZT("Chyba", v);
						return false;
					}
					// Each new table is committed on its own, so tables finished earlier stay
					// after a later failure.
					Send(oShellOkno, "Commit");
				}
			}
			return true;
		}

		#endregion
	}
}
