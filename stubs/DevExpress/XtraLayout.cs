// Stand-in for DevExpress XtraLayout (not served here, and not running on Mono), on System.Windows.Forms:
// only the members that StatisticControl uses.
using DevExpress.Utils;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
   /// <summary>
   /// Places the items' controls as the designer set them: a control that sizes itself keeps to the side
   /// its item stands on, and any other fills the rest of the area as it is resized.
   /// </summary>
   public class LayoutControl : Panel, ISupportInitialize
   {
      public LayoutControlGroup Root { get; set; }

      public void BeginInit() { }

      public void EndInit()
      {
         Padding = new Padding(12);
         foreach (LayoutControlItem item in Root.Items)
         {
            item.Control.Dock = !item.Control.AutoSize ? DockStyle.Fill : item.Location.Y > 0 ? DockStyle.Bottom : DockStyle.Top;
            if (item.Control.Dock == DockStyle.Fill)
               item.Control.BringToFront();
         }
      }
   }

   public class BaseLayoutItem : ISupportInitialize
   {
      public string Name { get; set; }
      public Point Location { get; set; }
      public Size Size { get; set; }
      public Size TextSize { get; set; }
      public bool TextVisible { get; set; }

      public void BeginInit() { }

      public void EndInit() { }
   }

   public class LayoutControlItem : BaseLayoutItem
   {
      public Control Control { get; set; }
   }

   public class LayoutControlGroup : BaseLayoutItem
   {
      public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
      public bool GroupBordersVisible { get; set; }
      public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
   }
}
