// Stand-in for the DevExpress WinForms controls, built on System.Windows.Forms: the XtraGrid grid,
// its grid view and columns, shown through a read-only DataGridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	/// <summary>
	/// Shows the rows of its DataSource, a DataView, as its MainView lays them out. A click on the
	/// grid raises MouseDown and MouseUp with the click count (2 for a double click).
	/// </summary>
	public class GridControl : UserControl, ISupportInitialize
	{
		private GridTable pTable = new GridTable();
		private BaseViewCollection pViewCollection = new BaseViewCollection();
		private LookAndFeelSettings pLookAndFeel = new LookAndFeelSettings();
		private BaseView pMainView;
		private DataView pData;

		// The last press, to count a second one close to it in time and place as a double click.
		private int clicks;
		private int lastClickTime;
		private Point lastClickPoint;
		private MouseButtons lastClickButton;

		public GridControl()
		{
			pTable.Dock = DockStyle.Fill;
			pTable.ReadOnly = true;
			pTable.AllowUserToAddRows = false;
			pTable.AllowUserToDeleteRows = false;
			pTable.AllowUserToOrderColumns = false;
			pTable.AllowUserToResizeRows = false;
			pTable.RowHeadersVisible = false;
			pTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			pTable.MultiSelect = false;
			pTable.AutoGenerateColumns = false;
			pTable.BackgroundColor = SystemColors.Window;
			pTable.CurrentCellChanged += new EventHandler(this.table_SelectionChanged);
			pTable.SelectionChanged += new EventHandler(this.table_SelectionChanged);
			pTable.KeyHandled += new EventHandler(this.table_KeyHandled);
			pTable.Reset += new EventHandler(this.table_Reset);
			pTable.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.table_ColumnWidthChanged);
			pTable.Pressed += new MouseEventHandler(this.table_Pressed);
			pTable.Released += new MouseEventHandler(this.table_Released);
			Controls.Add(pTable);
		}

		public BaseView MainView
		{
			get { return pMainView; }
			set
			{
				pMainView = value;
				if (value != null)
				{
					if (value.GridControl != this)
						value.GridControl = this;
					if (pData != null)
						value.DataSourceChanged();
				}
			}
		}

		public BaseViewCollection ViewCollection { get { return pViewCollection; } }

		public LookAndFeelSettings LookAndFeel { get { return pLookAndFeel; } }

		/// <summary>
		/// The DataView shown. Each setting shows its rows afresh, the first one focused; later
		/// changes of the DataView are shown as they happen.
		/// </summary>
		public object DataSource
		{
			get { return pData; }
			set
			{
				if (pData != null)
					pData.ListChanged -= new ListChangedEventHandler(this.data_ListChanged);
				pData = value as DataView;
				if (pMainView != null)
					pMainView.DataSourceChanged();
				if (pData != null)
					pData.ListChanged += new ListChangedEventHandler(this.data_ListChanged);
			}
		}

		internal DataGridView Table { get { return pTable; } }

		void ISupportInitialize.BeginInit() { }

		void ISupportInitialize.EndInit() { }

		protected override void Dispose(bool disposing)
		{
			if (disposing && pData != null)
				pData.ListChanged -= new ListChangedEventHandler(this.data_ListChanged);
			base.Dispose(disposing);
		}

		private void data_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (pMainView != null)
				pMainView.DataChanged();
		}

		private void table_SelectionChanged(object sender, EventArgs e)
		{
			if (!pTable.Busy && pMainView != null)
				pMainView.TableSelectionChanged();
		}

		private void table_KeyHandled(object sender, EventArgs e)
		{
			if (pMainView != null)
				pMainView.TableSelectionChanged();
		}

		private void table_Reset(object sender, EventArgs e)
		{
			if (pMainView != null)
				pMainView.TableReset();
		}

		private void table_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if (pMainView != null)
				pMainView.TableColumnWidthChanged(e.Column);
		}

		private void table_Pressed(object sender, MouseEventArgs e)
		{
			if (pMainView != null)
				pMainView.TableSelectionChanged();
			int now = Environment.TickCount;
			Size area = SystemInformation.DoubleClickSize;
			bool second = clicks == 1 && e.Button == lastClickButton
				&& unchecked(now - lastClickTime) <= SystemInformation.DoubleClickTime
				&& Math.Abs(e.X - lastClickPoint.X) <= area.Width / 2
				&& Math.Abs(e.Y - lastClickPoint.Y) <= area.Height / 2;
			clicks = (second || e.Clicks > 1) ? 2 : 1;
			lastClickTime = now;
			lastClickPoint = e.Location;
			lastClickButton = e.Button;
			OnMouseDown(new MouseEventArgs(e.Button, clicks, e.X, e.Y, e.Delta));
		}

		private void table_Released(object sender, MouseEventArgs e)
		{
			if (pMainView != null)
				pMainView.TableSelectionChanged();
			OnMouseUp(new MouseEventArgs(e.Button, clicks, e.X, e.Y, e.Delta));
			if (clicks == 2 && pMainView != null)
				pMainView.OnDoubleClick();
		}
	}

	/// <summary>
	/// The table inside a GridControl. It is Busy while it handles a press or a release of the
	/// mouse or a key, and while it sets itself up; its selection is settled only afterwards, when
	/// it tells its grid (Pressed, Released, KeyHandled). Setting itself up loses its current cell
	/// and selection, which the grid then puts back (Reset).
	/// </summary>
	internal class GridTable : DataGridView
	{
		internal bool Busy;

		internal event MouseEventHandler Pressed;

		internal event MouseEventHandler Released;

		internal event EventHandler KeyHandled;

		internal event EventHandler Reset;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Busy = true;
			try
			{
				base.OnMouseDown(e);
			}
			finally
			{
				Busy = false;
			}
			if (Pressed != null)
				Pressed(this, e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			Busy = true;
			try
			{
				base.OnMouseUp(e);
			}
			finally
			{
				Busy = false;
			}
			if (Released != null)
				Released(this, e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			Busy = true;
			try
			{
				base.OnKeyDown(e);
			}
			finally
			{
				Busy = false;
			}
			if (KeyHandled != null)
				KeyHandled(this, EventArgs.Empty);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool processed;
			Busy = true;
			try
			{
				processed = base.ProcessDialogKey(keyData);
			}
			finally
			{
				Busy = false;
			}
			if (KeyHandled != null)
				KeyHandled(this, EventArgs.Empty);
			return processed;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			Busy = true;
			try
			{
				base.OnHandleCreated(e);
			}
			finally
			{
				Busy = false;
			}
			if (Reset != null)
				Reset(this, EventArgs.Empty);
		}

		protected override void OnBindingContextChanged(EventArgs e)
		{
			Busy = true;
			try
			{
				base.OnBindingContextChanged(e);
			}
			finally
			{
				Busy = false;
			}
			if (Reset != null)
				Reset(this, EventArgs.Empty);
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	/// <summary>
	/// A way for a GridControl to show its rows.
	/// </summary>
	public abstract class BaseView : Component, ISupportInitialize
	{
		private GridControl pGridControl;

		public event EventHandler DoubleClick;

		public string Name { get; set; }

		public GridControl GridControl
		{
			get { return pGridControl; }
			set
			{
				pGridControl = value;
				if (value != null && value.MainView == null)
					value.MainView = this;
			}
		}

		void ISupportInitialize.BeginInit() { }

		void ISupportInitialize.EndInit() { }

		// What the view does when its grid is given a DataSource, when the rows of that DataSource
		// change, when the user has moved the focus, the selection or a column's edge in the grid,
		// and when the grid's table has lost them in setting itself up.
		internal abstract void DataSourceChanged();

		internal abstract void DataChanged();

		internal abstract void TableSelectionChanged();

		internal abstract void TableReset();

		internal abstract void TableColumnWidthChanged(DataGridViewColumn column);

		internal void OnDoubleClick()
		{
			if (DoubleClick != null)
				DoubleClick(this, EventArgs.Empty);
		}
	}

	public class BaseViewCollection
	{
		private List<BaseView> views = new List<BaseView>();

		public void AddRange(BaseView[] newViews)
		{
			views.AddRange(newViews);
		}
	}

	public enum ShowButtonModeEnum
	{
		ShowAlways,
		ShowForFocusedRow,
		ShowOnlyInEditor
	}

	public class FocusedRowChangedEventArgs : EventArgs
	{
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
		{
			PrevFocusedRowHandle = prevFocusedRowHandle;
			FocusedRowHandle = focusedRowHandle;
		}

		public int PrevFocusedRowHandle { get; private set; }

		public int FocusedRowHandle { get; private set; }
	}

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum DrawFocusRectStyle
	{
		None,
		CellFocus,
		RowFocus
	}

	/// <summary>
	/// Shows the visible Columns, by VisibleIndex, for the rows of the grid's DataView, in the
	/// DataView's order. A row handle is the row's position in that DataView. One row at a time
	/// is selected, or several with OptionsSelection.MultiSelect (Ctrl and Shift clicks).
	/// </summary>
	public class GridView : BaseView
	{
		private GridColumnCollection pColumns;
		private GridColumnSortInfoCollection pSortInfo;
		private GridOptionsBehavior pOptionsBehavior = new GridOptionsBehavior();
		private GridOptionsCustomization pOptionsCustomization = new GridOptionsCustomization();
		private GridOptionsSelection pOptionsSelection;
		private GridOptionsView pOptionsView = new GridOptionsView();

		private int focusedHandle = -1;
		private List<int> selection = new List<int>();
		// The rows as the table shows them, by handle.
		private DataRow[] shownRows = new DataRow[0];
		// Set while the table is changed from here, so that its events are not taken for the user's.
		private bool syncing;

		public event FocusedRowChangedEventHandler FocusedRowChanged;

		public GridView()
		{
			pColumns = new GridColumnCollection(this);
			pSortInfo = new GridColumnSortInfoCollection(this);
			pOptionsSelection = new GridOptionsSelection(this);
			FocusRectStyle = DrawFocusRectStyle.RowFocus;
		}

		public GridColumnCollection Columns { get { return pColumns; } }

		public GridColumnSortInfoCollection SortInfo { get { return pSortInfo; } }

		public GridOptionsBehavior OptionsBehavior { get { return pOptionsBehavior; } }

		public GridOptionsCustomization OptionsCustomization { get { return pOptionsCustomization; } }

		public GridOptionsSelection OptionsSelection { get { return pOptionsSelection; } }

		public GridOptionsView OptionsView { get { return pOptionsView; } }

		public DrawFocusRectStyle FocusRectStyle { get; set; }

		public ShowButtonModeEnum ShowButtonMode { get; set; }

		/// <summary>
		/// The DataView that the grid shows.
		/// </summary>
		public object DataSource { get { return data; } }

		public int DataRowCount
		{
			get { return (data == null) ? 0 : data.Count; }
		}

		public int GetRowHandle(int dataRowIndex)
		{
			return dataRowIndex;
		}

		/// <summary>
		/// The row at that handle, or null when there is none.
		/// </summary>
		public DataRow GetDataRow(int rowHandle)
		{
			if (rowHandle < 0 || rowHandle >= DataRowCount)
				return null;
			return data[rowHandle].Row;
		}

		/// <summary>
		/// The focused row, negative when there are no rows. Setting it focuses and selects that
		/// row only; a handle of no row throws ArgumentOutOfRangeException.
		/// </summary>
		public int FocusedRowHandle
		{
			get { return focusedHandle; }
			set
			{
				if (value < 0 || value >= DataRowCount)
					throw new ArgumentOutOfRangeException("value");
				select(new int[] { value }, value);
				moveFocus(value, false);
			}
		}

		public int SelectedRowsCount
		{
			get { return selection.Count; }
		}

		/// <summary>
		/// The handles of the selected rows, in ascending order.
		/// </summary>
		public int[] GetSelectedRows()
		{
			return selection.ToArray();
		}

		/// <summary>
		/// Deletes the row at that handle from the DataView; the grid then shows the rest.
		/// </summary>
		public void DeleteRow(int rowHandle)
		{
			if (rowHandle >= 0 && rowHandle < DataRowCount)
				data.Delete(rowHandle);
		}

		internal override void DataSourceChanged()
		{
			applySort();
			fill();
			int first = (shownRows.Length > 0) ? 0 : -1;
			select((first < 0) ? new int[0] : new int[] { first }, first);
			moveFocus(first, first >= 0);
		}

		/// <summary>
		/// Shows the DataView again after a change of its rows. The focused and selected rows stay
		/// so where they are still there; the focus otherwise goes to the row now at its place.
		/// </summary>
		internal override void DataChanged()
		{
			if (table == null)
				return;
			int previous = focusedHandle;
			DataRow focusedRow = rowShown(previous);
			List<DataRow> selectedRows = new List<DataRow>();
			foreach (int handle in GetSelectedRows())
				selectedRows.Add(rowShown(handle));

			fill();
			Dictionary<DataRow, int> handles = new Dictionary<DataRow, int>();
			for (int i = 0; i < shownRows.Length; i++)
				handles[shownRows[i]] = i;
			int focus;
			if (focusedRow == null || !handles.TryGetValue(focusedRow, out focus))
				focus = Math.Min(previous, shownRows.Length - 1);
			if (focus < 0 && shownRows.Length > 0)
				focus = 0;
			List<int> selected = new List<int>();
			foreach (DataRow row in selectedRows)
			{
				int handle;
				if (row != null && handles.TryGetValue(row, out handle))
					selected.Add(handle);
			}
			if (selected.Count == 0 && focus >= 0)
				selected.Add(focus);
			select(selected, focus);
			if (focus != previous || rowShown(focus) != focusedRow)
				moveFocus(focus, true);
		}

		/// <summary>
		/// Takes the focus and the selection from the table, as the user has left them.
		/// </summary>
		internal override void TableSelectionChanged()
		{
			if (syncing)
				return;
			List<int> handles = new List<int>();
			foreach (DataGridViewRow row in table.SelectedRows)
				handles.Add(row.Index);
			handles.Sort();
			selection = handles;
			int focus = (table.CurrentCell == null) ? -1 : table.CurrentCell.RowIndex;
			if (focus != focusedHandle)
				moveFocus(focus, false);
		}

		internal override void TableReset()
		{
			select(selection, focusedHandle);
		}

		internal override void TableColumnWidthChanged(DataGridViewColumn column)
		{
			GridColumn gridColumn = column.Tag as GridColumn;
			if (!syncing && gridColumn != null)
				gridColumn.WidthFromTable(column.Width);
		}

		/// <summary>
		/// Shows a change of a column: a new width at once, anything else by showing the rows again.
		/// </summary>
		internal void ColumnChanged(GridColumn column, bool widthOnly)
		{
			if (table == null)
				return;
			if (!widthOnly)
			{
				if (data != null)
					DataChanged();
				return;
			}
			foreach (DataGridViewColumn tableColumn in table.Columns)
			{
				if (tableColumn.Tag == column)
				{
					syncing = true;
					tableColumn.Width = Math.Max(column.Width, tableColumn.MinimumWidth);
					syncing = false;
				}
			}
		}

		internal void SortChanged()
		{
			if (data != null)
				applySort();
		}

		internal void MultiSelectChanged()
		{
			if (table == null)
				return;
			syncing = true;
			table.MultiSelect = pOptionsSelection.MultiSelect;
			syncing = false;
			if (!pOptionsSelection.MultiSelect && selection.Count > 1)
				select(new int[] { focusedHandle }, focusedHandle);
			else
				select(selection, focusedHandle);
		}

		private DataView data
		{
			get { return (GridControl == null) ? null : GridControl.DataSource as DataView; }
		}

		private DataGridView table
		{
			get { return (GridControl == null) ? null : GridControl.Table; }
		}

		private DataRow rowShown(int handle)
		{
			return (handle >= 0 && handle < shownRows.Length) ? shownRows[handle] : null;
		}

		/// <summary>
		/// Sorts the DataView itself by the SortInfo columns, so that row handles stay positions in it.
		/// </summary>
		private void applySort()
		{
			DataView view = data;
			if (view == null || pSortInfo.Count == 0)
				return;
			List<string> keys = new List<string>();
			foreach (GridColumnSortInfo info in pSortInfo.Items)
			{
				if (view.Table.Columns.Contains(info.Column.FieldName))
					keys.Add("[" + info.Column.FieldName + "] ASC");
			}
			string sort = string.Join(", ", keys.ToArray());
			if (keys.Count > 0 && view.Sort != sort)
				view.Sort = sort;
		}

		/// <summary>
		/// Fills the table afresh with the shown columns and the DataView's rows.
		/// </summary>
		private void fill()
		{
			DataView view = data;
			DataGridView grid = table;
			if (grid == null)
				return;
			List<GridColumn> columns = pColumns.Shown();
			syncing = true;
			try
			{
				grid.Rows.Clear();
				grid.Columns.Clear();
				grid.MultiSelect = pOptionsSelection.MultiSelect;
				foreach (GridColumn column in columns)
					grid.Columns.Add(column.CreateTableColumn());
				shownRows = new DataRow[(view == null) ? 0 : view.Count];
				for (int i = 0; i < shownRows.Length; i++)
				{
					DataRowView row = view[i];
					shownRows[i] = row.Row;
					if (columns.Count == 0)
						continue;
					object[] values = new object[columns.Count];
					for (int j = 0; j < columns.Count; j++)
					{
						if (view.Table.Columns.Contains(columns[j].FieldName))
							values[j] = row[columns[j].FieldName];
					}
					grid.Rows.Add(values);
				}
			}
			finally
			{
				syncing = false;
			}
		}

		/// <summary>
		/// Selects those rows only and puts the table's current cell on the focused one.
		/// </summary>
		private void select(IList<int> handles, int focus)
		{
			selection = handles.Where(h => h >= 0 && h < shownRows.Length).Distinct().OrderBy(h => h).ToList();
			DataGridView grid = table;
			if (grid == null)
				return;
			syncing = true;
			try
			{
				grid.ClearSelection();
				if (focus >= 0 && focus < grid.Rows.Count)
					grid.CurrentCell = grid.Rows[focus].Cells[0];
				else
					grid.CurrentCell = null;
				foreach (int handle in handles)
				{
					if (handle >= 0 && handle < grid.Rows.Count)
						grid.Rows[handle].Selected = true;
				}
			}
			finally
			{
				syncing = false;
			}
		}

		private void moveFocus(int handle, bool always)
		{
			int previous = focusedHandle;
			focusedHandle = handle;
			if ((always || previous != handle) && FocusedRowChanged != null)
				FocusedRowChanged(this, new FocusedRowChangedEventArgs(previous, handle));
		}
	}

	public class GridOptionsBehavior
	{
		public bool Editable { get; set; }
	}

	public class GridOptionsCustomization
	{
		public bool AllowColumnMoving { get; set; }

		public bool AllowFilter { get; set; }

		public bool AllowGroup { get; set; }
	}

	public class GridOptionsSelection
	{
		private GridView pOwner;
		private bool pMultiSelect;

		internal GridOptionsSelection(GridView owner)
		{
			pOwner = owner;
		}

		/// <summary>
		/// Whether the user may select several rows; else one at a time.
		/// </summary>
		public bool MultiSelect
		{
			get { return pMultiSelect; }
			set
			{
				pMultiSelect = value;
				pOwner.MultiSelectChanged();
			}
		}

		public bool EnableAppearanceFocusedCell { get; set; }
	}

	public class GridOptionsView
	{
		public bool ShowGroupPanel { get; set; }

		public bool ShowHorzLines { get; set; }

		public bool ShowIndicator { get; set; }

		public bool ShowVertLines { get; set; }
	}
}

namespace DevExpress.XtraGrid.Columns
{
	/// <summary>
	/// A column of a GridView: the DataView field it shows (FieldName) under its Caption. Shown
	/// while Visible, ordered by VisibleIndex (columns with none come last, in the order added).
	/// </summary>
	public class GridColumn : Component
	{
		private string pCaption = "";
		private string pFieldName = "";
		private bool pVisible = true;
		private int pVisibleIndex = -1;
		private int pWidth = 75;
		private int pMinWidth = 20;

		internal GridView View;

		public string Name { get; set; }

		public string Caption
		{
			get { return pCaption; }
			set
			{
				pCaption = (value == null) ? "" : value;
				changed(false);
			}
		}

		public string FieldName
		{
			get { return pFieldName; }
			set
			{
				pFieldName = (value == null) ? "" : value;
				changed(false);
			}
		}

		public bool Visible
		{
			get { return pVisible; }
			set
			{
				pVisible = value;
				changed(false);
			}
		}

		public int VisibleIndex
		{
			get { return pVisibleIndex; }
			set
			{
				pVisibleIndex = value;
				changed(false);
			}
		}

		public int Width
		{
			get { return pWidth; }
			set
			{
				pWidth = value;
				changed(true);
			}
		}

		public int MinWidth
		{
			get { return pMinWidth; }
			set
			{
				pMinWidth = value;
				changed(false);
			}
		}

		internal void WidthFromTable(int width)
		{
			pWidth = width;
		}

		internal DataGridViewColumn CreateTableColumn()
		{
			DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
			column.Name = pFieldName;
			column.HeaderText = (pCaption.Length > 0) ? pCaption : pFieldName;
			column.MinimumWidth = Math.Max(pMinWidth, 2);
			column.Width = Math.Max(pWidth, column.MinimumWidth);
			column.SortMode = DataGridViewColumnSortMode.NotSortable;
			column.ReadOnly = true;
			column.Tag = this;
			return column;
		}

		private void changed(bool widthOnly)
		{
			if (View != null)
				View.ColumnChanged(this, widthOnly);
		}
	}

	public class GridColumnCollection
	{
		private GridView pOwner;
		private List<GridColumn> columns = new List<GridColumn>();

		internal GridColumnCollection(GridView owner)
		{
			pOwner = owner;
		}

		public void AddRange(GridColumn[] newColumns)
		{
			foreach (GridColumn column in newColumns)
			{
				column.View = pOwner;
				columns.Add(column);
			}
			pOwner.ColumnChanged(null, false);
		}

		/// <summary>
		/// The visible columns in the order shown.
		/// </summary>
		internal List<GridColumn> Shown()
		{
			return columns.Where(c => c.Visible).OrderBy(c => (c.VisibleIndex < 0) ? int.MaxValue : c.VisibleIndex).ToList();
		}
	}

	public class GridColumnSortInfo
	{
		public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
		{
			Column = column;
			SortOrder = sortOrder;
		}

		internal GridColumn Column { get; private set; }

		internal ColumnSortOrder SortOrder { get; private set; }
	}

	public class GridColumnSortInfoCollection
	{
		private GridView pOwner;
		private List<GridColumnSortInfo> items = new List<GridColumnSortInfo>();

		internal GridColumnSortInfoCollection(GridView owner)
		{
			pOwner = owner;
		}

		public void AddRange(GridColumnSortInfo[] sortInfos)
		{
			items.AddRange(sortInfos);
			pOwner.SortChanged();
		}

		internal int Count { get { return items.Count; } }

		internal List<GridColumnSortInfo> Items { get { return items; } }
	}
}
