using Common;
using HonestSign;
using HonestSign.Controls;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Example
{
   /// <summary>
   /// Does the host program's part for StatisticControl: its project and marking log, read from
   /// project.xml and log.txt beside the program, and a window that opens and closes the control.
   /// </summary>
   public static class Program
   {
      [STAThread]
      public static void Main()
      {
         HonestSign.HonestSign honestSign = new HonestSign.HonestSign();
         Project project = new Project();
         Load(honestSign, project);
         Application.Run(CreateForm(honestSign, project));
      }

      /// <summary>
      /// A line of log.txt is DateTime;CodeBase64;SequenceNumber;GTIN;IsWeight.
      /// </summary>
      public static void Load(HonestSign.HonestSign honestSign, Project project)
      {
         string folder = AppDomain.CurrentDomain.BaseDirectory;
         project.DataSet.ReadXml(Path.Combine(folder, "project.xml"));
         foreach (string[] field in File.ReadAllLines(Path.Combine(folder, "log.txt")).Select(x => x.Split(';')))
         {
            honestSign.MarkingLogRecordCollection.Items.Add(new MarkingLogRecord
            {
               DateTime = DateTime.Parse(field[0], CultureInfo.InvariantCulture),
               CodeBase64 = field[1],
               SequenceNumber = int.Parse(field[2]),
               GTIN = field[3],
               IsWeight = bool.Parse(field[4])
            });
         }
      }

      public static Form CreateForm(HonestSign.HonestSign honestSign, Project project)
      {
         StatisticControl control = new StatisticControl { Dock = DockStyle.Fill };
         control.AttachHonestSign(honestSign, project);
         Form form = new Form { Text = "Статистика", Size = new Size(1200, 700) };
         form.Controls.Add(control);
         form.Shown += (s, e) => control.Initialize();
         form.FormClosed += (s, e) => control.Deinitialize();
         return form;
      }
   }
}
