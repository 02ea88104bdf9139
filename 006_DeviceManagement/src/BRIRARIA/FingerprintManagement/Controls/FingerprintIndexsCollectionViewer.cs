/*
 * Shows FingerPrint records with finger index, number and quality in a read-only, full-row-select
 * grid bound through _bindingSource. A change of the binding source's current item raises
 * SelectionChanged unless _disableRefresh is set. Unlike FingerprintCollectionViewer, no method
 * here catches exceptions, so Add's DuplicatePersonException reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;


namespace BRIRARIA.FingerprintManagement.Controls
{
    public partial class FingerprintIndexsCollectionViewer : UserControl
    {
        private bool _disableRefresh;
        private List<FingerPrint> _selectedItems;
        
        public FingerprintIndexsCollectionViewer()
        {
            InitializeComponent();
        }
        
        public object DataSource
        {
            get { return _bindingSource.DataSource; }
            set
            {
                _bindingSource.DataSource = value;
                DataGridView.DataSource = _bindingSource;
            }
        }

        public event EventHandler SelectionChanged;

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (_disableRefresh)
                return;
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        private void personBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            OnSelectionChanged(new EventArgs());
        }
        
        public FingerPrint Current
        {
            get { return _bindingSource.Current as FingerPrint; }
        }

        /// <summary>
        /// The grid is pointed at _bindingSource again before redrawing.
        /// </summary>
        public override void  Refresh()
        {
            base.Refresh();
            DataGridView.DataSource = _bindingSource;
            DataGridView.Refresh();
        }

        public virtual void Clear()
        {
            _bindingSource.Clear();
        }

        /// <summary>
        /// Adding an item the binding source already holds throws DuplicatePersonException with the
        /// record's Person as the message, so a caller adding in bulk has to catch it for each
        /// item.
        /// </summary>
        public void Add(FingerPrint fingerprint)
        {
            if (!_bindingSource.Contains(fingerprint))
            {
                _bindingSource.Add(fingerprint);
            }
            else
            {
                throw (new DuplicatePersonException(fingerprint.Person.ToString()));
            }
        }

        /// <summary>
        /// Builds a new list from the grid's selected rows on each read; a row whose bound item is
        /// not a FingerPrint adds null.
        /// </summary>
        public List<FingerPrint> SelectedItems
        {
            get
            {
                List<FingerPrint> list = new List<FingerPrint>();
                foreach (DataGridViewRow row in DataGridView.SelectedRows)
                {
                    list.Add(row.DataBoundItem as FingerPrint);
                }
                return list;
            }
        }
     
        /// <summary>
        /// Selects every grid row and fills _selectedItems with every item of the binding source,
        /// reusing the same list after the first call.
        /// </summary>
        public void SelectAll()
        {
            if (_selectedItems == null)
                _selectedItems = new List<FingerPrint>();
            else
                _selectedItems.Clear();
            DataGridView.SelectAll();
            foreach (FingerPrint fp in _bindingSource)
            {
                _selectedItems.Add(fp);
            }
        }

        public void RemoveSelectedItems()
        {
            Remove(SelectedItems);
        }

        /// <summary>
        /// The list must not be null, because a foreach over null throws.
        /// </summary>
        public void Remove(List<FingerPrint> list)
        {
            foreach (FingerPrint item in list)
            {
                _bindingSource.Remove(item);
            }
        }

        /// <summary>
        /// A nested exception that carries only a message; Add throws it for items already present.
        /// </summary>
        public class DuplicatePersonException : Exception
        {
            public DuplicatePersonException(string message):base(message)
            { }
        }

        private void DataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }
    }
}
