using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;

namespace UO_Bulk_Order_Deed_Rewards.Tests
{
	// Test-side stand-in for the browser engine, which Mono's WebBrowser lacks here. It renders
	// nothing: it keeps the page that DocumentText sets (Document.DocumentElement.OuterHTML) so a
	// test can read it back, hands another stand-in for any interface-typed result and defaults
	// otherwise.
	internal class BrowserStandIn : RealProxy
	{
		private class Page
		{
			public string Html = "";
		}

		private readonly Page m_objPage;

		private BrowserStandIn(Type typInterface, Page objPage) : base(typInterface)
		{
			m_objPage = objPage;
		}

		/// <summary>
		/// Puts a stand-in in place of the engine of the form's wbReport, before the form loads.
		/// </summary>
		public static WebBrowser Install(Form frmForm)
		{
			WebBrowser wbReport = (WebBrowser)frmForm.Controls["wbReport"];
			FieldInfo fldHost = typeof(WebBrowserBase).GetField("webHost", BindingFlags.NonPublic | BindingFlags.Instance);
			fldHost.SetValue(wbReport, new BrowserStandIn(fldHost.FieldType, new Page()).GetTransparentProxy());
			return wbReport;
		}

		/// <summary>
		/// Shows the form with a stand-in engine and returns the page that its Load built.
		/// </summary>
		public static string LoadPage(Form frmForm)
		{
			using (frmForm)
			{
				WebBrowser wbReport = Install(frmForm);
				frmForm.Show();
				return wbReport.DocumentText;
			}
		}

		public override IMessage Invoke(IMessage objMessage)
		{
			IMethodCallMessage objCall = (IMethodCallMessage)objMessage;
			Type typReturn = ((MethodInfo)objCall.MethodBase).ReturnType;
			object objResult = null;

			if (objCall.MethodName == "set_OuterHTML")
				m_objPage.Html = (string)objCall.Args[0];
			else if (objCall.MethodName == "get_OuterHTML")
				objResult = m_objPage.Html;
			else if (typReturn.IsInterface)
				objResult = new BrowserStandIn(typReturn, m_objPage).GetTransparentProxy();
			else if (typReturn.IsValueType && typReturn != typeof(void))
				objResult = Activator.CreateInstance(typReturn);

			return new ReturnMessage(objResult, null, 0, objCall.LogicalCallContext, objCall);
		}
	}
}
