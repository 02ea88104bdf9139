/*
 * A user control that lists fingerprint or face records in a read-only grid with full-row
 * selection, fed through a single BindingSource. Records enter through the DataSource setter or
 * Add, and the grid shows them through columns built by SwitchToFing or SwitchToFace, each bound
 * to an item property by DataPropertyName. When the binding source's current item changes, the
 * control raises SelectionChanged. Selections are read back from the grid's selected rows, and
 * removals go through the binding source so the grid updates with it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;



namespace DeviceManagement.Controls
{
    public partial class FingerprintIndexsCollectionViewer : UserControl
    {
        /// <summary>
        /// Filled by SelectAll with a snapshot of every item in the binding source.
        /// </summary>
        private List<FingerPrint> _selectedItems = new List<FingerPrint>();
        private BindingSource _bindingSource;
        public object DataSource
        {
            get { return _bindingSource.DataSource; }
            set
            {
                // Replacing the binding source's list and pointing the grid at the binding source
                // again makes the grid rebind to the new items.
                _bindingSource.DataSource = value;
                DataGridView.DataSource = _bindingSource;
            }
        }

        public FingerprintIndexsCollectionViewer()
        {
            InitializeComponent();
            // The grid has AutoGenerateColumns off, so it shows no columns until this call builds
            // them. The control starts in the fingerprint layout.
            SwitchToFing();
        }

        #region Selection and SelectionChanged
        bool _disableRefresh = false;
        public event EventHandler SelectionChanged;
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            // While _disableRefresh is true, the event is dropped rather than deferred, so
            // listeners never see those changes.
            if (_disableRefresh) return;
            if (SelectionChanged != null) SelectionChanged(this, e);
        }
        /// <summary>
        /// Wired in InitializeComponent to the binding source's CurrentChanged, so moving the
        /// current row raises SelectionChanged.
        /// </summary>
        void personBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            OnSelectionChanged(new EventArgs());
        }
        public FingerPrint Current
        {
            // Null when the list is empty or when the current item is not a FingerPrint.
            get { return _bindingSource.Current as FingerPrint; }
        }
        #endregion

        #region Overrides
        public override void Refresh()
        {
            base.Refresh();
            DataGridView.DataSource = _bindingSource;

            DataGridView.Refresh();
        }
        public virtual void Clear()
        {
            _bindingSource.Clear();
        }
        #endregion

        #region Add/Remove
        public class DuplicatePersonException : Exception
        {
            public DuplicatePersonException(string message)
                : base(message)
            {
            }

        }
        public void Add(FingerPrint fingerprint)
        {
            // A duplicate throws rather than being ignored, with the item's Person text as the
            // message.
            if (!_bindingSource.Contains(fingerprint))
                _bindingSource.Add(fingerprint);
            else
                throw new DuplicatePersonException(fingerprint.Person.ToString());
        }

        #endregion

        #region Selection Realted Methods
        public List<FingerPrint> SelectedItems
        {
            get
            {
                // Builds a new list on each call, in SelectedRows order. It is empty when no row
                // is selected, and any row whose item is not a FingerPrint adds a null entry.
                List<FingerPrint> selectedPersons = new List<FingerPrint>();
                foreach (DataGridViewRow row in DataGridView.SelectedRows)
                    selectedPersons.Add(row.DataBoundItem as FingerPrint);
                return selectedPersons;
            }
        }
       
    
        public List<FacePrint> SelectedItemsFacePrints
        {
            get
            {
                // The same as SelectedItems, but casting each row to FacePrint for the face
                // layout.
                List<FacePrint> selectedPersons = new List<FacePrint>();
                foreach (DataGridViewRow row in DataGridView.SelectedRows)
                    selectedPersons.Add(row.DataBoundItem as FacePrint);
                return selectedPersons;
            }
        }

        /// <summary>
        /// select all items in the collection
        /// </summary>
        public void SelectAll()
        {
            _selectedItems.Clear();
            DataGridView.SelectAll();
            // The foreach casts each item explicitly, so a bound item that is not a FingerPrint
            // throws InvalidCastException.
            foreach (FingerPrint item in _bindingSource)
                _selectedItems.Add(item);
        }
        
        #endregion

        #region Remove Methods
        public void RemoveSelectedItems()
        {
            // SelectedItems returns a separate list, so removing from the binding source does not
            // change the collection being enumerated.
            Remove(SelectedItems);
        }
        public void Remove(List<FingerPrint> list)
        {
            foreach (FingerPrint person in list)
            {
                _bindingSource.Remove(person);
            }
        }
        #endregion

        #region Custom dataGridView manipulation
        
        void DataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }
   
        #endregion

   
        #region Switches: fingerprint, face

        public void SwitchToFing()
        {
            // Clearing first keeps the indices 0 to 4 used below in step with the order of the Add
            // calls.
            DataGridView.Columns.Clear();

            DataGridView.Columns.Add("FingerNumber", "شماره");
            DataGridView.Columns[0].DataPropertyName = "FingerNumber";

            DataGridView.Columns.Add("FingerIndex", "ایندکس");
            DataGridView.Columns[1].DataPropertyName = "FingerIndex";

            DataGridView.Columns.Add("Quality", "کیفیت");
            DataGridView.Columns[2].DataPropertyName = "Quality";

            DataGridView.Columns.Add("SensorType", "سنسور");
            DataGridView.Columns[3].DataPropertyName = "SensorType";

            DataGridView.Columns.Add("DeviceModel", "مدل دستگاه");
            DataGridView.Columns[4].DataPropertyName = "DeviceModel";
        }
        public void SwitchToFace()
        {
            // Drops the fingerprint columns and leaves two, bound to FaceIndex and DeviceModel.
            DataGridView.Columns.Clear();
         
            DataGridView.Columns.Add("FaceIndex", "ایندکس");
            DataGridView.Columns[0].DataPropertyName = "FaceIndex";

            DataGridView.Columns.Add("DeviceModel", "مدل دستگاه");
            DataGridView.Columns[1].DataPropertyName = "DeviceModel";
       
        }


        #endregion 
    }
}
