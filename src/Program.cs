using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace UO_Bulk_Order_Deed_Rewards
{
	// The program's start: the large order report, or with Blacksmith or Tailor the "My BODs" export
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Application.Run(CreateForm(args));
		}

		/// <summary>
		/// Creates the window that the arguments ask for, with the item lists and orders it needs.
		/// </summary>
		public static Form CreateForm(string[] args)
		{
			if (args.Length == 0)
			{
				frmLBODReport frmReport = new frmLBODReport();
				frmReport.SmithBODItems = LoadSmithBODItems();
				frmReport.TailorBODItems = LoadTailorBODItems();
				return frmReport;
			}

			frmExport frmMyBODs = new frmExport();
			frmMyBODs.BODType = (BODHelper.MyBODTypes)Enum.Parse(typeof(BODHelper.MyBODTypes), args[0], true);
			frmMyBODs.BODs = LoadMyBODs(frmMyBODs.BODType, CreateBODHelper());
			return frmMyBODs;
		}

		/// <summary>
		/// Creates a BODHelper holding the item lists, as the export uses it.
		/// </summary>
		public static BODHelper CreateBODHelper()
		{
			BODHelper objBODHelper = new BODHelper();
			objBODHelper.SmithBODItems = LoadSmithBODItems();
			objBODHelper.TailorBODItems = LoadTailorBODItems();
			return objBODHelper;
		}

		/// <summary>
		/// The items of "Blacksmith BOD Items.xml" (Name, Ingots, Category).
		/// </summary>
		private static List<BODHelper.SmithBODItem> LoadSmithBODItems()
		{
			List<BODHelper.SmithBODItem> lstItems = new List<BODHelper.SmithBODItem>();
			foreach (DataRow drItem in ReadRows("Blacksmith BOD Items.xml"))
			{
				lstItems.Add(new BODHelper.SmithBODItem(drItem["Name"].ToString(), Convert.ToInt32(drItem["Ingots"]), drItem["Category"].ToString()));
			}
			return lstItems;
		}

		/// <summary>
		/// The items of "Tailor BOD Items.xml" (Name, Cloth, Leather, Bones, Category).
		/// </summary>
		private static List<BODHelper.TailorBODItem> LoadTailorBODItems()
		{
			List<BODHelper.TailorBODItem> lstItems = new List<BODHelper.TailorBODItem>();
			foreach (DataRow drItem in ReadRows("Tailor BOD Items.xml"))
			{
				lstItems.Add(new BODHelper.TailorBODItem(drItem["Name"].ToString(), Convert.ToInt32(drItem["Cloth"]),
					Convert.ToInt32(drItem["Leather"]), Convert.ToInt32(drItem["Bones"]), drItem["Category"].ToString()));
			}
			return lstItems;
		}

		/// <summary>
		/// The orders of one craft in "My BODs.xml", in file order, with their resources and rewards.
		/// </summary>
		private static List<BODHelper.BOD> LoadMyBODs(BODHelper.MyBODTypes enmBODType, BODHelper objBODHelper)
		{
			List<BODHelper.BOD> lstBODs = new List<BODHelper.BOD>();

			// As the report reads this file: an unreadable file gives no orders, and a row that fails to read is left out
			DataRowCollection drcBODs = new DataTable().Rows;
			try
			{
				drcBODs = ReadRows("My BODs.xml");
			}
			catch { }

			foreach (DataRow drBOD in drcBODs)
			{
				try
				{
					if (!string.Equals(drBOD["MYBODType"].ToString(), enmBODType.ToString(), StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}

					BODHelper.BOD udtBOD = new BODHelper.BOD(Convert.ToInt32(drBOD["Count"]), drBOD["Type"].ToString(), drBOD["Material"].ToString(), Convert.ToBoolean(drBOD["Exceptional"]));
					udtBOD.MyBODType = enmBODType;
					udtBOD.BODName = drBOD["BODName"].ToString();
					if (drBOD.Table.Columns.Contains("Total") && !drBOD.IsNull("Total"))
					{
						udtBOD.Total = Convert.ToInt32(drBOD["Total"]);
					}

					BODHelper.RewardItem[] udtRewards;
					if (enmBODType == BODHelper.MyBODTypes.Blacksmith)
					{
						udtBOD.Ingots = objBODHelper.GetBaseIngotCount(udtBOD.BODName) * udtBOD.Count;
						udtRewards = objBODHelper.CalculateBlacksmithReward(udtBOD.Count, udtBOD.Exceptional, udtBOD.Type, udtBOD.Material);
					}
					else
					{
						udtBOD.Cloth = objBODHelper.GetBaseClothCount(udtBOD.BODName) * udtBOD.Count;
						udtBOD.Leather = objBODHelper.GetBaseLeatherCount(udtBOD.BODName) * udtBOD.Count;
						udtBOD.Bones = objBODHelper.GetBaseBoneCount(udtBOD.BODName) * udtBOD.Count;
						udtRewards = objBODHelper.CalculateTailorReward(udtBOD.Count, udtBOD.Exceptional, udtBOD.Type, udtBOD.Material);
					}
					// frmExport shows each reward on its own line by splitting on "; "
					udtBOD.Reward = string.Join("; ", Array.ConvertAll(udtRewards, udtReward => udtReward.ToString()));

					lstBODs.Add(udtBOD);
				}
				catch { }
			}

			return lstBODs;
		}

		/// <summary>
		/// The rows of the first table in a file beside the exe; none when the file is missing.
		/// </summary>
		private static DataRowCollection ReadRows(string strFileName)
		{
			string strPath = Path.Combine(Application.StartupPath, strFileName);
			DataSet dsFile = new DataSet();
			if (File.Exists(strPath))
			{
				dsFile.ReadXml(strPath);
			}

			return ((dsFile.Tables.Count > 0) ? dsFile.Tables[0] : new DataTable()).Rows;
		}
	}
}
