using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// The tests write files beside the test exe, where the program reads them: one test at a time
[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly)]

namespace UO_Bulk_Order_Deed_Rewards.Tests
{
	// Writes the user's files beside the test exe and removes them after each test
	public abstract class FilesBesideExe : IDisposable
	{
		private static readonly string[] m_strFileNames = { "My BODs.xml", "Blacksmith Filter.xml", "Tailor Filter.xml" };

		protected static string PathOf(string strFileName)
		{
			return Path.Combine(Application.StartupPath, strFileName);
		}

		protected static void WriteMyBODs(params string[] strRows)
		{
			File.WriteAllText(PathOf("My BODs.xml"), "<MyBODs>" + string.Concat(strRows) + "</MyBODs>");
		}

		protected static string Row(string strMyBODType, int intCount, bool bolExceptional, string strType, string strMaterial, string strBODName, int intTotal)
		{
			return string.Format("<BOD><MYBODType>{0}</MYBODType><Count>{1}</Count><Exceptional>{2}</Exceptional><Type>{3}</Type>"
				+ "<Material>{4}</Material><BODName>{5}</BODName><Total>{6}</Total></BOD>",
				strMyBODType, intCount, bolExceptional, strType, strMaterial, strBODName, intTotal);
		}

		public void Dispose()
		{
			foreach (string strFileName in m_strFileNames)
				File.Delete(PathOf(strFileName));
		}
	}
}
