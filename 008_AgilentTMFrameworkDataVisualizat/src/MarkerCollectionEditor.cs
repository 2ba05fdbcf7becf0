using System;
using System.ComponentModel.Design;

namespace Agilent.TMFramework.DataVisualization
{
   /// <summary>
   /// This class overrides the default behavior of the default CollectionEditor.
   /// Should you need it, this is where you would provide your own special
   /// editor behavior.
   /// </summary>
	internal class MarkerCollectionEditor: System.ComponentModel.Design.CollectionEditor
   {
      /// <summary>
      /// Constructor - pass through to our base class
      /// </summary>
      public MarkerCollectionEditor(Type type) : base(type)
      {
      }

      protected override string HelpTopic 
      {
         get 
         {
            // Returned as the help keyword when the designer's collection editor shows help.
            return "System.Drawing.Design.UITypeEditor";
         } 
      }
   }
}
