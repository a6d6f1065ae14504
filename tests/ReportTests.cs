/*
 * Writes orders of both crafts, opens the report the way a start with no argument does, and checks
 * the page through BrowserStandIn. Larges are numbered by their Arrow{#} ids in page order, and
 * Large cuts out one large's block so each assertion looks at that block alone. Small builds the
 * expected markup of one small line. The tests check the large counts, which smalls fill which
 * large, open or closed state, rewards, and the messages of an empty report.
 */
using System.IO;
using Xunit;

namespace UO_Bulk_Order_Deed_Rewards.Tests
{
	// Job 1: the large order report, as the program starts it with no argument
	public class ReportTests : FilesBesideExe
	{
		private const string FarmerSet = "Farmer Set (straw hat, tunic, long pants, boots)";

		private static string LoadReport()
		{
			return BrowserStandIn.LoadPage(Program.CreateForm(new string[0]));
		}

		// The part of the page that shows large number intIndex: its arrow, smalls and rewards
		private static string Large(string strPage, int intIndex)
		{
			// Matching the closing quote keeps "Arrow1" from also matching "Arrow10".
			int intStart = strPage.IndexOf("id=\"Arrow" + intIndex + "\"");
			Assert.True(intStart != -1, "large " + intIndex + " is missing");
			// Searching from intStart + 1 skips the arrow just found. The last large runs to the
			// end of the page.
			int intEnd = strPage.IndexOf("id=\"Arrow", intStart + 1);
			return strPage.Substring(intStart, (intEnd == -1 ? strPage.Length : intEnd) - intStart);
		}

		private static string Small(string strColour, string strName)
		{
			// For example, Small("Green", "Halberd") gives style="color:Green;">a</span> Halberd,
			// and a red small uses "r".
			return "style=\"color:" + strColour + ";\">" + (strColour == "Green" ? "a" : "r") + "</span> " + strName;
		}

		[Fact]
		public void ReportShowsLargesTheirSmallsAndRewards()
		{
			WriteMyBODs(
				Row("Blacksmith", 20, true, "Large Chainmail", "Valorite", "Large Chainmail", 1),
				Row("Blacksmith", 10, false, "Large Polearms", "Iron", "Large Polearms", 1),
				Row("Tailor", 10, false, "Large 4 Part", "Cloth", FarmerSet, 2),
				Row("Blacksmith", 20, true, "Small", "Valorite", "Chainmail Coif", 1),
				Row("Blacksmith", 20, true, "Small", "Iron", "Chainmail Tunic", 1),
				Row("Blacksmith", 10, false, "Small", "Iron", "Bardiche", 1),
				Row("Blacksmith", 10, false, "Small", "Iron", "Halberd", 1),
				Row("Tailor", 10, false, "Small", "Cloth", "Straw Hat", 1));

			string strPage = LoadReport();

			// There are four larges because the Farmer Set row has a Total of 2 and is listed as
			// two larges, added to the two blacksmith larges.
			Assert.Contains("Total Larges: 4<br />", strPage);
			Assert.Contains("Blacksmith Larges: 2<br />", strPage);
			Assert.Contains("Tailor Larges: 2<br />", strPage);
			Assert.DoesNotMatch(@"\{[^\s{}]+\}", strPage);

			string strChainmail = Large(strPage, 0);
			// Chainmail, with smalls still missing, is expected open: arrow 6 and a visible block.
			Assert.Contains(">6</span>", strChainmail);
			Assert.Contains("<b>Large Chainmail</b> (20, Exceptional, Valorite)", strChainmail);
			Assert.Contains("visibility:visible;display:block;", strChainmail);
			Assert.Contains(Small("Green", "Chainmail Coif"), strChainmail);
			Assert.Contains(Small("Red", "Chainmail Leggings"), strChainmail);
			// The Tunic row is Iron, not Valorite, so it cannot fill this large and stays red.
			Assert.Contains(Small("Red", "Chainmail Tunic"), strChainmail);
			Assert.Contains("Agapite Runic Hammer (50% Chance)<br />Ancient Smithy Hammer +30 (30% Chance)<br />Blacksmithing Power Scroll +20 (20% Chance)", strChainmail);

			string strPolearms = Large(strPage, 1);
			// Polearms, with every small green, is expected closed: arrow 4 and a hidden block.
			Assert.Contains(">4</span>", strPolearms);
			Assert.Contains("visibility:hidden;display:none;", strPolearms);
			Assert.Contains(Small("Green", "Bardiche"), strPolearms);
			Assert.Contains(Small("Green", "Halberd"), strPolearms);
			Assert.Contains("Leather Gloves of Mining +1 (60% Chance)<br />Sturdy Pickaxe (40% Chance)", strPolearms);

			// The one Straw Hat fills the copy that comes first
			string strFirstFarmer = Large(strPage, 2);
			Assert.Contains("<b>Farmer Set</b> (10, Normal, Cloth)", strFirstFarmer);
			Assert.Contains(Small("Green", "Straw Hat"), strFirstFarmer);
			Assert.Contains(Small("Red", "Boots"), strFirstFarmer);
			Assert.Contains("Brown Bear Rug (50% Chance)<br />Polar Bear Rug (50% Chance)", strFirstFarmer);
			// Index 3 is the second Farmer Set copy. The only Straw Hat has already filled the
			// first copy, so here it shows red.
			Assert.Contains(Small("Red", "Straw Hat"), Large(strPage, 3));
		}

		[Fact]
		public void SmallFillsOnlyTheLargeThatMatchesItsCountQualityAndMaterial()
		{
			// The two larges differ only in count, so the count-10 Halberd may fill only the
			// second one.
			WriteMyBODs(
				Row("Blacksmith", 15, false, "Large Polearms", "Gold", "Large Polearms", 1),
				Row("Blacksmith", 10, false, "Large Polearms", "Gold", "Large Polearms", 1),
				Row("Blacksmith", 10, false, "Small", "Gold", "Halberd", 1));

			string strPage = LoadReport();

			Assert.Contains(Small("Red", "Halberd"), Large(strPage, 0));
			Assert.Contains(Small("Green", "Halberd"), Large(strPage, 1));
			// With no tailor rows, the tailor section shows this message instead of any larges.
			Assert.Contains("No Tailor Larges were found.", strPage);
		}

		[Theory]
		[InlineData(null)]
		[InlineData("<MyBODs><BOD>")]
		public void MissingOrUnreadableFileGivesTheEmptyReport(string strContent)
		{
			// null leaves no file, because Dispose removed it. The other case is truncated XML
			// that cannot be read.
			if (strContent != null)
				File.WriteAllText(PathOf("My BODs.xml"), strContent);

			string strPage = LoadReport();

			Assert.Contains("Total Larges: 0<br />", strPage);
			Assert.Contains("No Blacksmith Larges were found.", strPage);
			Assert.Contains("No Tailor Larges were found.", strPage);
		}
	}
}
