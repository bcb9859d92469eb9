/*
 * A Windows Forms test window that sends a street line and a city, state and zip line to the
 * wrapped address DLL and reports the result in message boxes. The constructor creates and
 * initializes the wrapper, and Dispose terminates it. The Standardize click handler calls the DLL
 * only while the wrapper reports itself initialized. After a nonzero check result, the handler
 * shows each possible match, the standardized lines, or the DLL's error text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsApplication1
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.Label lblCityStateZip;
		private System.Windows.Forms.Label lblStandardizedAddress;
		private System.Windows.Forms.Label m_wndStandardizedAddress;
		private System.Windows.Forms.Button btnStandardize;
		private System.Windows.Forms.TextBox m_wndAddress;
		private System.Windows.Forms.TextBox m_wndCityStateZip;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Created in the constructor and terminated in Dispose; the click handler checks its
		/// Initialized property before making any call.
		/// </summary>
		private PerfectAddressDLLWrapper.PerfectAddressDLL m_dllPerfectAddress;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Intialize the Perfect Address
			//
			m_dllPerfectAddress = new PerfectAddressDLLWrapper.PerfectAddressDLL();
			// If initialization fails, the form still opens, and the Standardize handler then
			// shows a not-initialized message instead of calling the wrapper.
			if (!m_dllPerfectAddress.Initialize())
			{
				MessageBox.Show(this , "Failed to initialize the Perfect Address DLL");

				MessageBox.Show(this , "Error Code: " + PerfectAddressDLLWrapper.PerfectAddressDLL.Error());
			}

		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// Terminate runs only when disposing is true, so the wrapper is never touched on
				// the finalizer path.
				if (!m_dllPerfectAddress.Terminate())
				{
					MessageBox.Show(this , "Failed to terminate the Perfect Address DLL");
				}
			}

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblAddress = new System.Windows.Forms.Label();
			this.m_wndAddress = new System.Windows.Forms.TextBox();
			this.lblCityStateZip = new System.Windows.Forms.Label();
			this.m_wndCityStateZip = new System.Windows.Forms.TextBox();
			this.m_wndStandardizedAddress = new System.Windows.Forms.Label();
			this.lblStandardizedAddress = new System.Windows.Forms.Label();
			this.btnStandardize = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAddress
			// 
			this.lblAddress.Location = new System.Drawing.Point(8, 8);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(100, 16);
			this.lblAddress.TabIndex = 0;
			this.lblAddress.Text = "Address:";
			// 
			// m_wndAddress
			// 
			this.m_wndAddress.Location = new System.Drawing.Point(8, 24);
			this.m_wndAddress.Multiline = true;
			this.m_wndAddress.Name = "m_wndAddress";
			this.m_wndAddress.Size = new System.Drawing.Size(232, 40);
			this.m_wndAddress.TabIndex = 1;
			this.m_wndAddress.Text = "";
			// 
			// lblCityStateZip
			// 
			this.lblCityStateZip.Location = new System.Drawing.Point(8, 72);
			this.lblCityStateZip.Name = "lblCityStateZip";
			this.lblCityStateZip.Size = new System.Drawing.Size(120, 16);
			this.lblCityStateZip.TabIndex = 2;
			this.lblCityStateZip.Text = "City, State Zip:";
			// 
			// m_wndCityStateZip
			// 
			this.m_wndCityStateZip.Location = new System.Drawing.Point(8, 88);
			this.m_wndCityStateZip.Name = "m_wndCityStateZip";
			this.m_wndCityStateZip.Size = new System.Drawing.Size(232, 20);
			this.m_wndCityStateZip.TabIndex = 3;
			this.m_wndCityStateZip.Text = "";
			// 
			// m_wndStandardizedAddress
			// 
			this.m_wndStandardizedAddress.Location = new System.Drawing.Point(8, 144);
			this.m_wndStandardizedAddress.Name = "m_wndStandardizedAddress";
			this.m_wndStandardizedAddress.Size = new System.Drawing.Size(232, 152);
			this.m_wndStandardizedAddress.TabIndex = 4;
			// 
			// lblStandardizedAddress
			// 
			this.lblStandardizedAddress.Location = new System.Drawing.Point(8, 120);
			this.lblStandardizedAddress.Name = "lblStandardizedAddress";
			this.lblStandardizedAddress.Size = new System.Drawing.Size(232, 23);
			this.lblStandardizedAddress.TabIndex = 5;
			this.lblStandardizedAddress.Text = "Standardized Address:";
			// 
			// btnStandardize
			// 
			this.btnStandardize.Location = new System.Drawing.Point(248, 24);
			this.btnStandardize.Name = "btnStandardize";
			this.btnStandardize.TabIndex = 6;
			this.btnStandardize.Text = "&Standardize";
			this.btnStandardize.Click += new System.EventHandler(this.btnStandardize_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(248, 272);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 7;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 302);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnStandardize);
			this.Controls.Add(this.lblStandardizedAddress);
			this.Controls.Add(this.m_wndStandardizedAddress);
			this.Controls.Add(this.m_wndCityStateZip);
			this.Controls.Add(this.lblCityStateZip);
			this.Controls.Add(this.m_wndAddress);
			this.Controls.Add(this.lblAddress);
			this.Name = "Form1";
			this.Text = "Standard Address Test";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void btnStandardize_Click(object sender, System.EventArgs e)
		{
			string strLine1 = m_wndAddress.Text;                //The street address
            string strLine2 = m_wndCityStateZip.Text;   //The city state and Zip Code

			//Just pass an empty string to the optional arguments.
			string strFirmName = "";
			string strUrbanization = "";

			if (m_dllPerfectAddress.Initialized) {
				//Verify more address.
				int nRet = m_dllPerfectAddress.CheckAddress (strFirmName , strUrbanization , strLine1 , strLine2);

				// A return of 0 means the address was verified unchanged; any other value either
				// lists possible matches, shows the standardized form, or shows the error text.
				if (nRet != 0)
				{
					int cmatches = 0;

					string strError = "";
					// The error text is read before the branches so that the final else can show
					// it for any return value the branches below do not handle.
					m_dllPerfectAddress.GetErrorText (ref strError);
					
					string strFlags = "";
					m_dllPerfectAddress.GetAddressFlags (ref strFlags);

					// Retrieve multiple possible matches.
					if (nRet == (int) PerfectAddressDLLWrapper.ECheckAddressReturnValues.WARNING_Multiple_Possible_Matches)
					{
						// Match indices are 1-based: with a count of 3, i takes 1, 2 and 3, and
						// each match gets its own box, e.g. "Possible address 2 of 3". A count of
						// 0 shows nothing.
						cmatches = m_dllPerfectAddress.GetMatchCount ();
						if (cmatches > 0) 
						{
							string strMatchFirmName = "";
							string strMatchUrbanization = "";
							string strMatchStreet = "";
							string strMatchLastLine = "";

							for (int i = 1 ; i <= cmatches ; i++) {
								m_dllPerfectAddress.GetMatchAddr (i , ref strMatchFirmName , ref strMatchUrbanization , ref strMatchStreet , ref strMatchLastLine);
								string szMatch = String.Format ("Possible address {0} of {1}:\nfirm:    {2}\nurb:     {3}\nstreet: {4}\ncity:   {5}\n" , i, cmatches , strMatchFirmName , strMatchUrbanization , strMatchStreet , strMatchLastLine);
								MessageBox.Show (this , szMatch);
							}
						}
					}
					else if (nRet == (int) PerfectAddressDLLWrapper.ECheckAddressReturnValues.Address_Standardized)
					{
						string strStdFirmName = "";
						string strStdUrbanization = "";
						// strLine1 and strLine2 are passed by ref and overwritten with the
						// standardized street and last line, which the next line displays; the
						// firm and urbanization outputs are not shown.
						m_dllPerfectAddress.GetStdAddress (ref strStdFirmName , ref strStdUrbanization , ref strLine1 , ref strLine2);
						MessageBox.Show (this , "Standardized Address is:\r\n" + strLine1 + "\r\n" + strLine2);
					}
					else
					{
						MessageBox.Show (this , strError);
					}

				}
				else
				{
					MessageBox.Show (this , "The address is correct. No changes needed.");
				}
			}
			else {
				MessageBox.Show (this , "The Perfect Address DLL was not properly initialized.");
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Closing the main form ends Application.Run and disposes the form, which runs Dispose
			// and so terminates the DLL.
			Close ();	
		}
	}
}
