using System.Data;

namespace Common
{
   public interface IBaseControl
   {
      void Initialize();
      void Deinitialize();
   }

   /// <summary>
   /// The host program's project: its tables, ProductTypes, Products and HonestSignCodes among them.
   /// </summary>
   public class Project
   {
      public DataSet DataSet { get; } = new DataSet();
   }
}
