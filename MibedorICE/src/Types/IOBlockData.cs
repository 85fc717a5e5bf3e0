namespace Mibedor.ICE.Types
{
   /// <summary>
   /// This class is used to wrap additional data related to a block of input/output media
   /// </summary>
   internal class IOBlockData
   {
      /// <summary>
      /// Both fields are set only in the constructor and have no setters, so a block's ordinal and
      /// name stay fixed for the life of the object.
      /// </summary>
      private int ordinal;
      private string name;

      /// <summary>
      /// Returns the block name
      /// </summary>
      public string Name
      {
         get { return this.name; }
      }

      /// <summary>
      /// Returns the block ordinal
      /// </summary>
      public int Ordinal
      {
         get { return this.ordinal; }
      }

      /// <summary>
      /// Constructor
      /// </summary>
      public IOBlockData(int pOrdinal, string pName)
      {
         // Values are stored as given, with no range or null check.
         this.ordinal = pOrdinal;
         this.name = pName;
      }
   }
}
