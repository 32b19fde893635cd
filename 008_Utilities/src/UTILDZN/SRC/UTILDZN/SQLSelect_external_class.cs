/*
 * Adds a post-query check to SQLSelect. ShowSelError can first show the SQL text, copy it to the
 * clipboard and log it, depending on global monitoring flags. It then reports an error status or
 * an empty result. It returns false on error, or on an empty result when asked to, and true
 * otherwise.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public class SQLSelect_external_class : SQLSelect
{
	[ClipperCallingConvention(new string[] { "zobraz", "PrazdnyVyber", "ZobrazChybovyOznam" })]
	public virtual __Usual ShowSelError(params __Usual[] args)
	{
		// Arguments are positional and optional. Any missing one is NIL, and each of the three
		// flags then defaults to true below.
		int argCount = args == null ? 0 : args.Length;
		__Usual zobraz = argCount < 1 ? __Usual._NIL : args[0];
		__Usual prazdnyVyber = argCount < 2 ? __Usual._NIL : args[1];
		__Usual zobrazChybovyOznam = argCount < 3 ? __Usual._NIL : args[2];
		Clipboard oClpbrd;
		TextBox textBox;

		oClpbrd = new Clipboard();
		if (zobrazChybovyOznam.IsNil)
		{
			zobrazChybovyOznam = true;
		}

		if (zobraz.IsNil)
		{
			zobraz = true;
		}

		if (prazdnyVyber.IsNil)
		{
			prazdnyVyber = true;
		}

		// When G_MONITOR is set, the SQL text is shown in a box and copied to the clipboard. The
		// clipboard is cleared first so it holds only this statement.
		if (Global.Functions.G_MONITOR)
		{
			textBox = new TextBox(__Usual._NIL, "ShowSelError", SQLString);
			textBox.Type = 36;
			// A Show result of 3 turns off both monitoring flags, so the G_MONITOR1 block just
			// below is skipped in this same call.
			if (textBox.Show() == 3)
			{
				Global.Functions.G_MONITOR = false;
				Global.Functions.G_MONITOR1 = false; //100823 je to potom takto aj cez monitoring
			}
			oClpbrd.Clear();
			oClpbrd.Insert(SQLString);
		}

		if (Global.Functions.G_MONITOR1)
		{
			// Each statement is appended with a CRLF to the shared G_TEST_BUF text and is also
			// passed to ozttwrite.
			Global.Functions.G_TEST_BUF = (string)(Global.Functions.G_TEST_BUF + (SQLString + "\r\n"));
			Utilities.Functions.ozttwrite(SQLString);
		}

		// Any non-null Status counts as a failed query. Its description is shown only when
		// zobrazChybovyOznam is true, and false is returned either way without moving the cursor.
		object status = __Usual.ToObject(Status);
		if (status != null)
		{
			if ((bool)zobrazChybovyOznam)
			{
				Utilities.Functions.OZT("SQLSelect", IVarGet(status, "description"));
			}
			return false;
		}

		// After GoTop, BoF and EoF both true means no rows. With all defaults, an empty result
		// shows the "Prázdny výber" message and returns false; with zobraz false it shows the
		// message but returns true.
		GoTop();
		if ((bool)BoF && (bool)EoF)
		{
			if ((bool)prazdnyVyber)
			{
				Utilities.Functions.OZT(Name + ":Prázdny výber", SQLString);
			}
			if ((bool)zobraz)
			{
				return false;
			}
		}
		return true;
	}

	[ClipperCallingConvention(new string[] { "cSQLSelect", "oSQLConnection" })]
	public SQLSelect_external_class(params __Usual[] args) : base(args)
	{
	}
}
