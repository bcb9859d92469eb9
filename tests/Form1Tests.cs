/*
 * Tests drive the address form through its controls and check the message boxes it shows. Boxes
 * runs an action while a timer polls for message boxes, reads each box's text and closes it, so
 * the test never blocks. Open and Standardize wrap form start-up and button clicks in Boxes. Each
 * test compares the collected texts with the expected output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

namespace StandardAddressTest.Tests
{
	public class Form1Tests
	{
		// Runs the action and returns the text of every message box that it shows, closing each.
		private static List<string> Boxes(Action action)
		{
			List<string> lstBoxes = new List<string>();
			// The WinForms timer ticks on the UI message loop, which a modal box keeps pumping, so
			// a box can be closed while the action is still blocked inside it.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					// Any open form other than the form under test is taken to be a message box.
					if (!(form is Form1))
					{
						// Mono's message box form keeps its text in this private field.
						FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
						lstBoxes.Add((string) field.GetValue(form));
						form.Close();
						// Stop after one close, since closing a form changes the OpenForms
						// collection being enumerated.
						break;
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// Disposing in finally stops the timer even when the action throws.
				timer.Dispose();
			}
			return lstBoxes;
		}

		// Opens the form as Main does, and returns the boxes that its start shows.
		private static Form1 Open(out List<string> lstBoxes)
		{
			Form1 form = null;
			lstBoxes = Boxes(() =>
			{
				// The form is built inside Boxes so that boxes raised at start-up are caught too.
				form = new Form1();
				form.Show();
			});
			return form;
		}

		private static List<string> Standardize(Form1 form, string strLine1, string strLine2)
		{
			form.Controls["m_wndAddress"].Text = strLine1;
			form.Controls["m_wndCityStateZip"].Text = strLine2;
			return Boxes(() => ((Button) form.Controls["btnStandardize"]).PerformClick());
		}

		[Fact]
		public void StandardizesThenCloses()
		{
			List<string> lstStart;
			Form1 form = Open(out lstStart);
			Assert.Empty(lstStart);

			// The typed lines standardize to 100 N MAIN ST and SPRINGFIELD IL 62701, which differ
			// from the typed text, so the result is reported as standardized.
			Assert.Equal(new[] { "Standardized Address is:\r\n100 N MAIN ST\r\nSPRINGFIELD IL 62701" },
				Standardize(form, "100 north\r\nmain  street.", "springfield, il 62701"));

			Assert.Empty(Boxes(() => ((Button) form.Controls["btnClose"]).PerformClick()));
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void ReportsVerifiedMultipleAndNotFound()
		{
			List<string> lstStart;
			Form1 form = Open(out lstStart);
			try
			{
				Assert.Equal(new[] { "The address is correct. No changes needed." },
					Standardize(form, "100 N MAIN ST", "SPRINGFIELD IL 62701"));

				// 200 OAK has no suffix, so it prefix-matches both OAK AVE and OAK ST in ZIP
				// 62704, giving one box per match.
				Assert.Equal(new[]
					{
						"Possible address 1 of 2:\nfirm:    \nurb:     \nstreet: 200 OAK AVE\ncity:   SPRINGFIELD IL 62704\n",
						"Possible address 2 of 2:\nfirm:    \nurb:     \nstreet: 200 OAK ST\ncity:   SPRINGFIELD IL 62704\n"
					},
					Standardize(form, "200 Oak", "Springfield IL 62704"));

				Assert.Equal(new[] { "Address not found" },
					Standardize(form, "999 elm street", "Springfield IL 62701"));
			}
			finally
			{
				// Disposal runs inside Boxes so that any box it raises is closed instead of
				// blocking.
				Boxes(() => form.Dispose());
			}
		}

		[Fact]
		public void FailedStartIsReported()
		{
			string strList = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addresses.txt");
			// With the list moved away, File.ReadAllLines throws an IOException, so Initialize
			// fails and Error() returns a nonzero code.
			File.Move(strList, strList + ".away");
			try
			{
				List<string> lstStart;
				Form1 form = Open(out lstStart);
				Assert.Equal(2, lstStart.Count);
				Assert.StartsWith("Failed to initialize the ", lstStart[0]);
				Assert.StartsWith("Error Code: ", lstStart[1]);
				Assert.NotEqual("Error Code: 0", lstStart[1]);

				List<string> lstStandardize = Standardize(form, "100 N MAIN ST", "SPRINGFIELD IL 62701");
				Assert.Single(lstStandardize);
				Assert.EndsWith(" DLL was not properly initialized.", lstStandardize[0]);

				List<string> lstClose = Boxes(() => ((Button) form.Controls["btnClose"]).PerformClick());
				Assert.Single(lstClose);
				// Terminate returns false because the list was never loaded.
				Assert.StartsWith("Failed to terminate the ", lstClose[0]);
			}
			finally
			{
				File.Move(strList + ".away", strList);
			}
		}
	}
}
