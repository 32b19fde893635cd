/*
 * A search dialog that turns a field expression in PodmHladaj, a chosen operator and a typed value
 * into one filter expression, shaped by SG_TYPE (C, D, N or L). SetText runs first: it shows
 * PodmHladaj and fills the operator list. btnHladaj then rewrites PodmHladaj and sets HladajBUTTON
 * to "" on success or "BAD" when a date or number value fails its check.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class HladajOkno : DialogWindow
{
	protected FixedText oDCtheFixedText1;
	protected ComboBox oDCtheComboBox1;
	protected SingleLineEdit oDCtheSingleLineEdit1;
	protected PushButton oCCbtnHladaj;
	protected FixedText oDCtheFixedText2;
	protected FixedText oDCtxtHladaj;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnHladaj(params __Usual[] _args)
	{
		// This is taken before the operator is appended, so it wraps only the bare field
		// expression; for example, NAZOV gives UPPER(NAZOV).
		string cPodmUpper = "UPPER(" + PodmHladaj + ")";

		string xtemp = AllTrim((string)oDCtheSingleLineEdit1.TextValue);
		PodmHladaj += " " + (string)oDCtheComboBox1.TextValue + " ";

		// For the exact operator "==", the value is padded to SG_LEN; for example, "ABC" with
		// SG_LEN 10 gets 7 trailing spaces.
		if ((string)oDCtheComboBox1.TextValue == "==" && Len(xtemp) < SG_LEN)
		{
			xtemp += Space((uint)(SG_LEN - Len(xtemp)));
		}

		if (SG_TYPE == "C")
		{
			if ((string)oDCtheComboBox1.TextValue == "$")
			{
				// For "$", the appended operator is thrown away and the expression is rebuilt as
				// an uppercase substring test, for example 'ABC'$UPPER(NAZOV).
				PodmHladaj = Citat(Upper(xtemp)) + "$" + cPodmUpper;
			}
			else
			{
				PodmHladaj += Citat(xtemp);
			}
		}
		else if (SG_TYPE == "D")
		{
			if ((string)oDCtheComboBox1.TextValue == "$")
			{
				PodmHladaj = Citat(Upper(xtemp)) + "$" + cPodmUpper;
			}
			else
			{
				PodmHladaj += Citat(xtemp);
			}

			// The check runs after PodmHladaj has been changed, so on "BAD" the expression is
			// already altered. IsDigit tests only the first character.
			if (!IsDigit(xtemp))
			{
				HladajBUTTON = "BAD";
				EndDialog();
				return __Usual._NIL;
			}
		}
		else if (SG_TYPE == "N")
		{
			PodmHladaj += xtemp;

			// A leading minus is accepted, so "-5" passes. The comma-to-dot replacement then
			// applies to the whole expression, not just the value.
			if (!IsDigit(xtemp) && Left(xtemp, 1) != "-")
			{
				HladajBUTTON = "BAD";
				EndDialog();
				return __Usual._NIL;
			}
			PodmHladaj = StrTran(PodmHladaj, ",", ".");
		}
		else if (SG_TYPE == "L")
		{
			PodmHladaj += Citat(xtemp);
			// Every dot in the expression is removed; for example, FLAG = '.T.' becomes FLAG =
			// 'T'.
			PodmHladaj = StrTran(PodmHladaj, ".", "");
		}

		HladajBUTTON = "";

		EndDialog();
		return __Usual._NIL;
	}

	/// <summary>
	/// Picks a delimiter that does not occur in the value: single quotes if possible, otherwise
	/// double quotes, otherwise square brackets. For example, O'Neil becomes "O'Neil".
	/// </summary>
	private static string Citat(string s)
	{
		if (s.IndexOf('\'') < 0) return "'" + s + "'";
		if (s.IndexOf('"') < 0) return "\"" + s + "\"";
		return "[" + s + "]";
	}

	[ClipperCallingConvention(new string[] { "obsah_pola" })]
	public virtual __Usual SetText(params __Usual[] _args)
	{
		__Usual pText = _args != null && _args.Length > 0 ? _args[0] : __Usual._NIL;

		oDCtheFixedText1.TextValue = PodmHladaj;
		oDCtheSingleLineEdit1.Value = AllTrim((string)pText);
		// Numeric fields get no "$" entry and default to "="; all other types default to "$".
		if (SG_TYPE != "N")
		{
			oDCtheComboBox1.AddItem("$");
		}
		oDCtheComboBox1.AddItem("=");
		oDCtheComboBox1.AddItem(">");
		oDCtheComboBox1.AddItem("<");
		oDCtheComboBox1.AddItem("!=");
		oDCtheComboBox1.AddItem("<=");
		oDCtheComboBox1.AddItem(">=");
		oDCtheComboBox1.AddItem("==");
		if (SG_TYPE != "N")
		{
			oDCtheComboBox1.TextValue = "$";
		}
		else
		{
			oDCtheComboBox1.TextValue = "=";
		}

		return this;
	}
}
