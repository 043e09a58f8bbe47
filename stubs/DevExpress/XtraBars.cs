// Stand-in for DevExpress XtraBars (not served here, and not running on Mono), on System.Windows.Forms:
// only the members that StatisticControl uses. A bar shows its links in the dock control of its side.
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
   // Top and Bottom have the values of DockStyle's.
   public enum BarDockStyle { None, Top, Bottom }

   public enum BarCanDockStyle { Top, Bottom }

   public enum BarItemPaintStyle { Standard, CaptionGlyph }

   public enum BarLinkUserDefines { None, Width }

   public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

   public class ItemClickEventArgs : EventArgs { }

   public class BarItemImageOptions
   {
      public SvgImage SvgImage { get; set; }
   }

   public class BarItem
   {
      public string Caption { get; set; }
      public int Id { get; set; }
      public string Name { get; set; }
      public BarItemPaintStyle PaintStyle { get; set; }
      public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

      public event ItemClickEventHandler ItemClick;

      internal void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs());
   }

   public class BarButtonItem : BarItem { }

   public class BarEditItem : BarItem
   {
      public RepositoryItem Edit { get; set; }
   }

   public class LinkPersistInfo
   {
      public LinkPersistInfo(BarItem item)
      {
         Item = item;
      }

      /// <summary>
      /// This stub keeps only item and width and ignores the other arguments, such as beginGroup
      /// and visible, which DevExpress's LinkPersistInfo stores and applies to the link.
      /// </summary>
      public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string keyTip, bool beginGroup, bool visible, bool mostRecentlyUsed, int width) : this(item)
      {
         Width = width;
      }

      public BarItem Item { get; }
      public int Width { get; }
   }

   public class OptionsBar
   {
      public bool MultiLine { get; set; }
      public bool UseWholeRow { get; set; }
      public bool AllowQuickCustomization { get; set; }
      public bool DrawDragBorder { get; set; }
   }

   public class Bar
   {
      public string BarName { get; set; }
      public string Text { get; set; }
      public int DockCol { get; set; }
      public int DockRow { get; set; }
      public BarDockStyle DockStyle { get; set; }
      public BarCanDockStyle CanDockStyle { get; set; }
      public OptionsBar OptionsBar { get; } = new OptionsBar();
      public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
   }

   public class BarDockControl : FlowLayoutPanel
   {
      public BarManager Manager { get; set; }
   }

   public class BarManager : Component, ISupportInitialize
   {
      public BarManager(IContainer container)
      {
         container.Add(this);
      }

      public List<Bar> Bars { get; } = new List<Bar>();
      public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
      public List<BarItem> Items { get; } = new List<BarItem>();
      public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
      public ContainerControl Form { get; set; }
      public Bar MainMenu { get; set; }
      public Bar StatusBar { get; set; }
      public int MaxItemId { get; set; }

      public void BeginInit() { }

      /// <summary>
      /// Puts each bar's links into the dock control of its side: an edit item as its caption and its
      /// editor, at the link's width, and a button item as a button that raises its ItemClick.
      /// </summary>
      public void EndInit()
      {
         foreach (Bar bar in Bars)
         {
            BarDockControl dock = DockControls.First(x => x.Dock == (DockStyle)bar.DockStyle);
            foreach (LinkPersistInfo link in bar.LinksPersistInfo)
            {
               if (link.Item is BarEditItem editItem)
               {
                  dock.Controls.Add(new Label { Text = editItem.Caption, AutoSize = true, Margin = new Padding(3, 8, 3, 3) });
                  Control editor = editItem.Edit.CreateEditor();
                  editor.Width = link.Width;
                  dock.Controls.Add(editor);
               }
               else
               {
                  Button button = new Button { Text = link.Item.Caption, AutoSize = true };
                  button.Click += (s, e) => link.Item.PerformClick();
                  dock.Controls.Add(button);
               }
            }
         }
      }
   }
}
