/*
 * Reads the Person table of an Access database through OLE DB into an in-memory table whose rows
 * have typed accessors. The adapter runs a fixed query on its connection. The table's row hooks
 * make every row it adds a PersonRow, so callers can cast rows and read CardNo, Perno, Name and
 * Family.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;

namespace DeviceManagement
{
    /// <summary>
    /// Typed data set over the Person table of the WinTas Access database (TransferPersonForm's
    /// Access import).
    /// </summary>
    public class TasDb_87DataSet : DataSet
    {
        public TasDb_87DataSet()
        {
            Person = new PersonDataTable();
            Tables.Add(Person);
        }

        public PersonDataTable Person { get; private set; }

        public class PersonDataTable : DataTable
        {
            public PersonDataTable() : base("Person")
            {
                // The adapter's Fill matches the query's columns to these by name.
                Columns.Add("CardNo", typeof(string));
                Columns.Add("Perno", typeof(long));
                Columns.Add("Name", typeof(string));
                Columns.Add("Family", typeof(string));
            }

            protected override Type GetRowType()
            {
                // Both overrides are needed so that rows created by NewRow or by the adapter's
                // Fill are PersonRow instances.
                return typeof(PersonRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PersonRow(builder);
            }
        }

        public class PersonRow : DataRow
        {
            internal PersonRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string CardNo
            {
                // A database null stored in a cell is not a string, so the text accessors return
                // empty text for it. Perno has no such fallback and needs a stored number to be
                // read.
                get { return this["CardNo"] as string ?? string.Empty; }
                set { this["CardNo"] = value; }
            }

            public long Perno
            {
                get { return (long)this["Perno"]; }
                set { this["Perno"] = value; }
            }

            public string Name
            {
                get { return this["Name"] as string ?? string.Empty; }
                set { this["Name"] = value; }
            }

            public string Family
            {
                get { return this["Family"] as string ?? string.Empty; }
                set { this["Family"] = value; }
            }
        }
    }

    /// <summary>
    /// Declared by TransferPersonForm's designer code and not otherwise used.
    /// </summary>
    public class BRIRARIADataSet : DataSet
    {
    }
}

namespace DeviceManagement.TasDb_87DataSetTableAdapters
{
    public class PersonTableAdapter : Component
    {
        /// <summary>
        /// The connection starts without a connection string, so callers set one before Fill. The
        /// data adapter opens the connection itself and closes it again when it was closed
        /// beforehand.
        /// </summary>
        public OleDbConnection Connection { get; } = new OleDbConnection();

        public int Fill(TasDb_87DataSet.PersonDataTable dataTable)
        {
            using (var adapter = new OleDbDataAdapter("SELECT CardNo, Perno, Name, Family FROM Person", Connection))
            {
                // The table is emptied first so that a repeated Fill replaces the rows instead of
                // adding to them. The result is the number of rows read.
                dataTable.Clear();
                return adapter.Fill(dataTable);
            }
        }
    }
}

namespace DeviceManagement.BRIRARIADataSetTableAdapters
{
    public class View1TableAdapter : Component
    {
        public bool ClearBeforeFill { get; set; }
    }
}
