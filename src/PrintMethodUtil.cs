using Duco;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace DucoUI
{
	public class PrintMethodUtil : PrintUtilBase
	{
		unsafe protected Duco.Method *currentMethod;
		
		protected Image methodImage;
		
		public PrintMethodUtil(DatabaseManager theDatabase, PrintPageEventArgs printArgs) : base(theDatabase, 12f, printArgs, false)
		{
			//
			// Constructor for the PrintMethodUtil object
			//
		}
		
		/// <summary>
		/// The pointer and image are kept as given, not copied. The method must stay valid until
		/// printing uses it.
		/// </summary>
		unsafe public void SetObjects(Duco.Method* theMethod, Image theImage)
		{
			//
			// Sets the objects attribute of the PrintMethodUtil object
			//
			currentMethod = theMethod;
			methodImage = theImage;
		}
	}
}
