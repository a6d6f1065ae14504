/*
 * Builds "My BODs.xml" with rows of both crafts, sometimes saves a filter file, starts the export
 * through Program.CreateForm as the command line does, and reads the page with
 * BrowserStandIn.LoadPage. The tests check that only the chosen craft is listed, the totals, the
 * resources, the rewards split onto separate lines at "; ", file order, the filter block being
 * shown or hidden, and that no {NAME} placeholder is left. The last test reads a saved filter
 * back.
 */
using System.IO;
using Xunit;

namespace UO_Bulk_Order_Deed_Rewards.Tests
{
	// Jobs 2 and 5: the "My BODs" export, as the program starts it with Blacksmith or Tailor, and its filter store
	public class ExportTests : FilesBesideExe
	{
		/// <summary>
		/// The full name is stored as BODName, because the resource lookups need the name with its
		/// item list.
		/// </summary>
		private const string FarmerSet = "Farmer Set (straw hat, tunic, long pants, boots)";

		private static void WriteBothCrafts()
		{
			WriteMyBODs(
				Row("Tailor", 10, false, "Large 4 Part", "Cloth", FarmerSet, 2),
				Row("Blacksmith", 20, false, "Large Platemail", "Valorite", "Large Platemail", 1),
				Row("Tailor", 15, true, "Small", "Horned", "Fur Cape", 1));
		}

		[Fact]
		public void TailorExportListsTheTailorOrdersAndTheSavedFilter()
		{
			WriteBothCrafts();
			// Saved where the Tailor export reads its filter. Enabled is true, so the filter block
			// should be visible.
			Filter.SaveFilter(new FilterInfo(true, "Large", "10", "Normal", "Cloth", "Type", "Large"), PathOf("Tailor Filter.xml"));

			string strPage = BrowserStandIn.LoadPage(Program.CreateForm(new[] { "Tailor" }));

			Assert.Contains("<h2 class=\"Tailor\">My Tailor BODs</h2>", strPage);
			Assert.Contains("Total BODs: 2<br />", strPage);
			// Cloth 420 is (10 + 24 + 8) × 10 and Leather 80 is 8 × 10, using the Farmer Set base
			// counts times the order's count.
			Assert.Contains("<tr><td>2</td><td>10</td><td>False</td><td>Large 4 Part</td><td>Cloth</td><td>Cloth: 420<br />Leather: 80</td>"
				+ "<td>Brown Bear Rug (50% Chance)<br />Polar Bear Rug (50% Chance)</td></tr>", strPage);
			// This order's Resources cell is expected to read "None".
			Assert.Contains("<tr><td>1</td><td>15</td><td>True</td><td>Small</td><td>Horned</td><td>None</td>"
				+ "<td>Light Flower Tapestry (50% Chance)<br />Dark Flower Tapestry (50% Chance)</td></tr>", strPage);
			// The Farmer Set row comes before the Fur Cape row in the file, so it must come first
			// on the page.
			Assert.True(strPage.IndexOf("Large 4 Part") < strPage.IndexOf("Horned"));
			Assert.DoesNotContain("Valorite", strPage);

			Assert.Contains("visibility:visible;display:block;", strPage);
			Assert.Contains("Type: Large<br />", strPage);
			Assert.Contains("Quantity: 10<br />", strPage);
			Assert.Contains("Quality: Normal<br />", strPage);
			Assert.Contains("Material: Cloth<br />", strPage);
			Assert.Contains("Show: Type: Large", strPage);
			// Matches a leftover token such as {REWARD}. CSS blocks like "{ font-family: ... }"
			// contain spaces, so they do not match.
			Assert.DoesNotMatch(@"\{[^\s{}]+\}", strPage);
		}

		[Fact]
		public void BlacksmithExportShowsIngotsAndHidesAMissingFilter()
		{
			WriteBothCrafts();

			string strPage = BrowserStandIn.LoadPage(Program.CreateForm(new[] { "Blacksmith" }));

			Assert.Contains("<h2 class=\"Blacksmith\">My Blacksmith BODs</h2>", strPage);
			Assert.Contains("Total BODs: 1<br />", strPage);
			// For a count of 20, "Ingots: 2,000" is a base of 100 ingots times 20, shown with a
			// thousands separator.
			Assert.Contains("<td>Large Platemail</td><td>Valorite</td><td>Ingots: 2,000</td>"
				+ "<td>Bronze Runic Hammer (50% Chance)<br />Gold Runic Hammer (30% Chance)<br />Blacksmithing Power Scroll +15 (20% Chance)</td>", strPage);
			// No Blacksmith Filter.xml is written, so the filter block is expected to be hidden.
			Assert.Contains("visibility:hidden;display:none;", strPage);
		}

		[Fact]
		public void UnreadableRowIsLeftOutAndAnUnreadableFileGivesNoOrders()
		{
			// An empty Count cannot be converted to a number, so LoadMyBODs skips that row and
			// keeps the next one.
			WriteMyBODs(Row("Tailor", 10, false, "Small", "Cloth", "Straw Hat", 1).Replace("<Count>10</Count>", "<Count></Count>"),
				Row("Tailor", 15, true, "Small", "Horned", "Fur Cape", 1));

			string strPage = BrowserStandIn.LoadPage(Program.CreateForm(new[] { "Tailor" }));

			Assert.Contains("Total BODs: 1<br />", strPage);
			Assert.Contains("<td>15</td><td>True</td><td>Small</td><td>Horned</td>", strPage);
			Assert.DoesNotContain("<td>Cloth</td>", strPage);

			// The truncated XML makes reading fail, and LoadMyBODs turns that into an empty list.
			File.WriteAllText(PathOf("My BODs.xml"), "<MyBODs><BOD>");

			Assert.Contains("Total BODs: 0<br />", BrowserStandIn.LoadPage(Program.CreateForm(new[] { "Tailor" })));
		}

		[Fact]
		public void SavedFilterLoadsBackAndAMissingOneIsDisabled()
		{
			FilterInfo udtSaved = new FilterInfo(true, "Small", "20", "Exceptional", "Barbed", "Type", "Small");
			Filter.SaveFilter(udtSaved, PathOf("Blacksmith Filter.xml"));

			// Compared with Equals, so every saved field must come back the same.
			Assert.Equal(udtSaved, Filter.LoadFilter(PathOf("Blacksmith Filter.xml")));
			// No Tailor filter file exists here, because Dispose removes the filter files after
			// each test.
			Assert.False(Filter.LoadFilter(PathOf("Tailor Filter.xml")).Enabled);
		}
	}
}
