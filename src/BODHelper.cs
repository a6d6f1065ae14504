/*
 * Loads blacksmith and tailor reward and point tables from XML files in the program's startup
 * folder, then works out which rewards an order's point total can earn and how much ingot, cloth,
 * leather and bone its items need. The constructor creates empty collections and then runs the two
 * loaders, which replace or fill them. CalculateBlacksmithReward and CalculateTailorReward add up
 * size, quality, type and material points and return every reward whose inclusive range holds the
 * total. The item lists used for material counts arrive through the public properties. The GetBase
 * methods search those lists by name, case-insensitively, and add up the component pieces when
 * given a set name. The nested types carry order data (BOD, SmallBOD), loaded table rows
 * (ListItem) and rewards (RewardItem).
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace UO_Bulk_Order_Deed_Rewards
{
	/// <summary>
	/// An instance reads its tables only once, in the constructor, so edits to the XML files take
	/// effect only in a new instance.
	/// </summary>
	public class BODHelper
	{
		#region Inner Classes and Enumerations...

		/// <summary>
		/// A table row read from XML. Value and Extended stay as strings and are converted to
		/// numbers only when a calculation uses them.
		/// </summary>
		public struct ListItem
		{
			public string Text;
			public string Value;
			/// <summary>
			/// Extended is filled only for blacksmith type rows, where "0" means material points
			/// are still added on top of the type's points.
			/// </summary>
			public string Extended;

			public ListItem(string strText)
			{
				this.Text = strText;
				this.Value = "";
				this.Extended = "";
			}

			public ListItem(string strText, string strValue)
			{
				this.Text = strText;
				this.Value = strValue;
				this.Extended = "";
			}

			public ListItem(string strText, string strValue, string strExtended)
			{
				this.Text = strText;
				this.Value = strValue;
				this.Extended = strExtended;
			}

			/// <summary>
			/// Returning only Text means anything that displays the item shows its name and not its
			/// point value.
			/// </summary>
			public override string ToString() 
			{ 
				return this.Text; 
			}
		}

		/// <summary>
		/// One possible reward. It applies when a point total falls between MinimumPoints and
		/// MaximumPoints, with both ends included.
		/// </summary>
		public struct RewardItem
		{
			public string Reward;
			public double MinimumPoints;
			public double MaximumPoints;
			public int PercentChance;

			public RewardItem(string strReward, double dblMinimumPoints, double dblMaximumPoints, int intPercentChance)
			{
				this.Reward = strReward;
				this.MinimumPoints = dblMinimumPoints;
				this.MaximumPoints = dblMaximumPoints;
				this.PercentChance = intPercentChance;
			}

			/// <summary>
			/// For example, a reward named "Cloth" with PercentChance 40 prints as "Cloth (40%
			/// Chance)".
			/// </summary>
			public override string ToString()
			{
				return string.Format("{0} ({1}% Chance)", this.Reward, this.PercentChance);
			}
		}

		/// <summary>
		/// A class rather than a struct, so SmallBOD objects in a BOD's Smalls list are shared by
		/// reference unless Copy rebuilds them.
		/// </summary>
		public class SmallBOD
		{
			#region Fields ...
			/// <summary>
			/// Starts as false in the constructor.
			/// </summary>
			public bool Owned;
			public string Name = "";
			#endregion Fields

			#region Constructor ...
			public SmallBOD(string strName)
			{
				this.Name = strName;
				this.Owned = false;
			}
			#endregion Constructor

			#region Overridden Methods ...
			public override string ToString()
			{
				return string.Format("Name: {0}; Owned: {1}", this.Name, this.Owned);
			}
			#endregion Overridden Methods
		}

		/// <summary>
		/// A value type holding a reference-type list: assigning one BOD to another copies the
		/// fields but both then point at the same Smalls list, which is why Copy exists.
		/// </summary>
		public struct BOD
		{
			#region Fields ...
			public MyBODTypes MyBODType;
			public int Count;
			public string Type;
			public string Material;
			public bool Exceptional;
			public int PercentChance;

			//For large BODs
			public string BODName;
			public int Ingots;
			public int Cloth;
			public int Leather;
			public int Bones;
			public int Total;
			/// <summary>
			/// Never null after either constructor, Clear or Copy. A BOD made with the default
			/// parameterless constructor has it null until one of those runs.
			/// </summary>
			public List<SmallBOD> Smalls;
			public string Reward;
			#endregion Fields ...

			#region Constructors ...
			/// <summary>
			/// Gives every large-order field a non-null empty value, so string concatenation and
			/// list access work without null checks.
			/// </summary>
			public BOD(int intCount, string strType, string strMaterial, bool bolExceptional)
			{
				this.Count = intCount;
				this.Type = strType;
				this.Material = strMaterial;
				this.Exceptional = bolExceptional;
				this.PercentChance = 0;

				this.MyBODType = BODHelper.MyBODTypes.Unassigned;
				this.BODName = "";
				this.Ingots = 0;
				this.Cloth = 0;
				this.Leather = 0;
				this.Bones = 0;
				this.Total = 1;
				this.Smalls = new List<SmallBOD>();
				this.Reward = "";
			}

			/// <summary>
			/// Same as the four-argument constructor except that PercentChance comes from the
			/// caller rather than defaulting to 0.
			/// </summary>
			public BOD(int intCount, string strType, string strMaterial, bool bolExceptional, int intPercentChance)
			{
				this.Count = intCount;
				this.Type = strType;
				this.Material = strMaterial;
				this.Exceptional = bolExceptional;
				this.PercentChance = intPercentChance;

				this.MyBODType = BODHelper.MyBODTypes.Unassigned;
				this.BODName = "";
				this.Ingots = 0;
				this.Cloth = 0;
				this.Leather = 0;
				this.Bones = 0;
				this.Total = 1;
				this.Smalls = new List<SmallBOD>();
				this.Reward = "";
			}
			#endregion Constructors ...

			#region Overridden Methods ...
			/// <summary>
			/// Builds "Count Quality Type Material", for example 20, exceptional, "Platemail
			/// Tunic", "Iron" gives "20 Exceptional Platemail Tunic Iron"; false for Exceptional
			/// prints "Normal".
			/// </summary>
			public override string ToString()
			{
				string strValue = this.Count.ToString() + " ";

				if (this.Exceptional)
					strValue += "Exceptional ";
				else
					strValue += "Normal ";

				strValue += this.Type + " " + this.Material;

				return strValue;
			}

			/// <summary>
			/// The "0" format rounds PercentChance to a whole number, e.g. 45 appends " (45%
			/// Chance)".
			/// </summary>
			public string ToString(bool bolShowPercentChance)
			{
				string strValue = this.ToString();
				if (bolShowPercentChance)
					strValue += " (" + this.PercentChance.ToString("0") + "% Chance)";
				
				return strValue;
			}

			/// <summary>
			/// Same layout as ToString, but with BODName in the place of Type, for large orders
			/// named by set.
			/// </summary>
			public string ToNameString()
			{
				string strValue = this.Count.ToString() + " ";

				if (this.Exceptional)
					strValue += "Exceptional ";
				else
					strValue += "Normal ";

				strValue += this.BODName + " " + this.Material;

				return strValue;
			}
			#endregion Overridden Methods ...

			#region Public Functions ...
			/// <summary>
			/// Replaces Smalls with a new empty list instead of clearing the old one, so any other
			/// BOD copy still holding the old list keeps its entries.
			/// </summary>
			public void Clear()
			{
				this.Count = 0;
				this.Type = "";
				this.Material = "";
				this.Exceptional = false;
				this.PercentChance = 0;

				this.MyBODType = BODHelper.MyBODTypes.Unassigned;
				this.BODName = "";
				this.Ingots = 0;
				this.Cloth = 0;
				this.Leather = 0;
				this.Bones = 0;
				this.Total = 0;
				this.Smalls = new List<SmallBOD>();
			}

			/// <summary>
			/// Starts from new BOD(), so any field not assigned below keeps its default value.
			/// </summary>
			public BOD Copy()
			{
				BOD udtNewBod = new BOD();
				udtNewBod.Count = this.Count;
				udtNewBod.Type = this.Type;
				udtNewBod.Material = this.Material;
				udtNewBod.Exceptional = this.Exceptional;
				udtNewBod.PercentChance = this.PercentChance;

				udtNewBod.MyBODType = this.MyBODType;
				udtNewBod.BODName = this.BODName;
				udtNewBod.Ingots = this.Ingots;
				udtNewBod.Cloth = this.Cloth;
				udtNewBod.Leather = this.Leather;
				udtNewBod.Bones = this.Bones;
				udtNewBod.Total = this.Total;

				// Builds a new list with new SmallBOD objects, so changing the copy's smalls never
				// affects the original. Each one is built through the constructor from its Name
				// alone.
				udtNewBod.Smalls = new List<SmallBOD>();
				for(int intCounter = 0; intCounter < this.Smalls.Count; intCounter++)
					udtNewBod.Smalls.Add(new SmallBOD(this.Smalls[intCounter].Name));

				return udtNewBod;
			}
			#endregion Public Functions ...
		}

		/// <summary>
		/// Unassigned is the first member, so it is also the default value of a new BOD.
		/// </summary>
		public enum MyBODTypes
		{
			Unassigned,
			Blacksmith,
			Tailor
		}

		/// <summary>
		/// One blacksmith item and the ingots it takes. GetBaseIngotCount and GetSmithCategory look
		/// it up by Name.
		/// </summary>
		public struct SmithBODItem
		{
			#region Fields ...
			public string Name;
			public int Ingots;
			public string Category;
			#endregion Fields ...

			#region Constructor ...
			public SmithBODItem(string strName, int intIngots, string strCategory)
			{
				this.Name = strName;
				this.Ingots = intIngots;
				this.Category = strCategory;
			}
			#endregion Constructor ...

			#region Overridden Methods ...
			public override string ToString()
			{
				return this.Name + "; " + this.Category;
			}
			#endregion Overridden Methods
		}

		/// <summary>
		/// One tailor item with its cloth, leather and bone amounts. The GetBase methods read the
		/// field that matches the material they count.
		/// </summary>
		public struct TailorBODItem
		{
			#region Fields ...
			public string Name;
			public int Cloth;
			public int Leather;
			public int Bones;
			public string Category;
			#endregion Fields ...

			#region Constructor ...
			public TailorBODItem(string strName, int intCloth, int intLeather, int intBones, string strCategory)
			{
				this.Name = strName;
				this.Cloth = intCloth;
				this.Leather = intLeather;
				this.Bones = intBones;
				this.Category = strCategory;
			}
			#endregion Constructor ...

			#region Overridden Methods ...
			public override string ToString()
			{
				return this.Name + "; " + this.Category;
			}
			#endregion Overridden Methods
		}
		#endregion Inner Classes and Enumerations...

		#region Fields ...
		/// <summary>
		/// This class never adds to these two lists itself; they start empty and are filled only
		/// through the SmithBODItems and TailorBODItems properties.
		/// </summary>
		private List<SmithBODItem> m_lstSmithBODItems;
		private List<TailorBODItem> m_lstTailorBODItems;

		/// <summary>
		/// Boxed ListItem rows from the "Type" table: Text is the item type, Value its points,
		/// Extended the flag checked in CalculateBlacksmithReward.
		/// </summary>
		private ArrayList m_arBPointTable;
		/// <summary>
		/// Boxed ListItem rows from the "Material" table: Text is the material name and Value the
		/// points added for it.
		/// </summary>
		private ArrayList m_arBMaterials;

		/// <summary>
		/// Start as one-element arrays holding a default RewardItem (range 0 to 0). A loader
		/// replaces an array only when its reward file exists.
		/// </summary>
		private RewardItem[] m_udtBlacksmithRewards;
		private RewardItem[] m_udtTailorRewards;

		/// <summary>
		/// Material point tables for tailor orders. Each row's Text is a material and Value its
		/// points; CalculateTailorReward picks the list from the order's type string.
		/// </summary>
		private List<ListItem> m_lstTailorSmallPointTable;
		private List<ListItem> m_lstTailor4PartPointTable;
		private List<ListItem> m_lstTailor5PartPointTable;
		private List<ListItem> m_lstTailor6PartPointTable;
		#endregion Fields ...
		
		#region Public Properties...
		/// <summary>
		/// Returns the live list, not a copy, so callers' edits change what the lookup methods see.
		/// </summary>
		public List<SmithBODItem> SmithBODItems
		{
			get
			{
				return m_lstSmithBODItems;
			}
			set
			{
				this.m_lstSmithBODItems = value;
			}
		}

		public List<TailorBODItem> TailorBODItems
		{
			get 
			{
				return m_lstTailorBODItems;
			}
			set
			{
				this.m_lstTailorBODItems = value;
			}
		}

		public RewardItem[] BlacksmithRewards
		{
			get
			{
				return this.m_udtBlacksmithRewards;
			}
			set
			{
				this.m_udtBlacksmithRewards = value;
			}
		}

		public RewardItem[] TailorRewards
		{
			get
			{
				return this.m_udtTailorRewards;
			}
			set
			{
				this.m_udtTailorRewards = value;
			}
		}

		public List<ListItem> TailorSmallPointTable
		{
			get
			{
				return this.m_lstTailorSmallPointTable;
			}
			set
			{
				this.m_lstTailorSmallPointTable = value;
			}
		}

		public List<ListItem> Tailor4PartPointTable
		{
			get
			{
				return this.m_lstTailor4PartPointTable;
			}
			set
			{
				this.m_lstTailor4PartPointTable = value;
			}
		}

		public List<ListItem> Tailor5PartPointTable
		{
			get
			{
				return this.m_lstTailor5PartPointTable;
			}
			set
			{
				this.m_lstTailor5PartPointTable = value;
			}
		}

		public List<ListItem> Tailor6PartPointTable
		{
			get
			{
				return this.m_lstTailor6PartPointTable;
			}
			set
			{
				this.m_lstTailor6PartPointTable = value;
			}
		}

		#endregion Public Properties...
		
		#region Constructors ...
		/// <summary>
		/// Every collection must exist before the loaders run, because the point-table loaders add
		/// to these lists rather than replace them.
		/// </summary>
		public BODHelper()
		{
			this.m_lstSmithBODItems = new List<SmithBODItem>();
			this.m_lstTailorBODItems = new List<TailorBODItem>();

			this.m_arBPointTable = new ArrayList();
			this.m_arBMaterials = new ArrayList();

			// If a reward file is missing this placeholder stays. Its 0-to-0 range matches only a
			// total of exactly 0, such as an unexpected size with no other points.
			this.m_udtBlacksmithRewards = new RewardItem[]{new RewardItem()};
			this.m_udtTailorRewards = new RewardItem[] { new RewardItem() };

			this.m_lstTailorSmallPointTable = new List<ListItem>();
			this.m_lstTailor4PartPointTable = new List<ListItem>();
			this.m_lstTailor5PartPointTable = new List<ListItem>();
			this.m_lstTailor6PartPointTable = new List<ListItem>();

			// The blacksmith tables load before the tailor tables, but neither depends on the
			// other.
			this.LoadBlacksmithTables();
			this.LoadTailorTables();
		}
		#endregion Constructors ...

		#region Private Functions ...
		/// <summary>
		/// Reads two files from the startup folder. The reward table has no try block, so a bad
		/// file or a non-numeric cell throws out of the constructor. Point-table errors are caught
		/// and dropped.
		/// </summary>
		private void LoadBlacksmithTables()
		{
			string strRewardTablePath = GetStartupPath() + "Blacksmith Reward Table.xml";
			string strPointTablesPath = GetStartupPath() + "Blacksmith Point Tables.xml";

			DataSet dsFile = new DataSet();
			ArrayList arRewards = new ArrayList();

			//Load the reward table...
			if(File.Exists(strRewardTablePath))
			{
				// ReadXml turns each repeated XML element into a table; the reward rows are read
				// from whichever table comes first.
				dsFile.ReadXml(strRewardTablePath);
				// Each row needs Name, MinimumPoints, MaximumPoints and PercentChance columns.
				// PercentChance must be a whole number for Convert.ToInt32.
				for(int i = 0; i < dsFile.Tables[0].Rows.Count; i++)
				{
					arRewards.Add(new RewardItem(dsFile.Tables[0].Rows[i]["Name"].ToString(),
						Convert.ToDouble(dsFile.Tables[0].Rows[i]["MinimumPoints"].ToString()),
						Convert.ToDouble(dsFile.Tables[0].Rows[i]["MaximumPoints"].ToString()),
						Convert.ToInt32(dsFile.Tables[0].Rows[i]["PercentChance"].ToString())));
				}
				// Replaces the placeholder array entirely; rows keep the order they have in the
				// file, and that order carries into the results.
				this.m_udtBlacksmithRewards = (RewardItem[])arRewards.ToArray(typeof(RewardItem));
			}

			//Load the point tables...
			if(File.Exists(strPointTablesPath))
			{
				// Any failure here, such as a missing "Type" table or "Extended" column, ends
				// loading quietly; rows already added stay in the lists.
				try
				{
					dsFile = new DataSet();
					dsFile.ReadXml(strPointTablesPath);

					string strItem = "";
					string strValue = "";
					string strExtended = "";

					for(int i = 0; i < dsFile.Tables["Type"].Rows.Count; i++)
					{
						strItem = dsFile.Tables["Type"].Rows[i]["Item"].ToString();
						strValue = dsFile.Tables["Type"].Rows[i]["Value"].ToString();
						strExtended = dsFile.Tables["Type"].Rows[i]["Extended"].ToString();
						
						// A row with any blank cell is skipped, so every stored type row has all
						// three values.
						if((strItem != "") && (strValue != "") && (strExtended != ""))
						{
							this.m_arBPointTable.Add(new ListItem(strItem, strValue, strExtended));
						}
					}

					// Runs only if the type loop finished without throwing, so a broken type
					// section leaves the material list empty.
					for(int i = 0; i < dsFile.Tables["Material"].Rows.Count; i++)
					{
						strItem = dsFile.Tables["Material"].Rows[i]["Item"].ToString();
						strValue = dsFile.Tables["Material"].Rows[i]["Value"].ToString();

						if((strItem != "") && (strValue != ""))
						{
							this.m_arBMaterials.Add(new ListItem(strItem, strValue));
						}
					}

				}
				catch
				{ }
			}
		}

		/// <summary>
		/// Follows the same pattern as the blacksmith loader, with one reward file and four
		/// material point files. Each point file has its own try block, so a bad file does not stop
		/// the ones after it.
		/// </summary>
		private void LoadTailorTables()
		{
			string strRewardTablePath = GetStartupPath() + "Tailor Reward Table.xml";
			string strSmallPointTablePath = GetStartupPath() + "Tailor Small Point Table.xml";

			DataSet dsFile = new DataSet();
			ArrayList arRewards;

			//Load the reward table...
			if(File.Exists(strRewardTablePath))
			{
				arRewards = new ArrayList();
				dsFile.ReadXml(strRewardTablePath);
				for(int i = 0; i < dsFile.Tables[0].Rows.Count; i++)
				{
					arRewards.Add(new RewardItem(dsFile.Tables[0].Rows[i]["Name"].ToString(),
						Convert.ToDouble(dsFile.Tables[0].Rows[i]["MinimumPoints"].ToString()),
						Convert.ToDouble(dsFile.Tables[0].Rows[i]["MaximumPoints"].ToString()),
						Convert.ToInt32(dsFile.Tables[0].Rows[i]["PercentChance"].ToString())));
				}
				// Unlike the point lists, this array is replaced, not added to.
				this.m_udtTailorRewards = (RewardItem[])arRewards.ToArray(typeof(RewardItem));
			}


			//Load the small point table...
			if(File.Exists(strSmallPointTablePath))
			{
				try
				{
					dsFile = new DataSet();
					dsFile.ReadXml(strSmallPointTablePath);

					string strLItemName = "";
					string strLItemValue = "";
					// Rows need "Name" and "Value" columns; the XML table name does not matter
					// because only the first table is read.
					for(int intCounter = 0; intCounter < dsFile.Tables[0].Rows.Count; intCounter++)
					{
						strLItemName = dsFile.Tables[0].Rows[intCounter]["Name"].ToString();
						strLItemValue = dsFile.Tables[0].Rows[intCounter]["Value"].ToString();

						if((strLItemName != "") && (strLItemValue != ""))
						{
							this.m_lstTailorSmallPointTable.Add(new ListItem(strLItemName, strLItemValue));
						}
					}
				}
				catch
				{ }
			}

			//Load the 4 Part point table...
			string strTailor4PartPointTable = GetStartupPath() + "Tailor 4 Part Point Table.xml";
			// Each point file is optional; a missing one leaves its list empty, so that order type
			// gets no material points.
			if(File.Exists(strTailor4PartPointTable))
			{
				try
				{
					dsFile = new DataSet();
					dsFile.ReadXml(strTailor4PartPointTable);

					string strLItemName = "";
					string strLItemValue = "";
					for(int intCounter = 0; intCounter < dsFile.Tables[0].Rows.Count; intCounter++)
					{
						strLItemName = dsFile.Tables[0].Rows[intCounter]["Name"].ToString();
						strLItemValue = dsFile.Tables[0].Rows[intCounter]["Value"].ToString();

						if((strLItemName != "") && (strLItemValue != ""))
						{
							this.m_lstTailor4PartPointTable.Add(new ListItem(strLItemName, strLItemValue));
						}
					}
				}
				catch
				{ }
			}

			//Load the 5 Part point table...
			string strTailor5PartPointTable = GetStartupPath() + "Tailor 5 Part Point Table.xml";
			if(File.Exists(strTailor5PartPointTable))
			{
				try
				{
					dsFile = new DataSet();
					dsFile.ReadXml(strTailor5PartPointTable);

					string strLItemName = "";
					string strLItemValue = "";
					for(int intCounter = 0; intCounter < dsFile.Tables[0].Rows.Count; intCounter++)
					{
						strLItemName = dsFile.Tables[0].Rows[intCounter]["Name"].ToString();
						strLItemValue = dsFile.Tables[0].Rows[intCounter]["Value"].ToString();

						if((strLItemName != "") && (strLItemValue != ""))
						{
							this.m_lstTailor5PartPointTable.Add(new ListItem(strLItemName, strLItemValue));
						}
					}
				}
				catch
				{ }
			}

			//Load the 6 Part point table...
			string strTailor6PartPointTable = GetStartupPath() + "Tailor 6 Part Point Table.xml";
			if(File.Exists(strTailor6PartPointTable))
			{
				try
				{
					dsFile = new DataSet();
					dsFile.ReadXml(strTailor6PartPointTable);

					string strLItemName = "";
					string strLItemValue = "";
					for(int intCounter = 0; intCounter < dsFile.Tables[0].Rows.Count; intCounter++)
					{
						strLItemName = dsFile.Tables[0].Rows[intCounter]["Name"].ToString();
						strLItemValue = dsFile.Tables[0].Rows[intCounter]["Value"].ToString();

						if((strLItemName != "") && (strLItemValue != ""))
						{
							this.m_lstTailor6PartPointTable.Add(new ListItem(strLItemName, strLItemValue));
						}
					}
				}
				catch
				{ }
			}
		}

		#endregion Private Functions ...

		#region Public Functions ...
		/// <summary>
		/// Case-insensitive linear search that returns the first matching item's category, or an
		/// empty string when nothing matches or the list is empty.
		/// </summary>
		public string GetSmithCategory(string strBODName)
		{
			string strBodCategory = "";
			for(int intCounter = 0; intCounter < this.m_lstSmithBODItems.Count; intCounter++)
			{
				// Both sides are lowered on every pass, so names that differ only in letter case
				// count as the same item.
				if(strBODName.ToLower() == this.m_lstSmithBODItems[intCounter].Name.ToLower())
				{
					strBodCategory = this.m_lstSmithBODItems[intCounter].Category;
					break;
				}
			}

			return strBodCategory;
		}

		public string GetTailorCategory(string strBODName)
		{
			string strBODCategory = "";
			for(int intCounter = 0; intCounter < this.m_lstTailorBODItems.Count; intCounter++)
			{
				if(strBODName.ToLower() == this.m_lstTailorBODItems[intCounter].Name.ToLower())
				{
					strBODCategory = this.m_lstTailorBODItems[intCounter].Category;
					break;
				}
			}

			return strBODCategory;
		}

		/// <summary>
		/// A name without " set (" is looked up directly. A set name is split into its pieces, and
		/// this method is called again for each one.
		/// </summary>
		public int GetBaseClothCount(string strBODName)
		{
			int intClothCount = 0;
			// The lowered name is searched, so "Farmer Set (" also takes the set branch.
			if(strBODName.ToLower().IndexOf(" set (") == -1)
			{
				for(int intCounter = 0; intCounter < this.m_lstTailorBODItems.Count; intCounter++)
				{
					if(this.m_lstTailorBODItems[intCounter].Name.ToLower() == strBODName.ToLower())
					{
						intClothCount = this.m_lstTailorBODItems[intCounter].Cloth;
						break;
					}
				}
			}
			else
			{
				//This is a special case...
				//We have to compute the cloth based on the piece sizes on the component BODs...
				switch(strBODName.ToLower())
				{
					// Set names must match one of these lowered strings exactly, including the
					// list in brackets; any other set name falls through and returns 0. Footwear
					// is left out here and counted by GetBaseLeatherCount, e.g. the farmer set
					// adds straw hat, tunic and long pants here and boots there.
					case "farmer set (straw hat, tunic, long pants, boots)":
						intClothCount += this.GetBaseClothCount("Straw hat");
						intClothCount += this.GetBaseClothCount("Tunic");
						intClothCount += this.GetBaseClothCount("Long Pants");
						break;
					case "girl set (floppy hat, full apron, plain dress, sandals)":
						intClothCount += this.GetBaseClothCount("Floppy Hat");
						intClothCount += this.GetBaseClothCount("Full Apron");
						intClothCount += this.GetBaseClothCount("Plain Dress");
						break;
					case "gypsy set (bandana, shirt, skirt, thigh boots)":
						intClothCount += this.GetBaseClothCount("Bandana");
						intClothCount += this.GetBaseClothCount("Shirt");
						intClothCount += this.GetBaseClothCount("Skirt");
						break;
					case "hat set (tricorne hat, cap, wide-brim hat, tall straw hat)":
						intClothCount += this.GetBaseClothCount("Tricorne Hat");
						intClothCount += this.GetBaseClothCount("Cap");
						intClothCount += this.GetBaseClothCount("Wide-Brim Hat");
						intClothCount += this.GetBaseClothCount("Tall Straw Hat");
						break;
					case "jester set (jester hat, jester suit, cloak, shoes)":
						intClothCount += this.GetBaseClothCount("Jester Hat");
						intClothCount += this.GetBaseClothCount("Jester Suit");
						intClothCount += this.GetBaseClothCount("Cloak");
						break;
					case "lady set (bonnet, half apron, fancy dress, sandals)":
						intClothCount += this.GetBaseClothCount("Bonnet");
						intClothCount += this.GetBaseClothCount("Half Apron");
						intClothCount += this.GetBaseClothCount("Fancy Dress");
						break;
					case "pirate set (scullcap, doublet, kilt, shoes)":
						intClothCount += this.GetBaseClothCount("Scullcap");
						intClothCount += this.GetBaseClothCount("Doublet");
						intClothCount += this.GetBaseClothCount("Kilt");
						break;
					case "wizard set (wizard's hat, body sash, robe, boots)":
						intClothCount += this.GetBaseClothCount("Wizard's Hat");
						intClothCount += this.GetBaseClothCount("Body Sash");
						intClothCount += this.GetBaseClothCount("Robe");
						break;
					case "town crier set (feathered hat, surcoat, fancy shirt, short pants, thigh boots)":
						intClothCount += this.GetBaseClothCount("Feathered Hat");
						intClothCount += this.GetBaseClothCount("Surcoat");
						intClothCount += this.GetBaseClothCount("Fancy Shirt");
						intClothCount += this.GetBaseClothCount("Short Pants");
						break;
				}
			}

			return intClothCount;
		}

		/// <summary>
		/// Works like GetBaseClothCount, but reads Leather. A set adds the pieces that take
		/// leather, such as its footwear or all of its armour pieces.
		/// </summary>
		public int GetBaseLeatherCount(string strBODName)
		{
			int intLeatherCount = 0;
			if(strBODName.ToLower().IndexOf(" set (") == -1)
			{
				for(int intCounter = 0; intCounter < this.m_lstTailorBODItems.Count; intCounter++)
				{
					if(this.m_lstTailorBODItems[intCounter].Name.ToLower() == strBODName.ToLower())
					{
						intLeatherCount = this.m_lstTailorBODItems[intCounter].Leather;
						break;
					}
				}
			}
			else
			{
				//This is a special case...
				//We have to compute the leather based on the piece sizes on the component BODs...
				switch(strBODName.ToLower())
				{
					// Recursion always ends after one level, because none of the piece names
					// contain " set (".
					case "leather footwear set (sandals, shoes, boots, thigh boots)":
						intLeatherCount += this.GetBaseLeatherCount("Sandals");
						intLeatherCount += this.GetBaseLeatherCount("Shoes");
						intLeatherCount += this.GetBaseLeatherCount("Boots");
						intLeatherCount += this.GetBaseLeatherCount("Thigh Boots");
						break;
					case "bone set (bone armor, bone arms, bone gloves, bone helmet, bone leggings)":
						intLeatherCount += this.GetBaseLeatherCount("Bone Armor");
						intLeatherCount += this.GetBaseLeatherCount("Bone Arms");
						intLeatherCount += this.GetBaseLeatherCount("Bone Gloves");
						intLeatherCount += this.GetBaseLeatherCount("Bone Helmet");
						intLeatherCount += this.GetBaseLeatherCount("Bone Leggings");
						break;
					// Only the boots count here; the other town crier pieces are counted in
					// GetBaseClothCount.
					case "town crier set (feathered hat, surcoat, fancy shirt, short pants, thigh boots)":
						intLeatherCount += this.GetBaseLeatherCount("Thigh Boots");
						break;
					case "studded leather set (studded gloves, studded gorget, studded leggings, studded sleeves, studded tunic)":
						intLeatherCount += this.GetBaseLeatherCount("Studded Gloves");
						intLeatherCount += this.GetBaseLeatherCount("Studded Gorget");
						intLeatherCount += this.GetBaseLeatherCount("Studded Leggings");
						intLeatherCount += this.GetBaseLeatherCount("Studded Sleeves");
						intLeatherCount += this.GetBaseLeatherCount("Studded Tunic");
						break;
					case "leather female set (female leather armor, leather bustier, leather shorts, leather skirt, studded armor, studded bustier)":
						intLeatherCount += this.GetBaseLeatherCount("Female Leather Armor");
						intLeatherCount += this.GetBaseLeatherCount("Leather Bustier");
						intLeatherCount += this.GetBaseLeatherCount("Leather Shorts");
						intLeatherCount += this.GetBaseLeatherCount("Leather Skirt");
						intLeatherCount += this.GetBaseLeatherCount("Studded Armor");
						intLeatherCount += this.GetBaseLeatherCount("Studded Bustier");
						break;
					case "gypsy set (bandana, shirt, skirt, thigh boots)":
						intLeatherCount += this.GetBaseLeatherCount("Thigh Boots");
						break;
					case "leather set (leather cap, leather gloves, leather gorget, leather leggings, leather sleeves, leather tunic)":
						intLeatherCount += this.GetBaseLeatherCount("Leather Cap");
						intLeatherCount += this.GetBaseLeatherCount("Leather Gloves");
						intLeatherCount += this.GetBaseLeatherCount("Leather Gorget");
						intLeatherCount += this.GetBaseLeatherCount("Leather Leggings");
						intLeatherCount += this.GetBaseLeatherCount("Leather Sleeves");
						intLeatherCount += this.GetBaseLeatherCount("Leather Tunic");
						break;
					case "farmer set (straw hat, tunic, long pants, boots)":
						intLeatherCount += this.GetBaseLeatherCount("Boots");
						break;
					case "girl set (floppy hat, full apron, plain dress, sandals)":
						intLeatherCount += this.GetBaseLeatherCount("Sandals");
						break;
					case "jester set (jester hat, jester suit, cloak, shoes)":
						intLeatherCount += this.GetBaseLeatherCount("Shoes");
						break;
					case "lady set (bonnet, half apron, fancy dress, sandals)":
						intLeatherCount += this.GetBaseLeatherCount("Sandals");
						break;
					case "pirate set (scullcap, doublet, kilt, shoes)":
						intLeatherCount += this.GetBaseLeatherCount("Shoes");
						break;
					case "wizard set (wizard's hat, body sash, robe, boots)":
						intLeatherCount += this.GetBaseLeatherCount("Boots");
						break;
				}
			}

			return intLeatherCount;
		}

		/// <summary>
		/// Works like the other GetBase methods, but only the bone set has a breakdown; any other
		/// set name returns 0.
		/// </summary>
		public int GetBaseBoneCount(string strBODName)
		{
			int intBoneCount = 0;
			// A single item not in the tailor list returns 0, the same as an item with no bones.
			if(strBODName.ToLower().IndexOf(" set (") == -1)
			{
				for(int intCounter = 0; intCounter < this.m_lstTailorBODItems.Count; intCounter++)
				{
					if(this.m_lstTailorBODItems[intCounter].Name.ToLower() == strBODName.ToLower())
					{
						intBoneCount = this.m_lstTailorBODItems[intCounter].Bones;
						break;
					}
				}
			}
			else
			{
				//This is a special case...
				//We have to compute the bones based on the piece sizes on the component BODs...
				switch(strBODName.ToLower())
				{
					// The bone set is also in GetBaseLeatherCount, so it sums both materials
					// across the same five pieces.
					case "bone set (bone armor, bone arms, bone gloves, bone helmet, bone leggings)":
						intBoneCount += this.GetBaseBoneCount("Bone Armor");
						intBoneCount += this.GetBaseBoneCount("Bone Arms");
						intBoneCount += this.GetBaseBoneCount("Bone Gloves");
						intBoneCount += this.GetBaseBoneCount("Bone Helmet");
						intBoneCount += this.GetBaseBoneCount("Bone Leggings");
						break;
				}
			}

			return intBoneCount;
		}

		/// <summary>
		/// Large orders are detected by a "large" prefix rather than by " set (". Their totals add
		/// one of each piece; other names are looked up in the smith item list.
		/// </summary>
		public int GetBaseIngotCount(string strBODName)
		{
			int intIngotCount = 0;
			// "large battle axe" is a single item whose name starts with "large". Excluding it
			// sends it to the lookup below; the switch has no case for it and would return 0.
			if((strBODName.ToLower().StartsWith("large")) && (!strBODName.ToLower().StartsWith("large battle")))
			{
				//This is a special case...
				//We have to compute the ingots based on the piece sizes on the component BODs...
				switch(strBODName.ToLower())
				{
					case "large chainmail":
						intIngotCount += this.GetBaseIngotCount("Chainmail Coif");
						intIngotCount += this.GetBaseIngotCount("Chainmail Tunic");
						intIngotCount += this.GetBaseIngotCount("Chainmail Leggings");
						break;
					case "large platemail":
						intIngotCount += this.GetBaseIngotCount("Plate Helm");
						intIngotCount += this.GetBaseIngotCount("Platemail Tunic");
						intIngotCount += this.GetBaseIngotCount("Platemail Leggings");
						intIngotCount += this.GetBaseIngotCount("Platemail Gorget");
						intIngotCount += this.GetBaseIngotCount("Platemail Arms");
						intIngotCount += this.GetBaseIngotCount("Platemail Gloves");
						break;
					case "large ringmail":
						intIngotCount += this.GetBaseIngotCount("Ringmail Tunic");
						intIngotCount += this.GetBaseIngotCount("Ringmail Leggings");
						intIngotCount += this.GetBaseIngotCount("Ringmail Gloves");
						intIngotCount += this.GetBaseIngotCount("Ringmail Sleeves");
						break;
					case "large polearms":
						intIngotCount += this.GetBaseIngotCount("Bardiche");
						intIngotCount += this.GetBaseIngotCount("Halberd");
						break;
					case "large fencing":
						// The piece names are lower case here, which still matches because the
						// lookup lowers both sides.
						intIngotCount += this.GetBaseIngotCount("dagger");
						intIngotCount += this.GetBaseIngotCount("kryss");
						intIngotCount += this.GetBaseIngotCount("war fork");
						intIngotCount += this.GetBaseIngotCount("short spear");
						intIngotCount += this.GetBaseIngotCount("spear");
						break;
					case "large swords":
						intIngotCount += this.GetBaseIngotCount("viking sword");
						intIngotCount += this.GetBaseIngotCount("cutlass");
						intIngotCount += this.GetBaseIngotCount("longsword");
						intIngotCount += this.GetBaseIngotCount("scimitar");
						intIngotCount += this.GetBaseIngotCount("broadsword");
						intIngotCount += this.GetBaseIngotCount("katana");
						break;
					case "large maces":
						intIngotCount += this.GetBaseIngotCount("mace");
						intIngotCount += this.GetBaseIngotCount("maul");
						intIngotCount += this.GetBaseIngotCount("war mace");
						intIngotCount += this.GetBaseIngotCount("war hammer");
						intIngotCount += this.GetBaseIngotCount("hammer pick");
						intIngotCount += this.GetBaseIngotCount("war axe");
						break;
					case "large axes":
						// This call reaches the lookup branch through the "large battle" exception
						// above, so it gets the battle axe's own ingot count.
						intIngotCount += this.GetBaseIngotCount("large battle axe");
						intIngotCount += this.GetBaseIngotCount("double axe");
						intIngotCount += this.GetBaseIngotCount("battle axe");
						intIngotCount += this.GetBaseIngotCount("two handed axe");
						intIngotCount += this.GetBaseIngotCount("axe");
						intIngotCount += this.GetBaseIngotCount("executioner's axe");
						break;
				}
			}
			else
			{
				//The others are pretty cut and dry...
				//When each component BOD is filled, it has a count of 1 for each of the component items...
				//So the LARGE BOD requirement of 20 Chainmail Tunics (20 Chainmail Coifs, 20 Chainmail Leggings)
				//becomes: (20 * 1 Chainmail Tunic), (20 * 1 Chainmail Coif), (20 * 1 Chainmail Leggings)
				for(int intCounter = 0; intCounter < this.m_lstSmithBODItems.Count; intCounter++)
				{
					if(this.m_lstSmithBODItems[intCounter].Name.ToLower() == strBODName.ToLower())
					{
						intIngotCount = this.m_lstSmithBODItems[intCounter].Ingots;
						break;
					}
				}
			}

			return intIngotCount;
		}

		#endregion Public Functions ...

		#region Static Functions ...
		/// <summary>
		/// Keeps the text up to and including " Set" and drops the bracketed list. For "Farmer Set
		/// (Straw Hat, ...)", " set (" is found at 6, so Substring(0, 10) gives "Farmer Set"; the
		/// original letter case is kept.
		/// </summary>
		public static string FixName(string strName)
		{
			string strNewName = strName;
			int intPos = strName.ToLower().IndexOf(" set (");
			if(intPos != -1)
			{
				// Adding 4 keeps the space and the three letters of "set" but not " (".
				strNewName = strNewName.Substring(0, intPos + 4);
			}

			return strNewName;
		}

		/// <summary>
		/// This function extracts the version number from the older style version
		/// </summary>
		public static string FixVersion(string strVersion)
		{
			string strNewVersion = strVersion;
			
			// Takes the first run of three dot-separated digit groups, e.g. "Version 1.2.3 beta"
			// gives "1.2.3". Without such a run the input comes back unchanged.
			Regex rx = new Regex(@"[0-9]+\.[0-9]+\.[0-9]+");
			Match match = rx.Match(strNewVersion);
			if(match.Success)
			{
				strNewVersion = match.Value;
			}
			
			return strNewVersion;
		}

		/// <summary>
		/// Type is not compared, so any small order with the same count, quality and material
		/// passes.
		/// </summary>
		public static bool BODCanBeFilledBy(BOD udtLBOD, BOD udtSBOD)
		{
			//check each of the Count, Exceptional, and Material values...
			//if the count, material and exceptional are all equal, then we will use this BOD...
			bool bolCanFill = true;
			if(udtLBOD.Count != udtSBOD.Count) bolCanFill = false;
			if(udtLBOD.Exceptional != udtSBOD.Exceptional) bolCanFill = false;
			// String != is an ordinal, case-sensitive comparison, so "Iron" and "iron" do not
			// match.
			if(udtLBOD.Material != udtSBOD.Material) bolCanFill = false;

			return bolCanFill;
		}
		#endregion Static Functions ...

		#region Public Functions ...
		/// <summary>
		/// Points are size points plus quality points plus the type's points. Material points are
		/// added too unless the type row is marked extended. Every reward whose range covers the
		/// total is returned, in table order.
		/// </summary>
		public RewardItem[] CalculateBlacksmithReward(int intBodSize, bool bolExceptional, string strType, string strMaterial)
		{
			ArrayList arReturnValues = new ArrayList();
			double dblTotalPoints = 0;
			int intFoundPointPos = -1;
			// intIndex is reused by all three searches below. Only sizes 10, 15 and 20 earn base
			// points (10, 25 and 50); any other size adds 0. Exceptional adds 200, so a 20-item
			// exceptional order starts at 250.
			int intIndex;

			//Add base item points...
			if(intBodSize == 10) dblTotalPoints += 10;
			if(intBodSize == 15) dblTotalPoints += 25;
			if(intBodSize == 20) dblTotalPoints += 50;
			if(bolExceptional) dblTotalPoints += 200;

			//First search for the main "type" in the point table...
			for(intIndex = 0; intIndex < m_arBPointTable.Count; intIndex++)
			{
				if(((ListItem)m_arBPointTable[intIndex]).Text == strType)
				{
					dblTotalPoints += Convert.ToDouble(((ListItem)m_arBPointTable[intIndex]).Value);
					intFoundPointPos = intIndex;
					break;
				}
			}
			// When no point-table entry matches strType (or the table did not load), no type points
			// are added and the type counts as not extended.
			ListItem lstItem = (intFoundPointPos >= 0) ? (ListItem)this.m_arBPointTable[intFoundPointPos] : new ListItem(strType, "0", "0");
			
			//If the "type" item is not extended, search the list of materials and add any points due...
			//If the item was extended, the types contained all the point info that started this...
			//So searching isn't neccessary...
			if(lstItem.Extended == "0")
			{
				// Material names must match exactly, letter case included. For example, with a
				// type worth 100 and a material worth 150, a 20-item exceptional order reaches 50
				// + 200 + 100 + 150 = 500.
				for(intIndex = 0; intIndex < m_arBMaterials.Count; intIndex++)
				{
					if(((ListItem)m_arBMaterials[intIndex]).Text == strMaterial)
					{
						dblTotalPoints += Convert.ToDouble(((ListItem)m_arBMaterials[intIndex]).Value);
						break;
					}
				}
			}

			//Finally search all the rewards...
			//Get those items who's range covers the total...
			for(intIndex = 0; intIndex < this.m_udtBlacksmithRewards.Length; intIndex++)
			{
				RewardItem udtReward = this.m_udtBlacksmithRewards[intIndex];
				// Both bounds are inclusive and ranges may overlap, so one total can return
				// several rewards; no match gives an empty array.
				if((dblTotalPoints >= udtReward.MinimumPoints) && (dblTotalPoints <= udtReward.MaximumPoints))
				{
					arReturnValues.Add(udtReward);
				}
			}

			// ToArray unboxes copies of the structs, so the change to PercentChance below touches
			// only the returned array, never m_udtBlacksmithRewards.
			RewardItem[] udtArray = (RewardItem[])arReturnValues.ToArray(typeof(RewardItem));

			//If there are GMRs and AOSRs available "AND" a set of Studded Gloves of Mining +3
			//Add 5 % chance to studded gloves of Mining
			bool bolIsGlove = false;
			for (int i = 0; i < udtArray.Length; i++)
			{
				if (udtArray[i].Reward == "Studded Gloves of Mining +3") bolIsGlove = true;
			}

			if (bolIsGlove)
			{
				for (int i = 0; i < udtArray.Length; i++)
				{
					// Only an exact 40 is raised to 45, and only when the glove reward was among
					// the matches.
					if (udtArray[i].PercentChance == 40) udtArray[i].PercentChance = 45;
				}
			}

			//Finally done...
			return udtArray;
		}

		/// <summary>
		/// strType picks the material point table and must be exactly "Small", "Large 4 Part",
		/// "Large 5 Part" or "Large 6 Part". Any other type adds no material points, but the reward
		/// search still runs.
		/// </summary>
		public RewardItem[] CalculateTailorReward(int intBodSize, bool bolExceptional, string strType, string strMaterial)
		{
			ArrayList arReturnValues = new ArrayList();
			double dblTotalPoints = 0;
			bool bolNoReward = false;
			
			//Add basic item points based on reward size
			if(intBodSize == 10) dblTotalPoints += 10;
			if(intBodSize == 15) dblTotalPoints += 25;
			if(intBodSize == 20) dblTotalPoints += 50;
			// Exceptional adds 100 here, against 200 for blacksmith orders. A 15-item exceptional
			// order starts at 25 + 100 = 125.
			if(bolExceptional) dblTotalPoints += 100;

			//Get the right point table and add the points for the material...
			switch(strType)
			{
				// The switch on strType is case-sensitive, while the material lookups inside lower
				// both sides.
				case "Small":
					for(int intCounter = 0; intCounter < this.m_lstTailorSmallPointTable.Count; intCounter++)
					{
						// double.Parse uses the current culture and throws on a non-numeric Value;
						// the first matching row wins.
						if(this.m_lstTailorSmallPointTable[intCounter].Text.ToLower() == strMaterial.ToLower())
						{
							dblTotalPoints += double.Parse(this.m_lstTailorSmallPointTable[intCounter].Value);
							break;
						}
					}
					break;
				case "Large 4 Part":
					for(int intCounter = 0; intCounter < this.m_lstTailor4PartPointTable.Count; intCounter++)
					{
						if(this.m_lstTailor4PartPointTable[intCounter].Text.ToLower() == strMaterial.ToLower())
						{
							dblTotalPoints += double.Parse(this.m_lstTailor4PartPointTable[intCounter].Value);
							break;
						}
					}
					break;
				case "Large 5 Part":
					for(int intCounter = 0; intCounter < this.m_lstTailor5PartPointTable.Count; intCounter++)
					{
						if(this.m_lstTailor5PartPointTable[intCounter].Text.ToLower() == strMaterial.ToLower())
						{
							dblTotalPoints += double.Parse(this.m_lstTailor5PartPointTable[intCounter].Value);
							break;
						}
					}
					break;
				case "Large 6 Part":
					// This case returns an empty array whatever the size or quality points are.
					if(strMaterial.ToLower() == "cloth")
					{
						//Large 6 part cloth BODs get no reward...
						bolNoReward = true;
					}
					else
					{
						for(int intCounter = 0; intCounter < this.m_lstTailor6PartPointTable.Count; intCounter++)
						{
							if(this.m_lstTailor6PartPointTable[intCounter].Text.ToLower() == strMaterial.ToLower())
							{
								dblTotalPoints += double.Parse(this.m_lstTailor6PartPointTable[intCounter].Value);
								break;
							}
						}
					}
					break;
			}

			// When the flag is not set, matching works as in the blacksmith method, with inclusive
			// ranges and all overlapping rewards returned in file order.
			if(!bolNoReward)
			{
				for(int intCounter = 0; intCounter < this.m_udtTailorRewards.Length; intCounter++)
				{
					RewardItem udtReward = this.m_udtTailorRewards[intCounter];
					if((dblTotalPoints >= udtReward.MinimumPoints) && (dblTotalPoints <= udtReward.MaximumPoints))
					{
						arReturnValues.Add(udtReward);
					}
				}
			}

			// There is no PercentChance adjustment for tailor rewards; the table's values come
			// back unchanged.
			return (RewardItem[])arReturnValues.ToArray(typeof(RewardItem));
		}

		#endregion Public Functions

		#region Private Helper Functions ...
		//Returns the same directory we are running in...
		private static string GetStartupPath() 
		{
			// StartupPath is the folder of the running executable. A backslash is added when
			// missing so file names can be appended directly.
			string strPath = System.Windows.Forms.Application.StartupPath;
			if (strPath.EndsWith(@"\") == false)
				strPath += @"\";
			return strPath;
		}
		#endregion
	}
}
