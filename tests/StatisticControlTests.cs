/*
 * Drives StatisticControl as the example program joins it, through Program.Load and
 * Program.CreateForm in a shown window, and acts as a user would: it picks in the combo box,
 * clicks the bar buttons, selects grid rows and writes barcodes to a pseudo-terminal that the
 * control opens as its scanner port. xUnit builds a new instance for each test, so the constructor
 * reloads the project and log and clears the port setting before any window opens. Answer's timer
 * answers modal windows while a click runs. Until pumps messages, which lets calls from the
 * scanner thread, marshalled by the grid view, run on the UI thread. The checks read the grid, the
 * label, BSLogs.log and the files that saving writes.
 */
using Common;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Example;
using HonestSign;
using HonestSign.Controls;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The control as the example joins it, in a shown window, answered as a user would answer it.
public class StatisticControlTests
{
   /// <summary>
   /// The registry value under this key holds the port the control opens as its scanner; the scan
   /// test sets it, and the log then shows a scanner start on that port.
   /// </summary>
   private const string Key = "HKEY_CURRENT_USER\\BRALEZA\\SPD";
   private static readonly string m_logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BSLogs.log");

   private Form m_form;
   private HonestSign.HonestSign m_honestSign = new HonestSign.HonestSign();
   private Project m_project = new Project();

   public StatisticControlTests()
   {
      // Each test mutates records or table cells, so they are read again from project.xml and
      // log.txt for every instance.
      Program.Load(m_honestSign, m_project);
      // With no port value, opening the window logs an IOException, as
      // PortThatCannotBeOpenedIsLogged expects; the null-conditional call and the false argument
      // make a missing key or value no error.
      Registry.CurrentUser.OpenSubKey("BRALEZA\\SPD", true)?.DeleteValue("CurrentBSScannerSerialPort", false);
   }

   private GridView View => (GridView)Find<GridControl>().MainView;
   private string Label => Find<LabelControl>().Text;

   private void Open()
   {
      m_form = Program.CreateForm(m_honestSign, m_project);
      m_form.Show();
      Application.DoEvents();
   }

   private T Find<T>(Func<T, bool> match = null) where T : Control
   {
      // Walks the tree depth first, each control before its children; Single then fails the test
      // if the window holds no match or more than one.
      IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));
      return All(m_form).OfType<T>().Single(x => match == null || match(x));
   }

   private void Pick(int index) => Find<ComboBoxEdit>().SelectedIndex = index;

   /// <summary>
   /// GetSelectedRows gives row handles in ascending order, so the result follows grid order and
   /// not the order of selection.
   /// </summary>
   private string[] SelectedSequenceNumbers() => View.GetSelectedRows().Select(x => ((MarkingLogRecord)View.GetRow(x)).SequenceNumber.ToString()).ToArray();

   private List<string> Click(string caption, params string[] answers) => Answer(() => Find<Button>(x => x.Text == caption).PerformClick(), answers);

   /// <summary>
   /// Runs the action, and answers each window it opens with the next button caption; returns each
   /// message shown.
   /// </summary>
   private List<string> Answer(Action action, params string[] answers)
   {
      List<string> messages = new List<string>();
      Queue<string> queue = new Queue<string>(answers);
      // A Forms timer ticks on the UI thread, and it still ticks while a modal box runs its own
      // message loop inside action, which is what lets it answer.
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
      timer.Tick += (s, e) =>
      {
         Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible);
         if (box == null)
            return;
         // The text is read from a private msgbox_text field; a window without that field, such as
         // the folder dialog, is recorded as null.
         messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
         // Buttons are looked for on the window and one level down. If no button has the expected
         // caption, First throws inside the tick.
         box.Controls.OfType<Button>().Concat(box.Controls.Cast<Control>().SelectMany(x => x.Controls.OfType<Button>())).First(x => x.Text == queue.Peek()).PerformClick();
         queue.Dequeue();
      };
      timer.Start();
      action();
      timer.Dispose();
      // Fails when the action opened fewer windows than answers were given.
      Assert.Empty(queue);
      return messages;
   }

   private static void Until(Func<bool> condition)
   {
      // Gives up silently after 5000 ms, so each caller asserts its condition afterwards.
      for (Stopwatch watch = Stopwatch.StartNew(); !condition() && watch.ElapsedMilliseconds < 5000;)
      {
         Application.DoEvents();
         Thread.Sleep(20);
      }
   }

   [Fact]
   public void OpenListsRecordsAndProductsWithCodes()
   {
      Open();
      GridControl grid = Find<GridControl>();
      Assert.Equal(6, View.RowCount);
      Assert.Equal(new[] { "DateTime", "Code", "SequenceNumber", "GTIN", "IsWeight" }, grid.Columns.Cast<DataGridViewColumn>().Select(x => x.DataPropertyName));
      Assert.Equal("02.11.2026 09:15:04", grid.Rows[0].Cells[0].FormattedValue);
      Assert.Equal("Выбранно 0 записей", Label);
      Assert.Equal(new[] { "Молочная продукция - Молоко 3,2% - кодов 2", "Молочная продукция - Сыр весовой - кодов 2", "Вода - Вода 0,5 л - кодов 1" },
         Find<ComboBoxEdit>().Items.Cast<object>().Select(x => x.ToString()));
      m_form.Close();
   }

   [Fact]
   public void PickingProductSelectsItsRowsOnly()
   {
      Open();
      View.SelectRow(5);
      Pick(1);
      // Record 4 matches only when the code's leading char 232 is dropped.
      Assert.Equal(new[] { "3", "4" }, SelectedSequenceNumbers());
      Assert.Equal("Выбранно 2 записей", Label);
      Pick(2);
      Assert.Equal(new[] { "5" }, SelectedSequenceNumbers());
      Assert.Equal("Выбранно 1 записей", Label);
      m_form.Close();
   }

   [Fact]
   public void PickingProductWithEmptyCodeIsLoggedAndShown()
   {
      // Blanks the second column of the fifth HonestSignCodes row. Picking product 2, which has
      // one code, then ends in an index error that is shown in a box, answered with OK, and
      // logged, and the selection stays empty.
      m_project.DataSet.Tables["HonestSignCodes"].Rows[4][1] = "";
      Open();
      Assert.Contains("Index was outside", Answer(() => Pick(2), "OK").Single());
      Assert.Contains("IndexOutOfRangeException", File.ReadAllText(m_logPath));
      Assert.Equal("Выбранно 0 записей", Label);
      m_form.Close();
   }

   [Fact]
   public void ScanSelectsItsRowUntilDeinitialize()
   {
      string port = Path.Combine(Path.GetTempPath(), "scanner-" + Guid.NewGuid());
      // Links two pseudo-terminals: the control opens the one at port, and bytes written to
      // port-in reach it.
      Process socat = Process.Start("socat", $"pty,raw,echo=0,link={port} pty,raw,echo=0,link={port}-in");
      try
      {
         Until(() => File.Exists(port + "-in"));
         Registry.SetValue(Key, "CurrentBSScannerSerialPort", port);
         Open();
         void Scan(string code)
         {
            using (FileStream input = new FileStream(port + "-in", FileMode.Open, FileAccess.Write))
               input.Write(Encoding.GetEncoding(28591).GetBytes(code + "\r"), 0, code.Length + 1);
         }
         Scan("0104600000000011215Np2Zx");
         Scan("\u00e80104600000000028215Qw3Er");
         Until(() => View.GetSelectedRows().Length == 2);
         Assert.Equal(new[] { "2", "3" }, SelectedSequenceNumbers());
         Until(() => Label == "Выбранно 2 записей");
         Assert.Equal("Выбранно 2 записей", Label);
         Assert.Contains($"TRACE BSCOMScanner start. COM {port}", File.ReadAllText(m_logPath));
         Find<StatisticControl>().Deinitialize();
         Scan("0104600000000035215Op9As");
         // Waits the full 5000 ms so that the third scan, sent after Deinitialize, has time to
         // arrive; the selection must still hold only the first two rows.
         Until(() => false);
         Assert.Equal(2, View.GetSelectedRows().Length);
         m_form.Close();
      }
      finally
      {
         // Killed in finally so that a failing assert does not leave the pseudo-terminals behind.
         socat.Kill();
      }
   }

   [Fact]
   public void PortThatCannotBeOpenedIsLogged()
   {
      // Deleting the log first lets the pattern anchored at ^ check the first line written when
      // the window opens, in Logger's timestamp format.
      File.Delete(m_logPath);
      Open();
      Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} ERROR System.IO.IOException", File.ReadAllText(m_logPath));
      Assert.Equal("Выбранно 0 записей", Label);
      Pick(0);
      Assert.Equal(new[] { "1", "2" }, SelectedSequenceNumbers());
      m_form.Close();
   }

   [Fact]
   public void RemoveWarnsAsksAndRemovesSelected()
   {
      Open();
      Assert.Equal(new[] { "Нет выбранных записей" }, Click("Удалить выбранные", "OK"));
      View.SelectRow(1);
      View.SelectRow(4);
      Assert.Equal(new[] { "Удалить выбранные записи?" }, Click("Удалить выбранные", "No"));
      Assert.Equal(6, m_honestSign.MarkingLogRecordCollection.Items.Count);
      // Rows 1 and 4 hold sequence numbers 2 and 5, so 1, 3, 4 and 6 remain, and the label falls
      // back to zero.
      Click("Удалить выбранные", "Yes");
      Assert.Equal(new[] { 1, 3, 4, 6 }, m_honestSign.MarkingLogRecordCollection.Items.Select(x => x.SequenceNumber));
      Assert.Equal(4, View.RowCount);
      Assert.Equal("Выбранно 0 записей", Label);
      m_form.Close();
   }

   private List<string> Save(string folder)
   {
      // Replaces the control's private dialog so it opens at folder. The answers are Yes to the
      // question, OK to the dialog and OK to the result message.
      typeof(StatisticControl).GetField("folderBrowserDialog", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Find<StatisticControl>(), new FolderBrowserDialog { SelectedPath = folder });
      return Click("Сохранить выбранные в файл .csv", "Yes", "OK", "OK");
   }

   [Fact]
   public void SaveWritesOneFilePerRunAndAppends()
   {
      string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
      m_honestSign.MarkingLogRecordCollection.Items[1].IsWeight = true;
      m_honestSign.MarkingLogRecordCollection.Items[2].GTIN = "04600000000011";
      m_honestSign.MarkingLogRecordCollection.Items[2].IsWeight = false;
      m_honestSign.MarkingLogRecordCollection.Items[2].Code = "a\"b\r\nc";
      Open();
      Assert.Equal(new[] { "Нет выбранных записей" }, Click("Сохранить выбранные в файл .csv", "OK"));
      // Rows 0 and 2 share GTIN ...11 and the piece kind and go to one file, row 1 is now weighed
      // and gets its own file, and row 4 with GTIN ...35 gets a third, which gives the three names
      // below.
      new[] { 4, 0, 2, 1 }.ToList().ForEach(View.SelectRow);
      Assert.Equal(new[] { "Сохранить выбранные записи?", null, "Завершено успешно!" }, Save(folder));
      Save(folder);
      Assert.Equal(new[] { "04600000000011_весовой_02112026091509.csv", "04600000000011_штучный_02112026091504.csv", "04600000000035_штучный_03112026140547.csv" },
         Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(x => x));
      byte[] bytes = File.ReadAllBytes(Path.Combine(folder, "04600000000011_штучный_02112026091504.csv"));
      string expected = $"\"0104600000000011215Mk7aQ\u001d93dGVz\"{Environment.NewLine}\"a\"\"bc\"{Environment.NewLine}";
      // The second save appends to the same three files: the UTF-8 BOM appears once, then two
      // copies of the lines. Each code is quoted, the quote inside is doubled, and CR and LF are
      // dropped, so a"b CR LF c is written as "a""bc".
      Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Encoding.UTF8.GetBytes(expected + expected)), bytes);
      m_form.Close();
   }

   [Fact]
   public void SaveErrorIsLoggedAndShown()
   {
      string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
      // A folder holding the target file's name makes writing fail with
      // UnauthorizedAccessException; the third message, the result message, must name the folder.
      Directory.CreateDirectory(Path.Combine(folder, "04600000000035_штучный_03112026140547.csv"));
      Open();
      View.SelectRow(4);
      List<string> messages = Save(folder);
      Assert.Contains(folder, messages[2]);
      Assert.Contains("ERROR System.UnauthorizedAccessException", File.ReadAllText(m_logPath));
      m_form.Close();
   }
}
