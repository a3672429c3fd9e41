/*
 * Declares a public class whose only member is an empty constructor.
 */
using Kernel.dotnet;
using System.Windows.Forms;
using VisualModeler3.Utils;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet
{
   public class ClipboardHelper
   {
       public ClipboardHelper()
       {

       }
   }
    
}
