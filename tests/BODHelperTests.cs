/*
 * Checks BODHelper against the point tables and item lists read from the files beside the exe,
 * using a helper built by Program.CreateBODHelper in the same way the export builds one. Rewards
 * are compared as text joined with "; ", so both the order of the items and their percentages must
 * match. The other facts cover the resource sums of items and larges, the category lookups, the
 * FixName and FixVersion rules, and which smalls can fill a large.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace UO_Bulk_Order_Deed_Rewards.Tests
{
	// Jobs 3 and 4: rewards, resources and categories from the tables and item lists shipped beside the exe
	public class BODHelperTests
	{
		/// <summary>
		/// xUnit creates a new instance of the class for each test, so each test gets its own
		/// helper loaded from the files.
		/// </summary>
		private readonly BODHelper m_objBODHelper = Program.CreateBODHelper();

		/// <summary>
		/// Joins the rewards with "; " just as Program.LoadMyBODs does, so the expected strings are
		/// the same text the export receives. An empty array gives "".
		/// </summary>
		private static string Rewards(BODHelper.RewardItem[] udtRewards)
		{
			return string.Join("; ", Array.ConvertAll(udtRewards, udtReward => udtReward.ToString()));
		}

		[Fact]
		public void BlacksmithRewardsAreThoseOfTheRangeThatCoversThePoints()
		{
			// 50 + 200 + 400 + 550 = 1200 points
			Assert.Equal("Verite Runic Hammer (40% Chance); Valorite Runic Hammer (30% Chance); Ancient Smithy Hammer +60 (30% Chance)",
				Rewards(m_objBODHelper.CalculateBlacksmithReward(20, true, "Large Platemail", "Valorite")));
			// A normal order of 10 Small Iron gives the same pair that the next test expects from
			// only its 10 base points.
			Assert.Equal("Sturdy Shovel (50% Chance); Sturdy Pickaxe (50% Chance)",
				Rewards(m_objBODHelper.CalculateBlacksmithReward(10, false, "Small", "Iron")));
		}

		[Fact]
		public void BlacksmithRewardsWithoutThePointTablesCountOnlyTheBasePoints()
		{
			// Moves the shipped point table aside so the helper created inside the try finds no
			// file.
			string strPointTables = Path.Combine(Application.StartupPath, "Blacksmith Point Tables.xml");
			File.Move(strPointTables, strPointTables + ".off");
			try
			{
				// 10 points: the type and the material are worth nothing without the table
				Assert.Equal("Sturdy Shovel (50% Chance); Sturdy Pickaxe (50% Chance)",
					Rewards(Program.CreateBODHelper().CalculateBlacksmithReward(10, false, "Large Platemail", "Valorite")));
			}
			finally
			{
				// Restoring the table in finally puts it back even when the assertion fails,
				// because the other tests read it.
				File.Move(strPointTables + ".off", strPointTables);
			}
		}

		[Fact]
		public void StuddedGlovesOfMiningRaiseTheFortyPercentRewardsOnEachCall()
		{
			// Asserting the same text twice on the same helper checks that repeating a calculation
			// leaves its result unchanged.
			const string strExpected = "Studded Gloves of Mining +3 (10% Chance); Gargoyle's Pickaxe (45% Chance); Prospector's Tool (45% Chance)";

			// 50 + 200 = 250 points
			Assert.Equal(strExpected, Rewards(m_objBODHelper.CalculateBlacksmithReward(20, true, "Small", "Iron")));
			Assert.Equal(strExpected, Rewards(m_objBODHelper.CalculateBlacksmithReward(20, true, "Small", "Iron")));
		}

		/// <summary>
		/// Each row gives the count, quality, type, material and expected joined rewards. In the
		/// last row, "" means the calculation returns an empty array.
		/// </summary>
		[Theory]
		[InlineData(10, false, "Small", "Spined", "Colored Cloth (60% Chance); Sandals (40% Chance)")]
		[InlineData(20, true, "Large 4 Part", "Cloth", "Clothing Bless Deed (60% Chance); Tailoring Power Scroll +5 (40% Chance)")]
		[InlineData(15, false, "Large 5 Part", "Barbed", "Spined Runic Sewing Kit (70% Chance); Tailoring Power Scroll +10 (30% Chance)")]
		[InlineData(20, true, "Large 6 Part", "Barbed", "Barbed Runic Sewing Kit (70% Chance); Tailoring Power Scroll +20 (30% Chance)")]
		[InlineData(20, true, "Large 6 Part", "Cloth", "")]
		public void TailorRewardsUseThePointTableOfTheOrdersType(int intCount, bool bolExceptional, string strType, string strMaterial, string strExpected)
		{
			Assert.Equal(strExpected, Rewards(m_objBODHelper.CalculateTailorReward(intCount, bolExceptional, strType, strMaterial)));
		}

		[Fact]
		public void ResourcesOfItemsAndLargesComeFromTheItemLists()
		{
			// A large's name gives the sum of its items' ingots. The additions show each item's
			// count, and a large name that is not recognised gives 0.
			Assert.Equal(8, m_objBODHelper.GetBaseIngotCount("Katana"));
			Assert.Equal(10 + 20 + 18, m_objBODHelper.GetBaseIngotCount("Large Chainmail"));
			Assert.Equal(12 + 12 + 14 + 16 + 14 + 14, m_objBODHelper.GetBaseIngotCount("Large Axes"));
			Assert.Equal(0, m_objBODHelper.GetBaseIngotCount("Large Spoons"));

			const string strFarmerSet = "Farmer Set (straw hat, tunic, long pants, boots)";
			// Tailor sets are looked up by their full name, including the bracketed item list, and
			// each resource is summed over the items separately.
			Assert.Equal(10 + 24 + 8, m_objBODHelper.GetBaseClothCount(strFarmerSet));
			Assert.Equal(8, m_objBODHelper.GetBaseLeatherCount(strFarmerSet));
			Assert.Equal(0, m_objBODHelper.GetBaseBoneCount(strFarmerSet));

			const string strBoneSet = "Bone Set (bone armor, bone arms, bone gloves, bone helmet, bone leggings)";
			Assert.Equal(12 + 8 + 6 + 4 + 10, m_objBODHelper.GetBaseLeatherCount(strBoneSet));
			Assert.Equal(10 + 4 + 2 + 2 + 6, m_objBODHelper.GetBaseBoneCount(strBoneSet));
			Assert.Equal(0, m_objBODHelper.GetBaseClothCount("Fur Cape"));
		}

		[Fact]
		public void CategoriesComeFromTheItemLists()
		{
			// "katana" in lower case still finds "Swords", so this lookup ignores case.
			Assert.Equal("Swords", m_objBODHelper.GetSmithCategory("katana"));
			Assert.Equal("Footwear", m_objBODHelper.GetTailorCategory("Thigh Boots"));
			// A tailor item asked of the smith list gives "" rather than failing.
			Assert.Equal("", m_objBODHelper.GetSmithCategory("Fur Cape"));
		}

		[Fact]
		public void FixNameAndFixVersionKeepWhatTheyDoNotMatch()
		{
			// FixName drops the bracketed item list and FixVersion drops everything from "+".
			// Input that does not match comes back unchanged.
			Assert.Equal("Hat Set", BODHelper.FixName("Hat Set (tricorne hat, cap, wide-brim hat, tall straw hat)"));
			Assert.Equal("Large Maces", BODHelper.FixName("Large Maces"));
			Assert.Equal("1.2.3", BODHelper.FixVersion("1.2.3+4f5e6d"));
			Assert.Equal("1.2", BODHelper.FixVersion("1.2"));
		}

		[Fact]
		public void SmallFillsLargeOnlyWithTheSameCountQualityAndMaterial()
		{
			BODHelper.BOD udtLarge = new BODHelper.BOD(20, "Large Chainmail", "Gold", true);
			// The only difference between these two smalls is quality, and that alone decides
			// whether the small can fill the large.
			Assert.True(BODHelper.BODCanBeFilledBy(udtLarge, new BODHelper.BOD(20, "Small", "Gold", true)));
			Assert.False(BODHelper.BODCanBeFilledBy(udtLarge, new BODHelper.BOD(20, "Small", "Gold", false)));
		}
	}
}
