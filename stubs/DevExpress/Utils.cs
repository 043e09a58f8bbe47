// Stand-in for DevExpress.Utils and DevExpress.Data (not served here, and not running on Mono): only the
// members that StatisticControl uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.Utils
{
   public enum FormatType { None, Numeric, DateTime, Custom }

   public enum DefaultBoolean { True, False, Default }

   public class FormatInfo
   {
      public string FormatString { get; set; }
      public FormatType FormatType { get; set; }
   }
}

namespace DevExpress.Utils.Svg
{
   /// <summary>
   /// An SVG picture, read from resources as bytes through its converter; the stand-in keeps and draws nothing.
   /// </summary>
   [TypeConverter(typeof(SvgImageConverter))]
   public class SvgImage { }

   public class SvgImageConverter : TypeConverter
   {
      public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(byte[]);

      public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) => new SvgImage();
   }
}

namespace DevExpress.Utils.Extensions
{
   public static class EnumerableExtensions
   {
      public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
      {
         foreach (T item in source)
            action(item);
      }
   }
}

namespace DevExpress.Data
{
   public class SelectionChangedEventArgs : EventArgs { }

   public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
