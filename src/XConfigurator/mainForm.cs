/*
 * Main Windows Forms window: it builds its designer controls, creates one Avalaunch.avalaunch
 * instance at construction, and frees its designer components when disposed.
 */
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace XConfigurator
{
	public partial class mainForm : System.Windows.Forms.Form
	{
		#region Local Variables
		string fileName;
		Avalaunch.avalaunch avaConf;
		string afterSave;
		#endregion
		public mainForm()
		{
			InitializeComponent();

			avaConf = new Avalaunch.avalaunch();
		}
		#region Dispose()
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
