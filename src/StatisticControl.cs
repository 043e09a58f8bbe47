/*
 * Shows the log of scanned marking codes in a check-box multi-select grid and offers three ways to
 * select rows: by scanner, by picking a product in the toolbar combo box, or by hand. Selected
 * rows can be deleted or exported to CSV files. AttachHonestSign must run before Initialize,
 * because Initialize reads the record collection and the project's tables through the two fields
 * it sets. Initialize subscribes to the serial scanner's barcode event, and Deinitialize
 * unsubscribes it. The selected-row counter is refreshed on every selection change.
 */
using BSCOMScanner;
using BSLogs;
using Common;
using DevExpress.Data;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace HonestSign.Controls
{
   public class StatisticControl : XtraUserControl, IBaseControl, IHonestSign
   {
      /// <summary>
      /// Source of the grid's rows; its MarkingLogRecordCollection.Items becomes the binding
      /// source's data in Initialize.
      /// </summary>
      private HonestSign m_honestSign;
      /// <summary>
      /// Project whose DataSet supplies the ProductTypes, Products and HonestSignCodes tables that
      /// fill the combo box and drive selection by product.
      /// </summary>
      private Project m_project;
      /// <summary>
      /// Stays null when construction fails in Initialize, which is why Deinitialize checks it
      /// before unsubscribing.
      /// </summary>
      private BSCOMScanner.BSCOMScanner m_scanner;

      public StatisticControl()
      {
         InitializeComponent();
      }

      public void AttachHonestSign(HonestSign honestSign, Project project)
      {
         m_honestSign = honestSign;
         m_project = project;
      }

      /// <summary>
      /// Only detaches the barcode handler; the scanner object itself is left as is.
      /// </summary>
      public void Deinitialize()
      {
         if (m_scanner != null)
            m_scanner.OnReadBarcode -= scanner_OnReadBarcode;
      }

      public void Initialize()
      {
         labelControl.Text = "Выбранно 0 записей";

         gridView.SelectionChanged += GridView_SelectionChanged;

         // The port name comes from the current user's registry; "COM0" is used when the value is
         // missing.
         string port = (string)Registry.GetValue("HKEY_CURRENT_USER\\BRALEZA\\SPD", "CurrentBSScannerSerialPort", "COM0");

         // A scanner that fails to open is only logged, so the control still works without barcode
         // input.
         try
         {
            m_scanner = new BSCOMScanner.BSCOMScanner(port);
            m_scanner.OnReadBarcode += scanner_OnReadBarcode;
            Logger.Trace($"BSCOMScanner start. COM {port}");
         }
         catch (Exception er)
         {
            Logger.Error(er);
         }

         // Binding the collection directly means grid deletions remove items from that same
         // collection.
         bindingSource.DataSource = m_honestSign.MarkingLogRecordCollection.Items;
         gridView.RefreshData();

         repositoryItemComboBox1.Items.Clear();

         // Builds one combo entry per product that has at least one code. For each product type,
         // its products (matched by IdProductType) are checked for an SPHonestSignCodesField
         // value. HonestSignCodes rows with that HonestSignId are then counted. For example, type
         // "A", product "B" and 3 matching codes give the caption "A - B - кодов 3".
         DataRow[] productTypes = m_project.DataSet.Tables["ProductTypes"].Rows.OfType<DataRow>().ToArray();
         for (int i = 0; i < productTypes.Length; i++)
         {
            DataRow productType = productTypes[i];
            m_project.DataSet.Tables["Products"].Rows.OfType<DataRow>().Where(y => (int)y["IdProductType"] == (int)productType["Id"]).ToList().ForEach(product =>
             {
                if (product.Table.Columns.Contains("SPHonestSignCodesField"))
                {
                   int id = Convert.ToInt32(product["SPHonestSignCodesField"]);
                   if (m_project.DataSet.Tables.Contains("HonestSignCodes") && m_project.DataSet.Tables["HonestSignCodes"].Rows.Count > 0)
                   {
                      List<DataRow> rows = m_project.DataSet.Tables["HonestSignCodes"].Rows.OfType<DataRow>().Where(x => (int)x["HonestSignId"] == id).ToList();
                      if (rows != null && rows.Count > 0)
                      {
                         repositoryItemComboBox1.Items.Add(new ComboBoxItem((string)productType["Name"], (string)product["Name"], rows.Count, id));
                      }
                   }
                }
             });
         }

         // Subscribed after the items are filled, so filling the list does not trigger selection.
         repositoryItemComboBox1.SelectedIndexChanged += RepositoryItemComboBox1_SelectedIndexChanged;
      }

      /// <summary>
      /// Replaces the current grid selection with every row whose Code contains one of the chosen
      /// product's codes. The product's codes are the HonestSignCodes rows whose HonestSignId
      /// matches the item's TableReference. Each check scans all grid rows, so the cost is codes
      /// times rows.
      /// </summary>
      private void RepositoryItemComboBox1_SelectedIndexChanged(object sender, EventArgs e)
      {
         try
         {
            ComboBoxEdit comboBoxEdit = (ComboBoxEdit)sender;
            ComboBoxItem comboBoxItem = (ComboBoxItem)comboBoxEdit.Properties.Items[comboBoxEdit.SelectedIndex];

            List<DataRow> rows = m_project.DataSet.Tables["HonestSignCodes"].Rows.OfType<DataRow>().Where(x => (int)x["HonestSignId"] == comboBoxItem.TableReference).ToList();

            // Clears the old selection first, so only matches for the newly chosen product stay
            // checked.
            gridView.GetSelectedRows().ForEach(x => gridView.UnselectRow(x));
            rows.ForEach(x =>
            {
               // The code text is read from column index 1 of the HonestSignCodes row, not by
               // column name.
               string code = (string)x[1];
               // A leading character with code 232 is dropped from both the stored code and the
               // grid value, so the containment test compares them without it.
               if (code[0] == 232)
               {
                  code = code.Substring(1, code.Length - 1);
               }
               for (int i = 0; i < gridView.RowCount; i++)
               {
                  string rowCode = (string)gridView.GetRowCellValue(i, "Code");
                  if (rowCode[0] == 232)
                  {
                     rowCode = rowCode.Substring(1, rowCode.Length - 1);
                  }
                  // A substring match is used, so a grid value that holds extra characters around
                  // the code is still selected.
                  if (rowCode.Contains(code))
                  {
                     gridView.SelectRow(i);
                  }
               }
            });
         }
         catch (Exception er)
         {
            Logger.Error(er);
            XtraMessageBox.Show(this, er.Message, Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Selects only the first data row among the grid's current row view infos whose Code
      /// contains the scanned text. It then stops, and earlier selections are kept rather than
      /// cleared.
      /// </summary>
      private void scanner_OnReadBarcode(string barcode)
      {
         foreach (GridRowInfo row in ((GridViewInfo)gridView.GetViewInfo()).RowsInfo)
         {
            int index = row.RowHandle;

            // RowsInfo can also hold group or other non-data rows, so only data rows are cast to
            // MarkingLogRecord.
            if (gridView.IsDataRow(index))
            {
               MarkingLogRecord markingLogRecord = (MarkingLogRecord)gridView.GetRow(index);

               if (markingLogRecord.Code.Contains(barcode))
               {
                  gridView.SelectRow(index);
                  break;
               }
            }
         }
      }

      private void GridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
         // Goes through Invoke so the label is updated on the thread that owns it.
         labelControl.Invoke(new Action(() =>
         {
            labelControl.Text = $"Выбранно {gridView.GetSelectedRows().Length} записей";
         }));
      }

      /// <summary>
      /// Warns and stops on an empty selection, asks for confirmation, then lets the grid delete
      /// the selected rows from the bound collection. Failures are logged and shown.
      /// </summary>
      private void bttnRemoveSelected_ItemClick(object sender, ItemClickEventArgs e)
      {
         int[] rows = gridView.GetSelectedRows();
         if (rows.Length == 0)
         {
            XtraMessageBox.Show(this, "Нет выбранных записей", Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            return;
         }

         if (XtraMessageBox.Show(this, "Удалить выбранные записи?", Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            return;

         try
         {
            gridView.DeleteSelectedRows();
         }
         catch (Exception er)
         {
            Logger.Error(er);
            XtraMessageBox.Show(this, er.Message, Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Exports the selected rows' codes to CSV files in a chosen folder, one file per GTIN and
      /// weight-flag pair. Each file name is built from the GTIN, "весовой" or "штучный", and the
      /// first record's timestamp in that group.
      /// </summary>
      private void bttnSaveSelected_ItemClick(object sender, ItemClickEventArgs e)
      {
         int[] rows = gridView.GetSelectedRows();
         if (rows.Length == 0)
         {
            XtraMessageBox.Show(this, "Нет выбранных записей", Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            return;
         }

         if (XtraMessageBox.Show(this, "Сохранить выбранные записи?", Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            return;

         folderBrowserDialog.ShowNewFolderButton = true;
         if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
         {
            List<MarkingLogRecord> records = new List<MarkingLogRecord>();

            // Records are collected before sorting, because the sort below must not change the
            // grid's own order.
            foreach (int row in rows)
            {
               MarkingLogRecord markingLogRecord = (MarkingLogRecord)gridView.GetRow(row);
               records.Add(markingLogRecord);
            }

            // Sorting by GTIN and then by the weight flag keeps each product's records together, so
            // a new file starts only when GTIN or the weight flag changes from the previous record.
            records = records.OrderBy(x => x.GTIN).ThenBy(x => x.IsWeight).ToList();

            string gtin = string.Empty;
            bool isWeight = false;
            string filePath = string.Empty;

            try
            {
               foreach (MarkingLogRecord record in records)
               {
                  // For example, records (G1,false), (G1,true), (G2,false) give three files, since
                  // each pair differs from the one before it.
                  if (gtin != record.GTIN || isWeight != record.IsWeight)
                  {
                     gtin = record.GTIN;
                     isWeight = record.IsWeight;
                     string sIsWeight = record.IsWeight ? "весовой" : "штучный";
                     string fileName = $"{record.GTIN}_{sIsWeight}_{record.DateTime.ToString("ddMMyyyyHHmmss")}.csv";

                     filePath = System.IO.Path.Combine(folderBrowserDialog.SelectedPath, fileName);
                  }

                  // Each line reopens the file in Append mode. A file that already exists under
                  // the same name is extended rather than overwritten.
                  using (FileStream fileStream = new FileStream(filePath, FileMode.Append, FileAccess.Write))
                  {
                     using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
                     {
                        writer.WriteLine(EscapeString(record.Code));
                     }
                  }
               }

               XtraMessageBox.Show(this, "Завершено успешно!", Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception er)
            {
               Logger.Error(er);
               XtraMessageBox.Show(this, er.Message, Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
         }
      }

      /// <summary>
      /// Turns a code into one quoted CSV field. CR and LF are removed, and each double quote is
      /// doubled. For example, ab"c becomes "ab""c", and an empty input gives "" (two quote
      /// characters).
      /// </summary>
      private string EscapeString(string input)
      {
         string text = input.Replace("\r", string.Empty).Replace("\n", string.Empty);
         StringBuilder sb = new StringBuilder();

         if (text.Length > 0)
         {
            foreach (var ch in text)
            {
               if (ch == '"')
               {
                  sb.Append("\"");
                  sb.Append(ch);
               }
               else
               {
                  sb.Append(ch);
               }
            }
         }

         return "\"" + sb + "\"";
      }

      /// <summary>
      /// Disposes the designer container, which owns the binding source and bar manager created
      /// with it.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      private IContainer components;
      private DevExpress.XtraLayout.LayoutControl layoutControl1;
      private DevExpress.XtraLayout.LayoutControlGroup Root;
      private BarManager barManager;
      private Bar bar2;
      private Bar bar3;
      private BarDockControl barDockControlTop;
      private BarDockControl barDockControlBottom;
      private BarDockControl barDockControlLeft;
      private BarDockControl barDockControlRight;
      private DevExpress.XtraGrid.GridControl gridControl;
      private GridView gridView;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
      private System.Windows.Forms.BindingSource bindingSource;
      private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
      private LabelControl labelControl;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
      private BarButtonItem bttnRemoveSelected;
      private BarButtonItem bttnSaveSelected;
      private DevExpress.XtraGrid.Columns.GridColumn colDateTime;
      private DevExpress.XtraGrid.Columns.GridColumn colDateTimeTicks;
      private DevExpress.XtraGrid.Columns.GridColumn colCode;
      private DevExpress.XtraGrid.Columns.GridColumn colCodeBase64;
      private DevExpress.XtraGrid.Columns.GridColumn colSequenceNumber;
      private DevExpress.XtraGrid.Columns.GridColumn colGTIN;
      private DevExpress.XtraGrid.Columns.GridColumn colIsWeight;
      private BarEditItem barEditItem1;
      private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;

      /// <summary>
      /// Builds the layout: a grid bound through bindingSource (typed as MarkingLogRecord) with
      /// check-box multi-select, and a status label below it. It also builds a top bar with the
      /// product combo box and the remove and save buttons, whose clicks are wired to the handlers
      /// above.
      /// </summary>
      private void InitializeComponent()
      {
         components = new Container();
         ComponentResourceManager resources = new ComponentResourceManager(typeof(StatisticControl));
         layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
         labelControl = new LabelControl();
         gridControl = new DevExpress.XtraGrid.GridControl();
         bindingSource = new System.Windows.Forms.BindingSource(components);
         gridView = new GridView();
         colDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
         colDateTimeTicks = new DevExpress.XtraGrid.Columns.GridColumn();
         colCode = new DevExpress.XtraGrid.Columns.GridColumn();
         colCodeBase64 = new DevExpress.XtraGrid.Columns.GridColumn();
         colSequenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
         colGTIN = new DevExpress.XtraGrid.Columns.GridColumn();
         colIsWeight = new DevExpress.XtraGrid.Columns.GridColumn();
         barManager = new BarManager(components);
         bar2 = new Bar();
         bttnRemoveSelected = new BarButtonItem();
         bttnSaveSelected = new BarButtonItem();
         bar3 = new Bar();
         barDockControlTop = new BarDockControl();
         barDockControlBottom = new BarDockControl();
         barDockControlLeft = new BarDockControl();
         barDockControlRight = new BarDockControl();
         Root = new DevExpress.XtraLayout.LayoutControlGroup();
         layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
         layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
         folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
         barEditItem1 = new BarEditItem();
         repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
         ((ISupportInitialize)layoutControl1).BeginInit();
         layoutControl1.SuspendLayout();
         ((ISupportInitialize)gridControl).BeginInit();
         ((ISupportInitialize)bindingSource).BeginInit();
         ((ISupportInitialize)gridView).BeginInit();
         ((ISupportInitialize)barManager).BeginInit();
         ((ISupportInitialize)Root).BeginInit();
         ((ISupportInitialize)layoutControlItem1).BeginInit();
         ((ISupportInitialize)layoutControlItem2).BeginInit();
         ((ISupportInitialize)repositoryItemComboBox1).BeginInit();
         SuspendLayout();
         // 
         // layoutControl1
         // 
         layoutControl1.Controls.Add(labelControl);
         layoutControl1.Controls.Add(gridControl);
         layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
         layoutControl1.Location = new System.Drawing.Point(0, 46);
         layoutControl1.Name = "layoutControl1";
         layoutControl1.Root = Root;
         layoutControl1.Size = new System.Drawing.Size(1746, 892);
         layoutControl1.TabIndex = 0;
         layoutControl1.Text = "layoutControl1";
         // 
         // labelControl
         // 
         labelControl.Location = new System.Drawing.Point(12, 855);
         labelControl.Name = "labelControl";
         labelControl.Size = new System.Drawing.Size(122, 25);
         labelControl.StyleController = layoutControl1;
         labelControl.TabIndex = 5;
         labelControl.Text = "labelControl1";
         // 
         // gridControl
         // 
         gridControl.DataSource = bindingSource;
         gridControl.Location = new System.Drawing.Point(12, 12);
         gridControl.MainView = gridView;
         gridControl.MenuManager = barManager;
         gridControl.Name = "gridControl";
         gridControl.Size = new System.Drawing.Size(1722, 839);
         gridControl.TabIndex = 4;
         gridControl.ViewCollection.AddRange(new BaseView[] { gridView });
         // 
         // bindingSource
         // 
         bindingSource.DataSource = typeof(MarkingLogRecord);
         // 
         // gridView
         // 
         gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colDateTime, colDateTimeTicks, colCode, colCodeBase64, colSequenceNumber, colGTIN, colIsWeight });
         gridView.GridControl = gridControl;
         gridView.Name = "gridView";
         gridView.OptionsSelection.MultiSelect = true;
         gridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
         // 
         // colDateTime
         // 
         colDateTime.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
         colDateTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
         colDateTime.FieldName = "DateTime";
         colDateTime.MinWidth = 40;
         colDateTime.Name = "colDateTime";
         colDateTime.Visible = true;
         colDateTime.VisibleIndex = 1;
         colDateTime.Width = 150;
         // 
         // colDateTimeTicks
         // 
         colDateTimeTicks.FieldName = "DateTimeTicks";
         colDateTimeTicks.MinWidth = 40;
         colDateTimeTicks.Name = "colDateTimeTicks";
         colDateTimeTicks.Width = 150;
         // 
         // colCode
         // 
         colCode.FieldName = "Code";
         colCode.MinWidth = 40;
         colCode.Name = "colCode";
         colCode.Visible = true;
         colCode.VisibleIndex = 2;
         colCode.Width = 150;
         // 
         // colCodeBase64
         // 
         colCodeBase64.FieldName = "CodeBase64";
         colCodeBase64.MinWidth = 40;
         colCodeBase64.Name = "colCodeBase64";
         colCodeBase64.Width = 150;
         // 
         // colSequenceNumber
         // 
         colSequenceNumber.FieldName = "SequenceNumber";
         colSequenceNumber.MinWidth = 40;
         colSequenceNumber.Name = "colSequenceNumber";
         colSequenceNumber.Visible = true;
         colSequenceNumber.VisibleIndex = 3;
         colSequenceNumber.Width = 150;
         // 
         // colGTIN
         // 
         colGTIN.FieldName = "GTIN";
         colGTIN.MinWidth = 40;
         colGTIN.Name = "colGTIN";
         colGTIN.Visible = true;
         colGTIN.VisibleIndex = 4;
         colGTIN.Width = 150;
         // 
         // colIsWeight
         // 
         colIsWeight.FieldName = "IsWeight";
         colIsWeight.MinWidth = 40;
         colIsWeight.Name = "colIsWeight";
         colIsWeight.Visible = true;
         colIsWeight.VisibleIndex = 5;
         colIsWeight.Width = 150;
         // 
         // barManager
         // 
         barManager.Bars.AddRange(new Bar[] { bar2, bar3 });
         barManager.DockControls.Add(barDockControlTop);
         barManager.DockControls.Add(barDockControlBottom);
         barManager.DockControls.Add(barDockControlLeft);
         barManager.DockControls.Add(barDockControlRight);
         barManager.Form = this;
         barManager.Items.AddRange(new BarItem[] { bttnRemoveSelected, bttnSaveSelected, barEditItem1 });
         barManager.MainMenu = bar2;
         barManager.MaxItemId = 3;
         barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemComboBox1 });
         barManager.StatusBar = bar3;
         // 
         // bar2
         // 
         bar2.BarName = "Main menu";
         bar2.DockCol = 0;
         bar2.DockRow = 0;
         bar2.DockStyle = BarDockStyle.Top;
         bar2.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(BarLinkUserDefines.Width, barEditItem1, "", false, true, true, 244),
            new LinkPersistInfo(bttnRemoveSelected),
            new LinkPersistInfo(bttnSaveSelected) });
         bar2.OptionsBar.MultiLine = true;
         bar2.OptionsBar.UseWholeRow = true;
         bar2.Text = "Main menu";
         // 
         // bttnRemoveSelected
         // 
         bttnRemoveSelected.Caption = "Удалить выбранные";
         bttnRemoveSelected.Id = 0;
         bttnRemoveSelected.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bttnRemoveSelected.ImageOptions.SvgImage");
         bttnRemoveSelected.Name = "bttnRemoveSelected";
         bttnRemoveSelected.PaintStyle = BarItemPaintStyle.CaptionGlyph;
         bttnRemoveSelected.ItemClick += new ItemClickEventHandler(bttnRemoveSelected_ItemClick);
         // 
         // bttnSaveSelected
         // 
         bttnSaveSelected.Caption = "Сохранить выбранные в файл .csv";
         bttnSaveSelected.Id = 1;
         bttnSaveSelected.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("bttnSaveSelected.ImageOptions.SvgImage");
         bttnSaveSelected.Name = "bttnSaveSelected";
         bttnSaveSelected.PaintStyle = BarItemPaintStyle.CaptionGlyph;
         bttnSaveSelected.ItemClick += new ItemClickEventHandler(bttnSaveSelected_ItemClick);
         // 
         // bar3
         // 
         bar3.BarName = "Status bar";
         bar3.CanDockStyle = BarCanDockStyle.Bottom;
         bar3.DockCol = 0;
         bar3.DockRow = 0;
         bar3.DockStyle = BarDockStyle.Bottom;
         bar3.OptionsBar.AllowQuickCustomization = false;
         bar3.OptionsBar.DrawDragBorder = false;
         bar3.OptionsBar.UseWholeRow = true;
         bar3.Text = "Status bar";
         // 
         // barDockControlTop
         // 
         barDockControlTop.CausesValidation = false;
         barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
         barDockControlTop.Location = new System.Drawing.Point(0, 0);
         barDockControlTop.Manager = barManager;
         barDockControlTop.Size = new System.Drawing.Size(1746, 46);
         // 
         // barDockControlBottom
         // 
         barDockControlBottom.CausesValidation = false;
         barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
         barDockControlBottom.Location = new System.Drawing.Point(0, 938);
         barDockControlBottom.Manager = barManager;
         barDockControlBottom.Size = new System.Drawing.Size(1746, 22);
         // 
         // barDockControlLeft
         // 
         barDockControlLeft.CausesValidation = false;
         barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
         barDockControlLeft.Location = new System.Drawing.Point(0, 46);
         barDockControlLeft.Manager = barManager;
         barDockControlLeft.Size = new System.Drawing.Size(0, 892);
         // 
         // barDockControlRight
         // 
         barDockControlRight.CausesValidation = false;
         barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
         barDockControlRight.Location = new System.Drawing.Point(1746, 46);
         barDockControlRight.Manager = barManager;
         barDockControlRight.Size = new System.Drawing.Size(0, 892);
         // 
         // Root
         // 
         Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
         Root.GroupBordersVisible = false;
         Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2 });
         Root.Name = "Root";
         Root.Size = new System.Drawing.Size(1746, 892);
         Root.TextVisible = false;
         // 
         // layoutControlItem1
         // 
         layoutControlItem1.Control = gridControl;
         layoutControlItem1.Location = new System.Drawing.Point(0, 0);
         layoutControlItem1.Name = "layoutControlItem1";
         layoutControlItem1.Size = new System.Drawing.Size(1726, 843);
         layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
         layoutControlItem1.TextVisible = false;
         // 
         // layoutControlItem2
         // 
         layoutControlItem2.Control = labelControl;
         layoutControlItem2.Location = new System.Drawing.Point(0, 843);
         layoutControlItem2.Name = "layoutControlItem2";
         layoutControlItem2.Size = new System.Drawing.Size(1726, 29);
         layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
         layoutControlItem2.TextVisible = false;
         // 
         // barEditItem1
         // 
         barEditItem1.Caption = "Номенклатура";
         barEditItem1.Edit = repositoryItemComboBox1;
         barEditItem1.Id = 2;
         barEditItem1.Name = "barEditItem1";
         barEditItem1.PaintStyle = BarItemPaintStyle.CaptionGlyph;
         // 
         // repositoryItemComboBox1
         // 
         repositoryItemComboBox1.AutoHeight = false;
         repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
         repositoryItemComboBox1.Name = "repositoryItemComboBox1";
         // 
         // StatisticControl
         // 
         AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
         AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         Controls.Add(layoutControl1);
         Controls.Add(barDockControlLeft);
         Controls.Add(barDockControlRight);
         Controls.Add(barDockControlBottom);
         Controls.Add(barDockControlTop);
         Name = "StatisticByProjectControl";
         Size = new System.Drawing.Size(1746, 960);
         ((ISupportInitialize)layoutControl1).EndInit();
         layoutControl1.ResumeLayout(false);
         ((ISupportInitialize)gridControl).EndInit();
         ((ISupportInitialize)bindingSource).EndInit();
         ((ISupportInitialize)gridView).EndInit();
         ((ISupportInitialize)barManager).EndInit();
         ((ISupportInitialize)Root).EndInit();
         ((ISupportInitialize)layoutControlItem1).EndInit();
         ((ISupportInitialize)layoutControlItem2).EndInit();
         ((ISupportInitialize)repositoryItemComboBox1).EndInit();
         ResumeLayout(false);
         PerformLayout();
      }

      #endregion

      /// <summary>
      /// Combo box entry whose ToString supplies the caption shown in the list. TableReference
      /// carries the HonestSignId used to find that product's codes.
      /// </summary>
      internal class ComboBoxItem
      {
         public ComboBoxItem(string productTypeName, string productName, int codeCount, int tableReference)
         {
            // The caption is fixed at construction, so the code count it shows does not change
            // when the tables change later.
            m_caption = $"{productTypeName} - {productName} - кодов {codeCount}";
            TableReference = tableReference;
         }

         public int TableReference { get; }

         private string m_caption;
         public override string ToString()
         {
            return m_caption;
         }
      }
   }
}
