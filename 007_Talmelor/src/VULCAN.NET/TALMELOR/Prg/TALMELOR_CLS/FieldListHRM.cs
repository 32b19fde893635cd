/*
 * Holds a list of field entries, each with its definition, type, size, format, condition and a
 * string or numeric value, and looks entries up by name regardless of case.
 */
using Generic = System.Collections.Generic;
using System;
using XSharp;

public class FieldListHRM
{
	public string HRMFileRaw = "";
	public uint A_PUBSize;
	public Generic.List<FieldListHRMItem> Fields;

	/// <summary>
	/// Any arguments passed are ignored; the constructor only creates an empty Fields list, so
	/// GetField on a new instance returns null.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public FieldListHRM(params XSharp.__Usual[] args)
	{
		this.Fields = new Generic.List<FieldListHRMItem>();
	}

	/// <summary>
	/// Lowercases both sides and scans in list order, returning the first match, so "Amount" finds
	/// an entry named "AMOUNT"; returns null if nothing matches.
	/// </summary>
	public virtual FieldListHRMItem GetField(string name)
	{
		name = XSharp.Core.Functions.Lower(name);
		for (var i = 0; i <= this.Fields.Count - 1; i++)
		{
			var f = this.Fields[i];
			if (XSharp.Core.Functions.Lower(f.Name) == name)
			{
				return f;
			}
		}
		return null;
	}
}

public class FieldListHRMItem
{
	public string Definition;
	public string Name;
	public string Type;
	public uint Length;
	public uint Decimals;
	public string Command;
	public string Format;
	public string Condition;
	public bool Empty;
	public string ValueType;
	public string ValueString;
	public XSharp.__Float ValueNumeric;
	public bool ConditionResult;

	/// <summary>
	/// Arguments are ignored; every string starts empty, every number at zero and both flags false.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public FieldListHRMItem(params XSharp.__Usual[] args)
	{
		this.Definition = "";
		this.Name = "";
		this.Type = "";
		this.Length = 0;
		this.Decimals = 0;
		this.Command = "";
		this.Format = "";
		this.Condition = "";
		this.Empty = false;
		this.ValueType = "";
		this.ValueString = "";
		this.ValueNumeric = 0.0;
		this.ConditionResult = false;
	}
}
