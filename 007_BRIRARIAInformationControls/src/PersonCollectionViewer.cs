/*
 * Shows a list of Person records in a read-only, full-row-select grid bound through
 * _bindingSource, and lets callers add, remove, select and search rows. Changes of the binding
 * source's current item become the control's SelectionChanged event unless DisableRefresh has been
 * called, and EnableRefresh lifts that again. Clicking a column header toggles one shared sort
 * direction and either reorders the grid's own list, when no FingFaceContext is set, or reloads
 * all Persons from the context in that order. The three-argument Find keeps its matches between
 * calls until IsFind is set back to false. _selectedItems is a scratch list that several members
 * rebuild or clear.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using BRIRARIA.FingerDataAccess.Models;

namespace BRIRARIA.Information.Controls
{
    public partial class PersonCollectionViewer : UserControl
    {
        /// <summary>
        /// True once the three-argument Find has scanned the grid; later calls then step through
        /// the stored matches instead of scanning again.
        /// </summary>
        private bool _isFind = false;
        /// <summary>
        /// Null when built with the parameterless constructor; this decides whether a header click
        /// sorts the grid's own list or reloads Persons from the context.
        /// </summary>
        private FingerDataAccess.FingFaceContext _fingerModel;
        private List<Person> _selectedItems;
        /// <summary>
        /// Sort direction for the next header click, shared by all columns: while it is empty or
        /// "asc" the next click sorts descending, and after "desc" it sorts ascending.
        /// </summary>
        string isDesc = string.Empty;

        /// <summary>
        /// While true, changes of the current item raise no SelectionChanged.
        /// </summary>
        private bool _disableRefresh;
        /// <summary>
        /// Cells whose text starts with the searched value, in row order, collected by the first
        /// call of the three-argument Find.
        /// </summary>
        private List<DataGridViewCell> _foundedRows;
        private int _similar;
        private string _isDesc = string.Empty;
        public bool IsFind
        {
            get { return _isFind; }
            set { _isFind = value; }
        }

        public bool AllowUserToResizeRows
        {
            get
            {
                return PeopleDataGridView.AllowUserToResizeRows;
            }
            set
            {
                PeopleDataGridView.AllowUserToResizeRows = value;
            }
        }

        public BindingSource BindingSource
        {
            get { return _bindingSource; }
        }

        public object DataSource
        {
            get
            {
                return _bindingSource.DataSource;
            }
            set
            {
                // Rebinding the grid to _bindingSource matters because a header sort without a
                // model binds the grid straight to a new list. Unbinding first makes Mono's grid
                // map its columns to the new list's properties again. It comes before the new list:
                // a grid still bound moves to the old position before a shorter list is clamped,
                // Mono throws there, and the binding stays past the list's end.
                PeopleDataGridView.DataSource = null;
                _bindingSource.DataSource = value;
                PeopleDataGridView.DataSource = _bindingSource;
            }
        }

        /// <summary>
        /// Leaves the model null, so header clicks sort whatever list the grid shows.
        /// </summary>
        public PersonCollectionViewer()
        {
            InitializeComponent();
            _fingerModel = null;
        }

        public PersonCollectionViewer(FingerDataAccess.FingFaceContext fingerInternalModel)
        {
            InitializeComponent();
            _fingerModel = fingerInternalModel;
        }

        /// <summary>
        /// Setting a model makes later header clicks replace the grid's contents with the context's
        /// full Persons set.
        /// </summary>
        public void SetModel(FingerDataAccess.FingFaceContext fingerInternalModel)
        {
            _fingerModel = fingerInternalModel;
        }

        public Person Current
        {
            get
            {
                // Null when the list is empty or the current item is not a Person.
                return _bindingSource.Current as Person;
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            PeopleDataGridView.Refresh();
            // Drops the shared scratch list; it is rebuilt the next time Rows, SelectedItems or
            // SelectAll runs.
            _selectedItems = null;
        }

        public void DisableRefresh()
        {
            _disableRefresh = true;
        }

        public void EnableRefresh()
        {
            _disableRefresh = false;
            // Re-enabling does not raise a SelectionChanged for changes made while it was
            // disabled.
            Refresh();
        }

        public virtual void SelectAll()
        {
            _selectedItems = new List<Person>();
            // MultiSelect is turned on before selecting, so every row can stay selected at once.
            PeopleDataGridView.MultiSelect = true;
            if (_selectedItems != null)
            {
                _selectedItems.Clear();
            }
            PeopleDataGridView.SelectAll();
            // The list is filled from _bindingSource, not from the grid rows, in the binding
            // source's order.
            foreach (var item in _bindingSource)
            {
                _selectedItems.Add((Person) item);
            }
        }

        /// <summary>
        /// لیست ردیفهای مندرج در جدول را بر می گرداند
        /// </summary>
        public List<Person> Rows
        {
            get
            {
                // _selectedItems is shared by Rows, SelectedItems and SelectAll, so Rows builds it
                // anew from every row in the grid on each read, as SelectedItems does from the
                // selected rows.
                _selectedItems = new List<Person>();
                foreach (DataGridViewRow item in PeopleDataGridView.Rows)
                {
                    // A row bound to something other than a Person adds null.
                    _selectedItems.Add(item.DataBoundItem as Person);
                }
                return _selectedItems;
            }
        }

        /// <summary>
        /// پاک کردن جدول
        /// </summary>
        public virtual void Clear()
        {
            ClearSelection();
            _bindingSource.Clear();
        }

        /// <summary>
        /// خالی کردن جدول انتخابها
        /// </summary>
        public void ClearSelection()
        {
            PeopleDataGridView.ClearSelection();
        }

        /// <summary>
        /// اضافه کردن شخص جدیدی به جدول
        /// </summary>
        public void Add(Person person)
        {
            // Contains asks the underlying list, so whether a person counts as a duplicate depends
            // on Person's equality.
            if (!_bindingSource.Contains(person))
            {
                _bindingSource.Add(person);
            }
            else
            {
                throw new Exception("Duplicate Person");
            }
        }

        /// <summary>
        /// فردی که در حال حاضر در کلکسیون سلکت شده است
        /// </summary>
        public Person SelectedItem
        {
            get
            {
                return _bindingSource.Current as Person;
            }
        }

        public event EventHandler SelectionChanged;

        /// <summary>
        /// زمانی که انتخاب فرد عوض شده باشد
        /// </summary>
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            // Checked here as well as in the handler, so calls from derived classes are also held
            // back while refresh is disabled.
            if (_disableRefresh)
                return;

            _selectedItems = null;
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }


        private void PersonBindingSourceCurrentChanged(object sender, EventArgs e)
        {
            if (_disableRefresh)
                return;

            OnSelectionChanged(new EventArgs());
        }

        /// <summary>
        /// آیتمهای سلکت شده
        /// </summary>
        public List<Person> SelectedItems
        {
            get
            {
                _selectedItems = new List<Person>();
                // The list follows the grid's SelectedRows order, not the row order of the grid.
                foreach (DataGridViewRow item in PeopleDataGridView.SelectedRows.Cast<DataGridViewRow>())
                {
                    try
                    {
                        _selectedItems.Add(item.DataBoundItem as Person);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        // A selected row whose bound item cannot be read is unselected and left
                        // out, so the returned list only holds rows that still have data.
                        item.Selected = false;                        
                    }                    
                }
                return _selectedItems;
            }
        }

        /// <summary>
        /// پاک کردن ایتمهای سلکت شده
        /// </summary>
        public void RemoveSelectedItems()
        {
            // SelectedItems hands over a new list before any removal starts, so removing rows does
            // not change the list being walked.
            Remove(SelectedItems);
        }

        public void Remove(List<Person> list)
        {
            foreach (Person item in list)
            {
                // A person not in the list is passed over, as List.Remove returns false for it.
                _bindingSource.Remove(item);
            }
        }

        public void SelectItem(Person item)
        {
            // Throws when item is null, because its Perno is read first.
            SelectItem(item.Perno);
        }

        public void SelectItem(long item)
        {
            // Only the first row with a matching Perno is selected; earlier selections stay as
            // they are, and no match changes nothing.
            foreach (DataGridViewRow row in PeopleDataGridView.Rows)
            {
                if (((Person)row.DataBoundItem).Perno == item)
                {
                    row.Selected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// سطری را که تطبیق داشته باشد جستجو می کند و ایندکس آنرا برمی گرداند
        /// </summary>
        public int Find(string name, object value)
        {
            // Holds the first prefix match; an exact match anywhere still wins over it. Example:
            // rows with Perno 45, 12 and 123 searched for "12" return 1, while a search for "4"
            // moves the current cell to row 0 and returns -1.
            int result = -1;
            for (int i = 0; i < PeopleDataGridView.Rows.Count; i++)
            {
                // Every row needs a non-null value in column name. The exact test compares the
                // cell's text with the trimmed value, so a numeric Perno matches too. Other cells
                // fall through to the prefix test on their text.
                if (PeopleDataGridView.Rows[i].Cells[name].Value.ToString().Equals(value.ToString().Trim()))
                {
                    PeopleDataGridView.CurrentCell = PeopleDataGridView.Rows[i].Cells[name];
                    return i;
                }
                else if (PeopleDataGridView.Rows[i].Cells[name].Value.ToString().StartsWith(value.ToString()) && result == -1)
                {                    
                    result = i;
                }
            }
            // A prefix match only moves the current cell; the method still answers -1.
            if (result != -1)
            {
                PeopleDataGridView.CurrentCell = PeopleDataGridView.Rows[result].Cells[name];
            }
            return -1;
        }

        public int Find(string name, object value, int foundedRowsCount)
        {
            if (!_isFind)
            {
                // A fresh scan always starts at the first match, whatever count the caller passes.
                foundedRowsCount = 0;
                _foundedRows = new List<DataGridViewCell>();
                _similar = -1;
                for (int i = 0; i < PeopleDataGridView.Rows.Count; i++)
                {
                    if (PeopleDataGridView.Rows[i].Cells[name].Value.ToString().Equals(value.ToString().Trim()))
                    {
                        PeopleDataGridView.CurrentCell = PeopleDataGridView.Rows[i].Cells[name];
                        // An exact match ends the scan before _isFind is set, so the next call
                        // scans again.
                        return i;
                    }
                    else if (PeopleDataGridView.Rows[i].Cells[name].Value.ToString().StartsWith(value.ToString()))
                    {
                        if (!_foundedRows.Contains(PeopleDataGridView.Rows[i].Cells[name]))
                        {
                            _foundedRows.Add(PeopleDataGridView.Rows[i].Cells[name]);
                        }

                        if (_similar == -1)
                        {
                            _similar = i;
                        }
                    }
                }
                _isFind = true;
            }
            else
            {
                // Once the scan is done, name and value are ignored, and foundedRowsCount is used
                // as an index into the stored matches.
                _similar = foundedRowsCount;
            }
            
            if (_similar != -1)
            {
                _similar = foundedRowsCount;
                // Example: matches in rows 2, 5 and 7 give three stored cells; a later call with
                // foundedRowsCount 1 moves to row 5, and a count of 3 or more moves nothing.
                if (foundedRowsCount < _foundedRows.Count)
                {
                    PeopleDataGridView.CurrentCell = _foundedRows[_similar];
                    foundedRowsCount++;
                }
            }
            return -1;
        }

        private void DataGridViewColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (_fingerModel == null)
            {
                List<Person> personenData = new List<Person>();
                if (PeopleDataGridView.DataSource is BindingSource)
                {
                    // The bound data must be a List<Person>; any other type throws
                    // InvalidCastException here.
                    personenData = (List<Person>)((BindingSource)PeopleDataGridView.DataSource).DataSource;
                }
                else
                {
                    personenData = (List<Person>)PeopleDataGridView.DataSource;
                }
                var column = PeopleDataGridView.Columns[e.ColumnIndex];
                if (isDesc == "desc")
                {
                    switch (e.ColumnIndex)
                    {
                        case 0:
                            // The grid is bound straight to the sorted copy, so _bindingSource
                            // keeps its earlier list and the next click takes the else branch
                            // above.
                            PeopleDataGridView.DataSource = personenData.OrderBy(q => q.Perno).ToList();
                            break;
                        case 1:
                            // Sorting by length before text puts card numbers of equal length in
                            // text order, so "10", "9" and "100" go ascending as "9", "10", "100".
                            // Every CardNumber must be non-null.
                            PeopleDataGridView.DataSource = personenData.OrderBy(q => q.CardNumber.Length).ThenBy(q => q.CardNumber).ToList();
                            break;
                        case 2:
                            PeopleDataGridView.DataSource = personenData.OrderBy(q => q.LastName).ToList();
                            break;
                        case 3:
                            PeopleDataGridView.DataSource = personenData.OrderBy(q => q.FirstName).ToList();
                            break;
                    }
                    isDesc = "asc";
                }
                else
                {
                    switch (e.ColumnIndex)
                    {
                        case 0:
                            PeopleDataGridView.DataSource = personenData.OrderByDescending(q => q.Perno).ToList();
                            break;
                        case 1:
                            PeopleDataGridView.DataSource = personenData.OrderByDescending(q => q.CardNumber.Length).ThenByDescending(q => q.CardNumber).ToList();
                            break;
                        case 2:
                            PeopleDataGridView.DataSource = personenData.OrderByDescending(q => q.LastName).ToList();
                            break;
                        case 3:
                            PeopleDataGridView.DataSource = personenData.OrderByDescending(q => q.FirstName).ToList();
                            break;
                    }
                    isDesc = "desc";
                }                
            }
            else
            {
                if (e.ColumnIndex == 0)
                {
                    if (isDesc == "desc")
                    {
                        // Each sort queries the context's full Persons set, so a filtered subset
                        // shown before the click is replaced by all persons.
                        _bindingSource.DataSource = _fingerModel.Persons.OrderBy(item => item.Perno).ToList();
                        isDesc = "asc";
                    }
                    else
                    {
                        _bindingSource.DataSource = _fingerModel.Persons.OrderByDescending(item => item.Perno).ToList();
                        isDesc = "desc";
                    }
                }
                else if (e.ColumnIndex == 1)
                {
                    if (isDesc == "desc")
                    {
                        _bindingSource.DataSource = _fingerModel.Persons.OrderBy(item => item.CardNumber.Length).ThenBy(item => item.CardNumber).ToList();
                        isDesc = "asc";
                    }
                    else
                    {
                        _bindingSource.DataSource = _fingerModel.Persons.OrderByDescending(item => item.CardNumber.Length).ThenByDescending(item => item.CardNumber).ToList();
                        isDesc = "desc";
                    }
                }
                else if (e.ColumnIndex == 2)
                {
                    if (isDesc == "desc")
                    {
                        _bindingSource.DataSource = _fingerModel.Persons.OrderBy(item => item.LastName).ToList();
                        isDesc = "asc";
                    }
                    else
                    {
                        _bindingSource.DataSource = _fingerModel.Persons.OrderByDescending(item => item.LastName).ToList();
                        isDesc = "desc";
                    }
                }
                else if (e.ColumnIndex == 3)
                {
                    if (isDesc == "desc")
                    {
                        _bindingSource.DataSource = _fingerModel.Persons.OrderBy(item => item.FirstName).ToList();
                        isDesc = "asc";
                    }
                    else
                    {
                        _bindingSource.DataSource = _fingerModel.Persons.OrderByDescending(item => item.FirstName).ToList();
                        isDesc = "desc";
                    }
                }
            }
        }

        private void DataGridViewCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row, so clicks on headers raise no DoubleClick.
            if (e.RowIndex > -1)
                OnDoubleClick(e);
        }

        public void SelectAllRows()
        {
            foreach (var item in PeopleDataGridView.Rows)
            {
                ((DataGridViewRow)item).Selected = true;
            }
        }
    }
}
