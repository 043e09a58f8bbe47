using BSLogs;
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace BSCOMScanner
{
   public delegate void ReadBarcodeHandler(string barcode);

   /// <summary>
   /// A barcode scanner on a serial port, opened by the constructor. Each line that the scanner sends,
   /// ended by CR (an LF after it is dropped), is raised as one barcode by OnReadBarcode on a reading
   /// thread of its own. Each byte becomes the char of its value (Latin-1), so an FNC1 byte 232 arrives as char 232.
   /// </summary>
   public class BSCOMScanner
   {
      private readonly SerialPort m_port;

      public event ReadBarcodeHandler OnReadBarcode;

      public BSCOMScanner(string portName)
      {
         m_port = new SerialPort(portName);
         m_port.Open();
         new Thread(Read) { IsBackground = true }.Start();
      }

      private void Read()
      {
         StringBuilder barcode = new StringBuilder();
         try
         {
            for (int b; (b = m_port.ReadByte()) >= 0;)
            {
               if (b == '\r')
               {
                  OnReadBarcode?.Invoke(barcode.ToString());
                  barcode.Clear();
               }
               else if (b != '\n')
                  barcode.Append((char)b);
            }
         }
         catch (Exception er)
         {
            Logger.Error(er);
         }
      }
   }
}
