using System;
using System.Collections.Generic;
using System.ComponentModel;
using BRIRARIA.FingerDataAccess.Other;

namespace DeviceManagement.Controls.Other
{
    /// <summary>
    /// The templates loaded from the database, shared by the management form and every open
    /// clock, with the records waiting to be saved to or removed from the database.
    /// </summary>
    public static class DataBaseTemplates
    {
        public static readonly object DataBaseTemplatesLock = new object();
        public static List<InTransferingFormatTemplate> InTransferingFormatTemplatesInDataBase = new List<InTransferingFormatTemplate>();
        public static BindingList<InTransferingFormatTemplate> InTransferingFormatTemplatesToShow = new BindingList<InTransferingFormatTemplate>();
        public static List<InTransferingFormatTemplate> SaveToDataBaseList = new List<InTransferingFormatTemplate>();
        public static List<InTransferingFormatTemplate> RemoveItemsList = new List<InTransferingFormatTemplate>();
        public static int SearchFilterIndex;
        public static event EventHandler ChangedHapend;

        /// <summary>
        /// Later duplicate checks read the in-database list, so the record counts as existing.
        /// </summary>
        public static void AddToSaveList(InTransferingFormatTemplate template)
        {
            template.HaveToBeSaved = true;
            SaveToDataBaseList.Add(template);
            InTransferingFormatTemplatesInDataBase.Add(template);
            ChangedHapend?.Invoke(null, EventArgs.Empty);
        }

        public static void AddToRemoveList(InTransferingFormatTemplate template)
        {
            template.HaveToBeDeleted = true;
            RemoveItemsList.Add(template);
            ChangedHapend?.Invoke(null, EventArgs.Empty);
        }
    }
}
