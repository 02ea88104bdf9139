namespace BRIRARIA.Information.Controls.Classes
{
    public class Enums
    {
        /// <summary>
        /// The search fields of a person list, in the order of the search combo boxes.
        /// </summary>
        public enum eSearchPerson
        {
            ByCardNumber = 0,
            ByName = 1,
            ByPersonel = 2,
            ByWardName = 3
        }
    }
}
