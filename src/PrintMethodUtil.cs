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

		/// <summary>
		/// Prints the method on one page: its name and notation centred, then its drawing as
		/// large as fits the rest of the margins.
		/// </summary>
		public override unsafe void printObject(PrintPageEventArgs args, PrinterSettings printSettings)
		{
			Duco.MethodData method = currentMethod->Data;
			addDucoFooter(smallFont, new StringFormat(), args);
			PrintStringCentrally(method.FullName(database.Settings()->Data), largeFont, args);
			yPos += lineHeight * 2;
			if (method.placeNotation.Length > 0)
			{
				PrintStringCentrally(method.placeNotation, normalFont, args);
				yPos += lineHeight * 2;
			}
			float scale = System.Math.Min(args.MarginBounds.Width / (float)methodImage.Width, (args.MarginBounds.Bottom - yPos) / methodImage.Height);
			if (printThisPage && scale > 0)
			{
				args.Graphics.DrawImage(methodImage, args.MarginBounds.Left, yPos, methodImage.Width * scale, methodImage.Height * scale);
			}
			args.HasMorePages = false;
		}
	}
}
