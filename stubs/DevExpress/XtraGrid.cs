// Stand-in for DevExpress XtraGrid (not served here, and not running on Mono), on System.Windows.Forms'
// DataGridView: only the members that StatisticControl uses.
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
   /// <summary>
   /// Shows the bound records in the columns of its main view. Rows are selected by their headers, so the
   /// current cell, which the grid moves when it is bound or a record leaves it, selects no row.
   /// </summary>
   public class GridControl : DataGridView
   {
      public GridControl()
      {
         AutoGenerateColumns = false;
         AllowUserToAddRows = false;
         ReadOnly = true;
         SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
      }

      public BaseView MainView { get; set; }
      public object MenuManager { get; set; }
      public List<BaseView> ViewCollection { get; } = new List<BaseView>();
   }
}

namespace DevExpress.XtraGrid.Columns
{
   public class GridColumn
   {
      public string Name { get; set; }
      public string FieldName { get; set; }
      public FormatInfo DisplayFormat { get; } = new FormatInfo();
      public bool Visible { get; set; }
      public int VisibleIndex { get; set; }
      public int Width { get; set; }
      public int MinWidth { get; set; }
   }
}

namespace DevExpress.XtraGrid.Views.Base
{
   public class BaseView { }
}

namespace DevExpress.XtraGrid.Views.Grid
{
   public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

   public class GridOptionsSelection
   {
      public bool MultiSelect { get; set; }
      public GridMultiSelectMode MultiSelectMode { get; set; }
   }

   /// <summary>
   /// A row handle is the row's index in the grid. Calls from another thread run on the grid's thread.
   /// </summary>
   public class GridView : BaseView, ISupportInitialize
   {
      private GridControl m_grid;

      public string Name { get; set; }
      public List<GridColumn> Columns { get; } = new List<GridColumn>();
      public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

      public event SelectionChangedEventHandler SelectionChanged;

      public GridControl GridControl
      {
         get => m_grid;
         set
         {
            m_grid = value;
            // A grid that has left the screen, being disposed, raises no change.
            m_grid.SelectionChanged += (s, e) =>
            {
               if (m_grid.IsHandleCreated)
                  SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            };
         }
      }

      public int RowCount => Ui(() => m_grid.Rows.Count);

      public int[] GetSelectedRows() => Ui(() => m_grid.SelectedRows.Cast<DataGridViewRow>().Select(x => x.Index).OrderBy(x => x).ToArray());

      public void SelectRow(int rowHandle) => Ui(() => m_grid.Rows[rowHandle].Selected = true);

      public void UnselectRow(int rowHandle) => Ui(() => m_grid.Rows[rowHandle].Selected = false);

      public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;

      public object GetRow(int rowHandle) => Ui(() => m_grid.Rows[rowHandle].DataBoundItem);

      public object GetRowCellValue(int rowHandle, string fieldName)
      {
         object row = GetRow(rowHandle);
         return TypeDescriptor.GetProperties(row)[fieldName].GetValue(row);
      }

      public void RefreshData() => Ui(() => { m_grid.Refresh(); return 0; });

      /// <summary>
      /// Removes the selected records from the bound list.
      /// </summary>
      public void DeleteSelectedRows() => Ui(() =>
      {
         IList list = (IList)m_grid.DataSource;
         GetSelectedRows().Select(GetRow).ToList().ForEach(list.Remove);
         return 0;
      });

      /// <summary>
      /// RowsInfo lists the rows on screen.
      /// </summary>
      public GridViewInfo GetViewInfo() => Ui(() => new GridViewInfo
      {
         RowsInfo = Enumerable.Range(m_grid.FirstDisplayedScrollingRowIndex, m_grid.DisplayedRowCount(true)).Select(x => new GridRowInfo { RowHandle = x }).ToList()
      });

      public void BeginInit() { }

      /// <summary>
      /// Gives the grid a column for each visible column, in VisibleIndex order, with its display format.
      /// </summary>
      public void EndInit()
      {
         m_grid.MultiSelect = OptionsSelection.MultiSelect;
         foreach (GridColumn column in Columns.Where(x => x.Visible).OrderBy(x => x.VisibleIndex))
         {
            m_grid.Columns.Add(new DataGridViewTextBoxColumn
            {
               Name = column.Name,
               DataPropertyName = column.FieldName,
               HeaderText = column.FieldName,
               Width = column.Width,
               MinimumWidth = column.MinWidth,
               DefaultCellStyle = { Format = column.DisplayFormat.FormatString }
            });
         }
      }

      private T Ui<T>(Func<T> function) => m_grid.InvokeRequired ? (T)m_grid.Invoke(function) : function();
   }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
   public class GridRowInfo
   {
      public int RowHandle { get; set; }
   }

   public class GridViewInfo
   {
      public List<GridRowInfo> RowsInfo { get; set; }
   }
}
