/*
 * Builds and shows an HTML report of the large bulk order deeds saved in "My BODs.xml", showing
 * which of each large's smalls are already held and what reward each large would give. On load,
 * LoadBODs reads the XML into a list of large deeds and a list of small deeds. LoadReport then
 * matches smalls to open slots in the larges, marking each slot Owned and removing the small that
 * was used. The Load handler fills the templates for each large, doing blacksmith larges first and
 * then tailor larges, and puts the finished page into the WebBrowser. An "Export" link on the page
 * is caught on navigation so the page can be saved to a file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace UO_Bulk_Order_Deed_Rewards
{
	// Report of the large BODs, the smalls that fill them and their rewards
	public class frmLBODReport : Form
	{
		/// <summary>
		/// Gets or sets the smith BOD items.
		/// </summary>
		/// <value>The smith BOD items.</value>
		public List<BODHelper.SmithBODItem> SmithBODItems
		{
			// Returns the list that was last set, or the empty list created with the field if the
			// setter has not run.
			get { return m_lstSmithBODItems; }
			set
			{
				// The list is kept here and also handed to m_BODHelper, so the form and the helper
				// hold the same list for the reward calculations made later.
				m_lstSmithBODItems = value;
				m_BODHelper.SmithBODItems = value;
			}
		}

		/// <summary>
		/// Gets or sets the tailor BOD items.
		/// </summary>
		/// <value>The tailor BOD items.</value>
		public List<BODHelper.TailorBODItem> TailorBODItems
		{
			get { return m_lstTailorBODItems; }
			set
			{
				// Like SmithBODItems, the tailor list is stored here and also passed to
				// m_BODHelper.
				m_lstTailorBODItems = value;
				m_BODHelper.TailorBODItems = value;
			}
		}

		// Smith BOD items
		private List<BODHelper.SmithBODItem> m_lstSmithBODItems = new List<BODHelper.SmithBODItem>();
		// Tailor BOD items
		private List<BODHelper.TailorBODItem> m_lstTailorBODItems = new List<BODHelper.TailorBODItem>();
		// BODHelper to store our values and calculate results
		private BODHelper m_BODHelper = new BODHelper();

		// Storing of Larges and Smalls
		private List<BODHelper.BOD> m_lstLargeBODs = new List<BODHelper.BOD>();
		/// <summary>
		/// LoadBODs fills this list and LoadReport takes items out of it. When the report is built,
		/// only smalls that filled no slot in a large are left.
		/// </summary>
		private List<BODHelper.BOD> m_lstSmallBODs = new List<BODHelper.BOD>();

		/// <summary>
		/// Constructor
		/// </summary>
		public frmLBODReport()
		{
			// Creates the browser and save dialog and wires the Load and Navigating handlers. The
			// report is built later, when Load fires.
			InitializeComponent();
		}

		/// <summary>
		/// Event handler for frmLBODReport's Load event.
		/// </summary>
		private void frmLBODReport_Load(object sender, EventArgs e)
		{
			// The order matters. LoadBODs must fill both lists before LoadReport marks Owned
			// slots, and every template step below reads those Owned flags.
			LoadBODs();
			LoadReport();

			// Build the report from the template
			string strMainTemplate = Templates.MainTemplate;
			string strLBODTemplate = Templates.LBODTemplate;
			string strSmallTemplate = Templates.SmallTemplate;

			// The small and large working strings are shared by both passes below, so each pass
			// has to clear them when it finishes.
			string strBSLargeTemplateCompleted = "";
			string strTLargeTemplateCompleted = "";
			string strSmallTemplateCompleted = "";
			string strSmallTemplateCompletedCombined = "";
			string strLargeTemplateCompleted = "";
			string strLargeTemplateCompletedCombined = "";

			// These counts are filled during the two passes and feed {BLACKSMITHCOUNT} and
			// {TAILORCOUNT}. {TOTALCOUNT} uses the size of the whole list, so larges of neither
			// trade count only toward the total.
			int intBsBODCount = 0;
			int intTBODCount = 0;

			// The first pass over all larges renders only the blacksmith ones. The tailor ones are
			// picked up by the second loop.
			for (int i = 0; i < m_lstLargeBODs.Count; i++)
			{
				if (m_lstLargeBODs[i].MyBODType == BODHelper.MyBODTypes.Blacksmith)
				{
					intBsBODCount++;
					// bGood starts true and becomes false as soon as any slot is not owned. An
					// empty Smalls list therefore leaves it true.
					bool bGood = true;
					for (int j = 0; j < m_lstLargeBODs[i].Smalls.Count; j++)
					{
						// A fresh copy of the small template is used for each slot, so
						// placeholders replaced for one slot do not carry over to the next.
						strSmallTemplateCompleted = strSmallTemplate;

						// Owned slots get "Green" and "a" and unowned ones get "Red" and "r".
						// Replace swaps every occurrence of the placeholder in the template.
						if (m_lstLargeBODs[i].Smalls[j].Owned)
						{
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{GREEN/RED}", "Green");
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{a/r}", "a");
						}
						else
						{
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{GREEN/RED}", "Red");
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{a/r}", "r");
							bGood = false;
						}

						// The slot name comes from the names LoadBODs hard-coded for this kind of
						// large.
						strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{SMALLNAME}", m_lstLargeBODs[i].Smalls[j].Name);

						// Every slot except the last one gets a "<br />" break. For three slots, j
						// = 0 and 1 get the break and j = 2 gets an empty string, so no break
						// trails the list.
						if (j < (m_lstLargeBODs[i].Smalls.Count - 1))
						{
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{BR}", "<br />");
						}
						else
						{
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{BR}", "");
						}

						// Each small after the first is placed on a new line, which avoids a
						// leading newline in the combined list.
						if (strSmallTemplateCompletedCombined != "")
						{
							strSmallTemplateCompletedCombined += Environment.NewLine;
						}
						strSmallTemplateCompletedCombined += strSmallTemplateCompleted;
					}

					// The large template is filled from a fresh copy each time. This pass places
					// the blacksmith name directly, without passing it through FixName.
					strLargeTemplateCompleted = strLBODTemplate;
					// {#} gets the position in the whole large list, not a count within the
					// section. Blacksmith larges at 0 and 2 with a tailor large at 1 render as 0
					// and 2 here and 1 in the tailor section, so the values stay unique across the
					// page.
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{#}", i.ToString());
					// {4/6} becomes "4" when every slot is owned and "6" when any slot is missing.
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{4/6}", bGood ? "4" : "6");
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{BODNAME}", m_lstLargeBODs[i].BODName);
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{BODCOUNT}", m_lstLargeBODs[i].Count.ToString());
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{BODEXCEPTIONAL}", (m_lstLargeBODs[i].Exceptional ? "Exceptional" : "Normal"));
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{BODMATERIAL}", m_lstLargeBODs[i].Material);
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{SMALLLIST}", strSmallTemplateCompletedCombined);
					// The {STYLE} block is hidden when the large is fully filled and shown when
					// any slot is still missing.
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{STYLE}", (bGood ? "visibility:hidden;display:none;" : "visibility:visible;display:block;"));
					// The reward comes from m_BODHelper using this large's count, exceptional
					// flag, type and material, and GetRewardString joins the items with HTML line
					// breaks.
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{REWARD}", GetRewardString(m_BODHelper.CalculateBlacksmithReward(m_lstLargeBODs[i].Count, m_lstLargeBODs[i].Exceptional, m_lstLargeBODs[i].Type, m_lstLargeBODs[i].Material)));

					// Larges are joined with newlines in the same way as smalls, with no separator
					// before the first one.
					if (strLargeTemplateCompletedCombined != "")
					{
						strLargeTemplateCompletedCombined += Environment.NewLine;
					}
					strLargeTemplateCompletedCombined += strLargeTemplateCompleted;
					// The small list is cleared here so the next blacksmith large starts with no
					// slots. Without this, one large's smalls would show up under the next.
					strSmallTemplateCompletedCombined = "";
				}
			}

			// The combined string is stored as the blacksmith section and then cleared so the
			// tailor pass starts empty.
			strBSLargeTemplateCompleted = strLargeTemplateCompletedCombined;
			strLargeTemplateCompletedCombined = "";

			// If no blacksmith large was rendered, a plain message goes in place of the section.
			if (strBSLargeTemplateCompleted == "")
			{
				strBSLargeTemplateCompleted = "No Blacksmith Larges were found.";
			}

			// The second pass repeats the steps for tailor larges and uses the same shared working
			// strings, which the blacksmith pass left empty.
			for (int i = 0; i < m_lstLargeBODs.Count; i++)
			{
				if (m_lstLargeBODs[i].MyBODType == BODHelper.MyBODTypes.Tailor)
				{
					intTBODCount++;
					bool bGood = true;
					for (int j = 0; j < m_lstLargeBODs[i].Smalls.Count; j++)
					{
						strSmallTemplateCompleted = strSmallTemplate;

						if (m_lstLargeBODs[i].Smalls[j].Owned)
						{
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{GREEN/RED}", "Green");
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{a/r}", "a");
						}
						else
						{
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{GREEN/RED}", "Red");
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{a/r}", "r");
							bGood = false;
						}

						strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{SMALLNAME}", m_lstLargeBODs[i].Smalls[j].Name);

						if (j < (m_lstLargeBODs[i].Smalls.Count - 1))
						{
							// Tailor slot breaks are written as "<br>" rather than the "<br />"
							// used in the blacksmith section.
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{BR}", "<br>");
						}
						else
						{
							strSmallTemplateCompleted = strSmallTemplateCompleted.Replace("{BR}", "");
						}

						if (strSmallTemplateCompletedCombined != "")
						{
							strSmallTemplateCompletedCombined += Environment.NewLine;
						}
						strSmallTemplateCompletedCombined += strSmallTemplateCompleted;
					}

					strLargeTemplateCompleted = strLBODTemplate;
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{#}", i.ToString());
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{4/6}", bGood ? "4" : "6");
					// Tailor large names pass through BODHelper.FixName before they go into the
					// page, while blacksmith names are used as they are.
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{BODNAME}", BODHelper.FixName(m_lstLargeBODs[i].BODName));
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{BODCOUNT}", m_lstLargeBODs[i].Count.ToString());
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{BODEXCEPTIONAL}", (m_lstLargeBODs[i].Exceptional ? "Exceptional" : "Normal"));
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{BODMATERIAL}", m_lstLargeBODs[i].Material);
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{SMALLLIST}", strSmallTemplateCompletedCombined);
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{STYLE}", (bGood ? "visibility:hidden;display:none;" : "visibility:visible;display:block;"));
					// Tailor rewards come from CalculateTailorReward and take the same four
					// arguments as the blacksmith call.
					strLargeTemplateCompleted = strLargeTemplateCompleted.Replace("{REWARD}", GetRewardString(m_BODHelper.CalculateTailorReward(m_lstLargeBODs[i].Count, m_lstLargeBODs[i].Exceptional, m_lstLargeBODs[i].Type, m_lstLargeBODs[i].Material)));

					if (strLargeTemplateCompletedCombined != "")
					{
						strLargeTemplateCompletedCombined += Environment.NewLine;
					}
					strLargeTemplateCompletedCombined += strLargeTemplateCompleted;
					// The small list is cleared for the same reason as in the blacksmith pass:
					// each large must show only its own slots.
					strSmallTemplateCompletedCombined = "";
				}
			}

			// The tailor section is stored, and if it is empty it gets its own message below.
			strTLargeTemplateCompleted = strLargeTemplateCompletedCombined;
			strLargeTemplateCompletedCombined = "";

			if (strTLargeTemplateCompleted == "")
			{
				strTLargeTemplateCompleted = "No Tailor Larges were found.";
			}

			// The main template receives the counts, both sections, a timestamp and product
			// details, and each placeholder is replaced wherever it appears.
			string strCompleted = strMainTemplate;
			// The "#,0" format adds group separators and always shows at least one digit, so 1234
			// gives "1,234" and 0 gives "0".
			strCompleted = strCompleted.Replace("{TOTALCOUNT}", m_lstLargeBODs.Count.ToString("#,0")); // The total number of larges processed
			strCompleted = strCompleted.Replace("{BLACKSMITHCOUNT}", intBsBODCount.ToString("#,0")); // The number of blacksmith larges processed
			strCompleted = strCompleted.Replace("{TAILORCOUNT}", intTBODCount.ToString("#,0")); // The number of tailor larges processed
			strCompleted = strCompleted.Replace("{BLACKSMITHLARGES}", strBSLargeTemplateCompleted); // The blacksmith larges
			strCompleted = strCompleted.Replace("{TAILORLARGES}", strTLargeTemplateCompleted); // The tailor larges
			// The time is taken when the form loads and uses a 12-hour clock with AM/PM, for
			// example "03/07/2024 02:05 PM".
			strCompleted = strCompleted.Replace("{DATETIME}", DateTime.Now.ToString("MM/dd/yyyy hh:mm tt")); // The date/time of the report

			strCompleted = strCompleted.Replace("{PRODUCT}", Application.ProductName); // The product name
			// ProductVersion is passed through BODHelper.FixVersion before it is shown.
			strCompleted = strCompleted.Replace("{VERSION}", BODHelper.FixVersion(Application.ProductVersion)); // The product version

			// Setting DocumentText loads the page into the browser. Clicking the Export link in it
			// raises Navigating, which wbReport_Navigating handles.
			this.wbReport.DocumentText = strCompleted;
		}

		/// <summary>
		/// Loads the report.
		/// </summary>		
		private void LoadReport()
		{
			// Each large takes smalls in list order, which is the order of the XML rows, so
			// earlier larges get the first chance at a matching small.
			for (int i = 0; i < m_lstLargeBODs.Count; i++)
			{
				// The large's lowercased name picks a case. Each case accepts only the small names
				// belonging to that large, and a name with no case leaves the large's slots
				// untouched.
				switch (m_lstLargeBODs[i].BODName.ToLower())
				{
					case "large platemail":
						// Every small still in the list is tried against this large. The list
						// shrinks as smalls are used, so its count is checked again on each pass.
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							// Small names are lowercased so they match the lowercase case labels
							// whatever capitalization the XML used.
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "plate helm":
								case "platemail arms":
								case "platemail tunic":
								case "platemail leggings":
								case "platemail gloves":
								case "platemail gorget":
									// The slot scan finds the first slot with the same name that
									// is not yet owned. Once a slot is filled, a second small of
									// the same name moves on and stays in the list for a later
									// large.
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										// Both names are lowercased, so "Plate Helm" in the slot
										// matches "plate helm" from the small.
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											// A matching name is not enough on its own.
											// BODHelper.BODCanBeFilledBy must also accept this
											// large and small pair, or the slot stays open and the
											// small stays in the list.
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												// The used small is taken out of the list so it can
												// fill only one slot in one large.
												m_lstSmallBODs.RemoveAt(j);
												// RemoveAt shifts the next small into index j.
												// Moving j back by one means the outer loop's j++
												// lands on that small instead of skipping it.
												j--;
												// This leaves the slot scan, so one small fills at
												// most one slot.
												break;
											}
										}
									}
									// Ends the case for this small. Control goes back to the j
									// loop, which moves on to the next small.
									break;
							}
						}
						// Ends this large's case, and the i loop moves to the next large.
						break;
					// Worked example: the large's slots are Coif, Leggings and Tunic, and the
					// smalls are Coif, Coif and Tunic, all accepted by BODCanBeFilledBy. The first
					// Coif fills slot 0 and is removed. The second Coif finds slot 0 owned and
					// stays in the list. The Tunic fills slot 2. Leggings stays unowned, so the
					// report shows that large in red with its missing block visible.
					case "large chainmail":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "chainmail coif":
								case "chainmail leggings":
								case "chainmail tunic":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "large ringmail":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "ringmail gloves":
								case "ringmail leggings":
								case "ringmail sleeves":
								case "ringmail tunic":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "large polearms":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "bardiche":
								case "halberd":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "large swords":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "cutlass":
								case "viking sword":
								case "longsword":
								case "scimitar":
								case "broadsword":
								case "katana":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "large fencing":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "dagger":
								case "kryss":
								case "short spear":
								case "spear":
								case "war fork":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "large maces":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "mace":
								case "maul":
								case "war mace":
								case "war hammer":
								case "hammer pick":
								case "war axe":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "large axes":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "large battle axe":
								case "double axe":
								case "battle axe":
								case "two handed axe":
								case "axe":
								case "executioner's axe":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					// The tailor cases are keyed by the full lowercase set name, including the
					// item list in parentheses, so the stored BODName must spell it exactly.
					case "farmer set (straw hat, tunic, long pants, boots)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "straw hat":
								case "tunic":
								case "long pants":
								case "boots":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					// "sandals" also appears in the lady and leather footwear sets. A single
					// sandals small is removed after it fills one slot, so it counts toward only
					// one of those larges.
					case "girl set (floppy hat, full apron, plain dress, sandals)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "floppy hat":
								case "full apron":
								case "plain dress":
								case "sandals":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "gypsy set (bandana, shirt, skirt, thigh boots)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "bandana":
								case "shirt":
								case "skirt":
								case "thigh boots":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "hat set (tricorne hat, cap, wide-brim hat, tall straw hat)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "tricorne hat":
								case "cap":
								case "wide-brim hat":
								case "tall straw hat":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					// "shoes" is shared with the pirate and leather footwear sets and follows the
					// same one-slot rule as sandals.
					case "jester set (jester hat, jester suit, cloak, shoes)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "jester hat":
								case "jester suit":
								case "cloak":
								case "shoes":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "lady set (bonnet, half apron, fancy dress, sandals)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "bonnet":
								case "half apron":
								case "fancy dress":
								case "sandals":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "pirate set (scullcap, doublet, kilt, shoes)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "scullcap":
								case "doublet":
								case "kilt":
								case "shoes":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					// The case label "wizard's hat" matches the slot named "Wizard's hat" because
					// both names are lowercased before the comparison.
					case "wizard set (wizard's hat, body sash, robe, boots)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "wizard's hat":
								case "body sash":
								case "robe":
								case "boots":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					// Every small in this set also appears in at least one other tailor set.
					// Whichever large comes first in the list takes them.
					case "leather footwear set (sandals, shoes, boots, thigh boots)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "sandals":
								case "shoes":
								case "boots":
								case "thigh boots":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "town crier set (feathered hat, surcoat, fancy shirt, short pants, thigh boots)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "feathered hat":
								case "surcoat":
								case "fancy shirt":
								case "short pants":
								case "thigh boots":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "bone set (bone armor, bone arms, bone gloves, bone helmet, bone leggings)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "bone armor":
								case "bone arms":
								case "bone gloves":
								case "bone helmet":
								case "bone leggings":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "studded leather set (studded gloves, studded gorget, studded leggings, studded sleeves, studded tunic)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "studded gloves":
								case "studded gorget":
								case "studded leggings":
								case "studded sleeves":
								case "studded tunic":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "leather set (leather cap, leather gloves, leather gorget, leather leggings, leather sleeves, leather tunic)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "leather cap":
								case "leather gloves":
								case "leather gorget":
								case "leather leggings":
								case "leather sleeves":
								case "leather tunic":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						break;
					case "leather female set (female leather armor, leather bustier, leather shorts, leather skirt, studded armor, studded bustier)":
						for (int j = 0; j < m_lstSmallBODs.Count; j++)
						{
							switch (m_lstSmallBODs[j].BODName.ToLower())
							{
								case "female leather armor":
								case "leather bustier":
								case "leather shorts":
								case "leather skirt":
								case "studded armor":
								case "studded bustier":
									for (int k = 0; k < m_lstLargeBODs[i].Smalls.Count; k++)
									{
										if (m_lstLargeBODs[i].Smalls[k].Name.ToLower() == m_lstSmallBODs[j].BODName.ToLower() && !m_lstLargeBODs[i].Smalls[k].Owned)
										{
											if (BODHelper.BODCanBeFilledBy(m_lstLargeBODs[i], m_lstSmallBODs[j]))
											{
												// Fill it...
												m_lstLargeBODs[i].Smalls[k].Owned = true;
												m_lstSmallBODs.RemoveAt(j);
												j--;
												break;
											}
										}
									}
									break;
							}
						}
						// The last known set name. A large whose name is not listed here keeps
						// whatever Owned values it already had.
						break;
				}
			}
		}

		/// <summary>
		/// Loads the bods.
		/// </summary>		
		private void LoadBODs()
		{
			// GetStartupPath ends with a separator, so the file name is added directly to it.
			string strFile = GetStartupPath() + "My BODs.xml";
			DataSet dsBODs = new DataSet();
			// If there is no file, both lists stay empty and the report shows the two "No ...
			// Larges were found." messages.
			if (File.Exists(strFile))
			{
				try
				{
					// Read errors are swallowed, and the tables check below decides whether
					// anything can be used.
					dsBODs.ReadXml(strFile);
				}
				catch { }

				// Only the first table in the DataSet is read. Each of its rows describes one kind
				// of deed, and the Total column says how many are held.
				if (dsBODs.Tables.Count > 0)
				{
					for (int i = 0; i < dsBODs.Tables[0].Rows.Count; i++)
					{
						BODHelper.BOD udtBOD = new BODHelper.BOD();
						// Clear resets the new BOD. Any field whose column is missing or cannot be
						// parsed keeps the value Clear gave it.
						udtBOD.Clear();
						try
						{
							// The type is compared in lowercase with "blacksmith" and "tailor".
							// Any other value leaves MyBODType as Clear set it, so the row appears
							// in neither report section.
							if (dsBODs.Tables[0].Rows[i]["MYBODType"].ToString().ToLower() == "blacksmith")
							{
								udtBOD.MyBODType = BODHelper.MyBODTypes.Blacksmith;
							}
							if (dsBODs.Tables[0].Rows[i]["MYBODType"].ToString().ToLower() == "tailor")
							{
								udtBOD.MyBODType = BODHelper.MyBODTypes.Tailor;
							}

							// Each column is read inside its own try, so one missing column or bad
							// value does not drop the whole row.
							try
							{
								// Convert.ToInt32 throws on empty or non-numeric text, and that
								// exception is caught, leaving Count unchanged.
								udtBOD.Count = Convert.ToInt32(dsBODs.Tables[0].Rows[i]["Count"].ToString());
							}
							catch { }

							try
							{
								// Convert.ToBoolean accepts "True" or "False" in any case. Any
								// other text throws and is ignored.
								udtBOD.Exceptional = Convert.ToBoolean(dsBODs.Tables[0].Rows[i]["Exceptional"].ToString());
							}
							catch { }

							try
							{
								udtBOD.Type = dsBODs.Tables[0].Rows[i]["Type"].ToString();
							}
							catch { }

							try
							{
								udtBOD.Material = dsBODs.Tables[0].Rows[i]["Material"].ToString();
							}
							catch { }

							try
							{
								udtBOD.BODName = dsBODs.Tables[0].Rows[i]["BODName"].ToString();
							}
							catch { }

							// intTotal is the number of copies to add. It stays 1 unless the Total
							// column holds a valid integer, so a row with a missing or bad Total
							// still adds one deed.
							udtBOD.PercentChance = 0;
							int intTotal = 1;
							try
							{
								// Each copy stores Total = 1, while intTotal read from the row
								// controls how many copies are added. A row with Total "3" adds
								// three entries.
								udtBOD.Total = 1;
								intTotal = Convert.ToInt32(dsBODs.Tables[0].Rows[i]["Total"].ToString());
							}
							catch { }

							// The material needs are the base amount per item for this name times
							// Count. If GetBaseIngotCount returned 10 for a name and Count were
							// 20, Ingots would be 200.
							if (udtBOD.MyBODType == BODHelper.MyBODTypes.Blacksmith)
							{
								udtBOD.Ingots = (this.m_BODHelper.GetBaseIngotCount(udtBOD.BODName) * udtBOD.Count);
							}
							else if (udtBOD.MyBODType == BODHelper.MyBODTypes.Tailor)
							{
								// Tailor deeds get cloth, leather and bone amounts, each worked
								// out the same way: base per item times Count.
								udtBOD.Cloth = (this.m_BODHelper.GetBaseClothCount(udtBOD.BODName) * udtBOD.Count);
								udtBOD.Leather = (this.m_BODHelper.GetBaseLeatherCount(udtBOD.BODName) * udtBOD.Count);
								udtBOD.Bones = (this.m_BODHelper.GetBaseBoneCount(udtBOD.BODName) * udtBOD.Count);
							}

							// Every deed gets a new Smalls list. Small deeds keep it empty, and
							// only larges are filled below.
							udtBOD.Smalls = new List<BODHelper.SmallBOD>();

							// Type decides which list the row goes to. "large..." goes to
							// m_lstLargeBODs and "small..." goes to m_lstSmallBODs, and any other
							// Type adds nothing.
							if (udtBOD.Type.ToLower().StartsWith("large"))
							{
								// These slot names are what LoadReport compares against small deed
								// names, ignoring case. A large whose name has no case gets no
								// slots.
								switch (udtBOD.BODName.ToLower())
								{
									case "large platemail":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Platemail Arms"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Platemail Gloves"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Platemail Gorget"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Plate Helm"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Platemail Leggings"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Platemail Tunic"));
										break;
									case "large chainmail":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Chainmail Coif"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Chainmail Leggings"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Chainmail Tunic"));
										break;
									case "large ringmail":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Ringmail Gloves"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Ringmail Leggings"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Ringmail Sleeves"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Ringmail Tunic"));
										break;
									case "large polearms":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Bardiche"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Halberd"));
										break;
									case "large swords":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Cutlass"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Viking Sword"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Longsword"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Scimitar"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Broadsword"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Katana"));
										break;
									case "large fencing":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Dagger"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Kryss"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Short Spear"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Spear"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("War Fork"));
										break;
									case "large maces":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Mace"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Maul"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("War Mace"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("War Hammer"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Hammer Pick"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("War Axe"));
										break;
									case "large axes":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Large Battle Axe"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Double Axe"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Battle Axe"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Two Handed Axe"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Axe"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Executioner's Axe"));
										break;
									case "farmer set (straw hat, tunic, long pants, boots)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Straw Hat"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Tunic"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Long Pants"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Boots"));
										break;
									case "girl set (floppy hat, full apron, plain dress, sandals)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Floppy Hat"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Full Apron"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Plain Dress"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Sandals"));
										break;
									case "gypsy set (bandana, shirt, skirt, thigh boots)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Bandana"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Shirt"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Skirt"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Thigh Boots"));
										break;
									case "hat set (tricorne hat, cap, wide-brim hat, tall straw hat)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Tricorne Hat"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Cap"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Wide-Brim Hat"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Tall Straw Hat"));
										break;
									case "jester set (jester hat, jester suit, cloak, shoes)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Jester Hat"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Jester Suit"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Cloak"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Shoes"));
										break;
									case "lady set (bonnet, half apron, fancy dress, sandals)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Bonnet"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Half Apron"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Fancy Dress"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Sandals"));
										break;
									case "pirate set (scullcap, doublet, kilt, shoes)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Scullcap"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Doublet"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Kilt"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Shoes"));
										break;
									case "wizard set (wizard's hat, body sash, robe, boots)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Wizard's hat"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Body Sash"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Robe"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Boots"));
										break;
									case "leather footwear set (sandals, shoes, boots, thigh boots)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Sandals"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Shoes"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Boots"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Thigh Boots"));
										break;
									case "town crier set (feathered hat, surcoat, fancy shirt, short pants, thigh boots)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Feathered Hat"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Surcoat"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Fancy Shirt"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Short Pants"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Thigh Boots"));
										break;
									case "bone set (bone armor, bone arms, bone gloves, bone helmet, bone leggings)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Bone Armor"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Bone Arms"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Bone Gloves"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Bone Helmet"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Bone Leggings"));
										break;
									case "studded leather set (studded gloves, studded gorget, studded leggings, studded sleeves, studded tunic)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Studded Gloves"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Studded Gorget"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Studded Leggings"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Studded Sleeves"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Studded Tunic"));
										break;
									case "leather set (leather cap, leather gloves, leather gorget, leather leggings, leather sleeves, leather tunic)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Leather Cap"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Leather Gloves"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Leather Gorget"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Leather Leggings"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Leather Sleeves"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Leather Tunic"));
										break;
									case "leather female set (female leather armor, leather bustier, leather shorts, leather skirt, studded armor, studded bustier)":
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Female Leather Armor"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Leather Bustier"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Leather Shorts"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Leather Skirt"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Studded Armor"));
										udtBOD.Smalls.Add(new BODHelper.SmallBOD("Studded Bustier"));
										break;
								}

								// Adds intTotal copies, each made with Copy, so a row held three
								// times becomes three separate larges in the list.
								for (int j = 0; j < intTotal; j++)
								{
									m_lstLargeBODs.Add(udtBOD.Copy());
								}
							}
							else if (udtBOD.Type.ToLower().StartsWith("small"))
							{
								// Small rows are copied in the same way, and each copy can fill
								// one slot in LoadReport.
								for (int j = 0; j < intTotal; j++)
								{
									m_lstSmallBODs.Add(udtBOD.Copy());
								}
							}
						}
						catch { }
					}
				}
			}
		}

		/// <summary>
		/// Returns the startup path of the application.
		/// </summary>
		private static string GetStartupPath()
		{
			// Application.StartupPath is the folder of the running executable.
			string strRes = Application.StartupPath;

			// A path that does not already end in a backslash gets one, so "My BODs.xml" can be
			// added directly after it.
			if (!strRes.EndsWith("\\"))
			{
				strRes += "\\";
			}

			return strRes;
		}

		/// <summary>
		/// Event handler for the WebBrowser's Navigating event.
		/// </summary>
		private void wbReport_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			// Only a link whose path is "Export" is handled here. Other navigation is allowed to
			// continue.
			if (e.Url.AbsolutePath == "Export")
			{
				// Cancelling keeps the current report in the browser instead of trying to load the
				// link target.
				e.Cancel = true;
				DialogResult drRes = dlgSave.ShowDialog(this);

				if (drRes == DialogResult.OK)
				{
					string strFile = dlgSave.FileName;

					// The saved text is the HTML that was placed in DocumentText, so it is the
					// filled template.
					string strReport = wbReport.DocumentText;

					dlgSave.Dispose();
					// The Export link and the line break after it are removed from the saved copy,
					// but only if the markup matches this exact string.
					strReport = strReport.Replace("<a href=\"Export\">Export</a><br />", "");

					// Encoding.Default is the system's default encoding, so the file's bytes
					// depend on the machine that writes it.
					File.WriteAllText(strFile, strReport, Encoding.Default);
				}
			}
		}

		/// <summary>
		/// Builds a reward string based on the given reward array.
		/// </summary>
		private static string GetRewardString(BODHelper.RewardItem[] udtItems)
		{
			// Starting empty means an empty reward array returns "".
			string strRes = "";

			for (int i = 0; i < udtItems.Length; i++)
			{
				// A break is added before every item except the first, so three items give "a<br
				// />b<br />c" with no break at either end.
				if (strRes != "")
				{
					strRes += "<br />";
				}
				// Each item's own ToString supplies its text.
				strRes += udtItems[i].ToString();
			}

			return strRes;
		}

		#region Dispose
		/// <summary>
		/// Container for designer components, released in Dispose when it is not null.
		/// </summary>
		private IContainer components;

		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose, not during finalization. The
			// base class then disposes the controls.
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Designer Code
		/// <summary>
		/// Shows the generated HTML and raises Navigating when the Export link is clicked.
		/// </summary>
		private WebBrowser wbReport;
		/// <summary>
		/// Used by wbReport_Navigating to pick the file that the exported report is written to.
		/// </summary>
		private SaveFileDialog dlgSave;

		/// <summary>
		/// Apart from layout, this wires Navigating to the export handler and Load to report
		/// building. Without those two handlers the form would show an empty browser and Export
		/// would do nothing.
		/// </summary>
		private void InitializeComponent()
		{
			this.wbReport = new System.Windows.Forms.WebBrowser();
			this.dlgSave = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// wbReport
			// 
			this.wbReport.AllowWebBrowserDrop = false;
			this.wbReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wbReport.IsWebBrowserContextMenuEnabled = false;
			this.wbReport.Location = new System.Drawing.Point(0, 0);
			this.wbReport.MinimumSize = new System.Drawing.Size(20, 20);
			this.wbReport.Name = "wbReport";
			this.wbReport.ScriptErrorsSuppressed = true;
			this.wbReport.Size = new System.Drawing.Size(632, 454);
			this.wbReport.TabIndex = 0;
			this.wbReport.WebBrowserShortcutsEnabled = false;
			this.wbReport.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.wbReport_Navigating);
			// 
			// dlgSave
			// 
			this.dlgSave.DefaultExt = "html";
			this.dlgSave.FileName = "LBOD Report.html";
			this.dlgSave.Filter = "HTML Files|*.htm";
			this.dlgSave.Title = "Export Report";
			// 
			// frmLBODReport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(632, 454);
			this.Controls.Add(this.wbReport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.Name = "frmLBODReport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "LBOD Report";
			this.Load += new System.EventHandler(this.frmLBODReport_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
