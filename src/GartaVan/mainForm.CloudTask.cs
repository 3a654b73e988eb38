/*
 * Bundles a list of cloud items with its form, so that a later call to Run with no arguments can
 * pass that list to the form's cloudTask method.
 */
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections;
using System.Printing;
using System.Data.SQLite;

namespace GartaVan
{
	using NTwain;
	using NTwain.Values;
	using NTwain.Data;
	using ImageMagick;
	using System.IO.Compression;
	using System.Net.NetworkInformation;

	public partial class mainForm : System.Windows.Forms.Form
	{
		private sealed class CloudTaskClosure
		{
			public System.Collections.ArrayList cloudItemsArray;

			public mainForm owner;
			public CloudTaskClosure()
			{
			}

			/// <summary>
			/// owner must be set before Run is called, or the call throws.
			/// </summary>
			public void Run()
			{
				owner.cloudTask(cloudItemsArray);
			}
		}
	}
}
