/*
 * Holds one SQL parameter's name, value and SqlDbType, and builds arrays of blank instances for
 * callers to fill in.
 */
using System;
using System.Data;

public class SqlParamStruct
{
    private string name;
    private object value;
    private SqlDbType type;

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public object Value
    {
        get
        {
            return value;
        }
        set
        {
            this.value = value;
        }
    }

    public SqlDbType Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

    public SqlParamStruct[] GetInstance(int count)
    {
        // A count of zero or less returns null, not an empty array, so callers must check for
        // null.
        if (count <= 0) { return null; };

        SqlParamStruct[] tempSqlParamStruct = new SqlParamStruct[count];
        // Each slot gets its own new object, so GetInstance(3) returns three separate blank
        // entries.
        for (int i = 0; i < tempSqlParamStruct.Length; i++)
            tempSqlParamStruct[i] = new SqlParamStruct();
        return tempSqlParamStruct;
    }
}
