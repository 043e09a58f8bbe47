// Stand-in for DevExpress XtraEditors (not served here, and not running on Mono), on System.Windows.Forms:
// only the members that StatisticControl uses.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
   public class XtraUserControl : UserControl { }

   public class LabelControl : Label
   {
      public LabelControl()
      {
         AutoSize = true;
      }

      public object StyleController { get; set; }
   }

   public static class XtraMessageBox
   {
      public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
   }

   /// <summary>
   /// The list that a RepositoryItemComboBox makes: it shows the item's Items as they change, and a pick
   /// raises the item's SelectedIndexChanged with this list as sender.
   /// </summary>
   public class ComboBoxEdit : ComboBox
   {
      public ComboBoxEdit(RepositoryItemComboBox properties)
      {
         Properties = properties;
         DropDownStyle = ComboBoxStyle.DropDownList;
         properties.Items.CollectionChanged += (s, e) =>
         {
            Items.Clear();
            Items.AddRange(properties.Items.ToArray());
         };
         SelectedIndexChanged += (s, e) => properties.RaiseSelectedIndexChanged(this);
      }

      public RepositoryItemComboBox Properties { get; }
   }
}

namespace DevExpress.XtraEditors.Controls
{
   public enum ButtonPredefines { Combo }

   public class EditorButton
   {
      public EditorButton(ButtonPredefines kind) { }
   }
}

namespace DevExpress.XtraEditors.Repository
{
   public abstract class RepositoryItem
   {
      public string Name { get; set; }

      internal abstract Control CreateEditor();
   }

   public class RepositoryItemComboBox : RepositoryItem, ISupportInitialize
   {
      public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
      public List<EditorButton> Buttons { get; } = new List<EditorButton>();
      public bool AutoHeight { get; set; }

      public event EventHandler SelectedIndexChanged;

      internal void RaiseSelectedIndexChanged(ComboBoxEdit editor) => SelectedIndexChanged?.Invoke(editor, EventArgs.Empty);

      internal override Control CreateEditor() => new ComboBoxEdit(this);

      public void BeginInit() { }

      public void EndInit() { }
   }
}
