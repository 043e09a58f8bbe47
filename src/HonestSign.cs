using Common;
using System;
using System.ComponentModel;
using System.Text;

namespace HonestSign
{
   /// <summary>
   /// The host program's marking service, as far as its controls use it: the log of marked codes.
   /// </summary>
   public class HonestSign
   {
      public MarkingLogRecordCollection MarkingLogRecordCollection { get; } = new MarkingLogRecordCollection();
   }

   public class MarkingLogRecordCollection
   {
      /// <summary>
      /// A binding list, so a grid bound to it sees records removed from it.
      /// </summary>
      public BindingList<MarkingLogRecord> Items { get; } = new BindingList<MarkingLogRecord>();
   }

   /// <summary>
   /// One marked code. DateTimeTicks is DateTime as ticks, and CodeBase64 is Code in Base64, so a code
   /// with GS separators (char 29) can be stored as text.
   /// </summary>
   public class MarkingLogRecord
   {
      public DateTime DateTime { get; set; }

      public long DateTimeTicks
      {
         get => DateTime.Ticks;
         set => DateTime = new DateTime(value);
      }

      public string Code { get; set; }

      public string CodeBase64
      {
         get => Convert.ToBase64String(Encoding.UTF8.GetBytes(Code));
         set => Code = Encoding.UTF8.GetString(Convert.FromBase64String(value));
      }

      public int SequenceNumber { get; set; }
      public string GTIN { get; set; }
      public bool IsWeight { get; set; }
   }

   public interface IHonestSign
   {
      void AttachHonestSign(HonestSign honestSign, Project project);
   }
}
