/*
 * Holds a SQL parameter's name, value and SqlDbType; GetInstance builds an array of parameter
 * objects with no fields set.
 */
namespace FingerPrint.Classes
{
    using System.Data;
    public class SqlParamStruct
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public SqlDbType Type { set; get; }

        public SqlParamStruct[] GetInstance(int count)
        {
            // A zero or negative count returns null rather than an empty array.
            if (count <= 0)
                return null;
            var par = new SqlParamStruct[count];
            for (int i = 0; i < par.Length; i++)
            {
                par[i] = new SqlParamStruct();
            }
            return par;
        }
    }

}
