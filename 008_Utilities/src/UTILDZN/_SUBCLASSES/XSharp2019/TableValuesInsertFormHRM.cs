/*
 * Collects rows of values for one table and writes them to the database through the shell window.
 * Append creates a row from the shared structure and makes it current, and FieldPut sets a column
 * in that row. Insert renders each row into its own INSERT statement and commits only after all of
 * them succeed. Each column maps its structure entry to a SQL type and renders its stored value as
 * a quoted string or a number.
 */
using System;
using XSharp;
using XSharp.Internal;

public class TableValuesInsertFormHRM
{
    protected string TableName = "";
    protected TableValuesInsertFormRowHRM CurrentRow;
    protected __Array RowDefinition;
    protected __Array Rows;

    public TableValuesInsertFormHRM(string pTableName, __Array aStructure)
    {
        TableName = pTableName;
        Rows = new __Array(new __Usual[0]);
        RowDefinition = aStructure;
    }

    /// <summary>
    /// This writes into the row made by the latest Append, so Append must come first; with no rows
    /// it throws instead of using a null CurrentRow.
    /// </summary>
    public virtual __Usual FieldPut(string pColumnName, __Usual pValue, string pType)
    {
        if (XSharp.RT.Functions.Len(Rows) == 0)
        {
            throw new Exception("Pole riadkov tabuľky nie je inicializované.");
        }
        CurrentRow.SetColumnValue(pColumnName, pValue, pType);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Append(params __Usual[] args)
    {
        // Each row builds its own column objects from the shared structure, and later FieldPut
        // calls target this newest row.
        CurrentRow = new TableValuesInsertFormRowHRM(RowDefinition);
        XSharp.RT.Functions.AAdd(Rows, __Usual.op_Implicit((object)CurrentRow));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Insert(params __Usual[] args)
    {
        // With no rows, nothing is executed and no Commit is sent.
        if (XSharp.RT.Functions.Len(Rows) == 0)
        {
            return __Usual._NIL;
        }

        for (int i = 1; i <= XSharp.RT.Functions.Len(Rows); i++)
        {
            // No column list is given, so the structure's column order must match the table's;
            // rendered values 1,'a' give INSERT INTO T Values(1,'a').
            string sql = "INSERT INTO " + TableName + " Values(";
            sql = sql + (string)XSharp.RT.Functions.__InternalSend(Rows[i - 1], "ConstructValueInsert", new __Usual[0]);
            sql = sql + ")";

            // On the first failed statement the shell window rolls back and an exception ends the
            // loop, so Commit runs only when every row succeeded.
            bool ok = (bool)XSharp.RT.Functions.__InternalSend(ShellWindow(), "StmtExec", new __Usual[] { sql });
            if (!ok)
            {
                XSharp.RT.Functions.__InternalSend(ShellWindow(), "Rollback", new __Usual[0]);
                throw new Exception("Tabuľku údajov sa nepodarilo naplniť.");
            }
        }

        XSharp.RT.Functions.__InternalSend(ShellWindow(), "Commit", new __Usual[0]);
        return __Usual._NIL;
    }

    private static __Usual ShellWindow()
    {
        return __Usual.op_Implicit((object)Global.Functions.oShellOkno);
    }
}

public class TableValuesInsertFormRowHRM
{
    protected __Array Columns;

    public TableValuesInsertFormRowHRM(__Array aStructure)
    {
        Columns = new __Array(new __Usual[0]);

        for (int i = 1; i <= XSharp.RT.Functions.Len(aStructure); i++)
        {
            var column = new TableValuesInsertFormColumnHRM((__Array)aStructure[i - 1]);
            XSharp.RT.Functions.AAdd(Columns, __Usual.op_Implicit((object)column));
        }
    }

    /// <summary>
    /// Linear search with a case-sensitive exact match: the first column with that name is
    /// returned, and a missing name throws.
    /// </summary>
    public virtual TableValuesInsertFormColumnHRM GetColumn(string pColumnName)
    {
        for (int i = 1; i <= XSharp.RT.Functions.Len(Columns); i++)
        {
            var column = (TableValuesInsertFormColumnHRM)__Usual.ToObject(Columns[i - 1]);
            if ((string)column.Name == pColumnName)
            {
                return column;
            }
        }
        throw new Exception("Štruktúra tabuľky neobsahuje stĺpec " + pColumnName + ".");
    }

    public virtual __Usual SetColumnValue(string pColumnName, __Usual pValue, string pType)
    {
        TableValuesInsertFormColumnHRM column = GetColumn(pColumnName);
        column.SetValue(pValue, pType);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual string ConstructValueInsert(params __Usual[] args)
    {
        // Values are joined with commas in structure order; an empty structure yields an empty
        // string.
        string values = "";
        for (int i = 1; i <= XSharp.RT.Functions.Len(Columns); i++)
        {
            if (i > 1)
            {
                values += ",";
            }
            values = values + (string)XSharp.RT.Functions.__InternalSend(Columns[i - 1], "ConstructValueInsert", new __Usual[0]);
        }
        return values;
    }
}

public class TableValuesInsertFormColumnHRM
{
    // Aby sa zbytočne nevkladali tak prázdne reťazce pri každom stĺpci
    protected string _Name = "";
    protected string Type = "";
    protected int Length;
    protected int Scale;
    protected string ValueType = "";
    protected string ValueString = "";
    protected __Float ValueFloat;

    public virtual __Usual Name
    {
        get { return _Name; }
    }

    /// <summary>
    /// A structure entry holds name, type code, length and scale at positions 0 to 3.
    /// </summary>
    public TableValuesInsertFormColumnHRM(__Array aStructure)
    {
        _Name = (string)aStructure[0];
        Type = (string)aStructure[1];
        Length = (int)aStructure[2];
        Scale = (int)aStructure[3];

        // Type code C becomes VarChar; any other code becomes Int when the scale is 0 and Numeric
        // otherwise, so a scale of 2 gives Numeric.
        if (Type == "C")
        {
            Type = "VarChar";
        }
        else
        {
            if (Scale == 0)
            {
                Type = "Int";
            }
            else
            {
                Type = "Numeric";
            }
        }
    }

    public virtual __Usual SetValue(__Usual pValue, string pType)
    {
        // Only STRING and FLOAT store a value; for any other pType nothing is stored, and
        // ConstructValueInsert renders an empty string.
        ValueType = pType;
        if (ValueType == "STRING")
        {
            ValueString = (string)pValue;
        }
        else if (ValueType == "FLOAT")
        {
            ValueFloat = (__Float)pValue;
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual string ConstructValueInsert(params __Usual[] args)
    {
        string value = "";
        if (ValueType == "STRING")
        {
            // Embedded single quotes are doubled, so O'Hara becomes 'O''Hara', and null becomes
            // ''.
            value = "'" + (ValueString ?? "").Replace("'", "''") + "'";
        }
        else if (ValueType == "FLOAT")
        {
            // LTrim strips the left padding from Str; with a nonzero scale, commas become dots, so
            // 12,50 is written as 12.50.
            string number = XSharp.Core.Functions.LTrim((string)XSharp.RT.Functions.Str(ValueFloat));
            if (Scale == 0)
            {
                value = number;
            }
            else
            {
                value = (string)XSharp.RT.Functions.StrTran(number, ",", ".");
            }
        }
        return value;
    }
}
