/*
 * Drives the Export link of both windows: no argument gives the report and "Tailor" gives the
 * export. The test calls the private wbReport_Navigating handler with an about:Export address, as
 * a click on the link would. The modal save dialog blocks that call, so a timer answers it by
 * typing the file name and pressing save. The saved file must equal the page without the link
 * line.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace UO_Bulk_Order_Deed_Rewards.Tests
{
	// Jobs 1 and 2: the page's Export link opens the save dialog and writes the page without the link
	public class ExportLinkTests : FilesBesideExe
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		[Theory]
		[InlineData("")]
		[InlineData("Tailor")]
		public void ExportLinkSavesThePageWithoutTheLink(string strArgument)
		{
			string strFile = Path.Combine(Path.GetTempPath(), "Export Test.html");
			// Deleting the file beforehand stops a file left by an earlier run from passing the
			// test.
			File.Delete(strFile);

			using (Form frmForm = Program.CreateForm(strArgument == "" ? new string[0] : new[] { strArgument }))
			{
				WebBrowser wbReport = BrowserStandIn.Install(frmForm);
				frmForm.Show();
				string strPage = wbReport.DocumentText;
				Assert.Contains("<a href=\"Export\">Export</a><br />", strPage);

				// Answers the save dialog, as a user would, once it is open
				SaveFileDialog dlgSave = (SaveFileDialog)frmForm.GetType().GetField("dlgSave", Private).GetValue(frmForm);
				// The tick runs on the message loop of the open dialog, and 300 ms gives the
				// dialog time to appear.
				Timer tmrAnswer = new Timer();
				tmrAnswer.Interval = 300;
				tmrAnswer.Tick += delegate
				{
					// Stops first so the dialog is answered only once.
					tmrAnswer.Stop();
					((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dlgSave)).Text = strFile;
					((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dlgSave)).PerformClick();
				};
				tmrAnswer.Start();

				frmForm.GetType().GetMethod("wbReport_Navigating", Private).Invoke(frmForm,
					new object[] { wbReport, new WebBrowserNavigatingEventArgs(new Uri("about:Export"), "") });

				Assert.Equal(strPage.Replace("<a href=\"Export\">Export</a><br />", ""), File.ReadAllText(strFile));
			}
			File.Delete(strFile);
		}
	}
}
