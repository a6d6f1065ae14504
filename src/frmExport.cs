/*
 * Shows a list of BODs as an HTML report in an embedded browser and lets the user save it to a
 * file. The caller sets BODType and BODs before the form loads. On Load, the main and row
 * templates are filled by placeholder replacement, and the trade's filter file supplies the filter
 * summary. A click on the page's Export link is caught in Navigating, which asks for a file name
 * and writes the displayed HTML without that link.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace UO_Bulk_Order_Deed_Rewards
{
public class frmExport : Form
{

	#region "Windows Form Designer generated code "

	public frmExport() : base()
	{

		//This call is required by the Windows Form Designer.
		InitializeComponent();

	}

	//Form overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		if (disposing) {
			if (!(components == null)) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;
	private SaveFileDialog dlgSave;
	private WebBrowser wbReport;
	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	[System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
      this.dlgSave = new System.Windows.Forms.SaveFileDialog();
			this.wbReport = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
      //
      //dlgSave
      //
      this.dlgSave.DefaultExt = "html";
      this.dlgSave.FileName = "My BODs List.html";
      this.dlgSave.Filter = "HTML Files|*.htm";
      this.dlgSave.Title = "Export Report";
      //
      //wbReport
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
      //frmExport
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(632, 454);
      this.Controls.Add(this.wbReport);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.MinimizeBox = false;
      this.Name = "frmExport";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Export \"My BODs\"";
			this.Load += new System.EventHandler(this.frmExport_Load);
			this.ResumeLayout(false);

	}

	#endregion

  /// <summary>
  /// The caller fills this through BODs, and it is read only when the form loads.
  /// </summary>
  private List<BODHelper.BOD> m_lstBODs = new List<BODHelper.BOD>();
  /// <summary>
  /// Stays at its default, disabled with null strings, unless BODType is Blacksmith or Tailor.
  /// </summary>
  private FilterInfo m_udtFilter = new FilterInfo();

  private BODHelper.MyBODTypes m_enmBODType;

  public BODHelper.MyBODTypes BODType
  {
    get
    {
      return m_enmBODType;
    }
    set
    {
      m_enmBODType = value;
    }
  }
  public List<BODHelper.BOD> BODs
  {
    get
    {
      return m_lstBODs;
    }
    set
    {
      m_lstBODs = value;
    }
  }

  /// <summary>
  /// When neither trade branch runs, placeholders such as {HEADERCLASS} and {SMITHTAILOR} are left
  /// in the page as literal text.
  /// </summary>
  private void frmExport_Load(Object sender, EventArgs e)
  {
    string strContent = Templates.MyBODsMain;
    string strRowContent = Templates.MyBODsRow;
    string strRowContents = "";

    if (m_enmBODType == BODHelper.MyBODTypes.Blacksmith)
    {
      m_udtFilter = Filter.LoadFilter(GetStartupPath() + "Blacksmith Filter.xml");

      strContent = strContent.Replace("{HEADERCLASS}", "Blacksmith");
      strContent = strContent.Replace("{SMITHTAILOR}", "Blacksmith");
    }
    if (m_enmBODType == BODHelper.MyBODTypes.Tailor)
    {
      m_udtFilter = Filter.LoadFilter(GetStartupPath() + "Tailor Filter.xml");

      strContent = strContent.Replace("{HEADERCLASS}", "Tailor");
      strContent = strContent.Replace("{SMITHTAILOR}", "Tailor");
    }

    // Each BOD fills its own copy of the row template. The rows are joined with newlines and put
    // into {LISTROWS} at the end.
    for (int intIndex = 0; intIndex < m_lstBODs.Count; intIndex++)
    {
      string strRow = strRowContent;
      string strResources = "";

      if (m_enmBODType == BODHelper.MyBODTypes.Blacksmith)
      {
        if (m_lstBODs[intIndex].Ingots > 0)
        {
          strResources = "Ingots: " + m_lstBODs[intIndex].Ingots.ToString("#,0");
        }
      }
      // Tailor resources are stacked with line breaks and zero amounts are skipped. For example,
      // Cloth 1200, Leather 0 and Bones 50 give "Cloth: 1,200<br />Bones: 50" under an English
      // culture.
      if (m_enmBODType == BODHelper.MyBODTypes.Tailor)
      {
        if (m_lstBODs[intIndex].Cloth > 0)
        {
          strResources = "Cloth: " + m_lstBODs[intIndex].Cloth.ToString("#,0");
        }
        if (m_lstBODs[intIndex].Leather > 0)
        {
          if (strResources != "")
          {
            strResources += "<br />";
          }
          strResources += "Leather: " + m_lstBODs[intIndex].Leather.ToString("#,0");
        }
        if (m_lstBODs[intIndex].Bones > 0)
        {
          if (strResources != "")
          {
            strResources += "<br />";
          }
          strResources += "Bones: " + m_lstBODs[intIndex].Bones.ToString("#,0");
        }
      }

      // Ensures the resources cell is never blank, including for any BOD type that has no resource
      // branch.
      if (strResources == "")
      {
        strResources = "None";
      }

      strRow = strRow.Replace("{TOTAL}", m_lstBODs[intIndex].Total.ToString("#,0"));
      strRow = strRow.Replace("{COUNT}", m_lstBODs[intIndex].Count.ToString());
      strRow = strRow.Replace("{EXCEPTIONAL}", m_lstBODs[intIndex].Exceptional.ToString());
      strRow = strRow.Replace("{TYPE}", m_lstBODs[intIndex].Type);
      strRow = strRow.Replace("{MATERIAL}", m_lstBODs[intIndex].Material);
      strRow = strRow.Replace("{RESOURCES}", strResources);
      // Reward entries separated by "; " are shown one per line.
      strRow = strRow.Replace("{REWARD}", m_lstBODs[intIndex].Reward.Replace("; ", "<br />"));

      if (strRowContents != "")
      {
        strRowContents += Environment.NewLine;
      }
      strRowContents += strRow;
    }

    strContent = strContent.Replace("{TOTALCOUNT}", m_lstBODs.Count.ToString("#,0"));
    strContent = strContent.Replace("{DATETIME}", DateTime.Now.ToString("MM/dd/yyyy hh:mm tt"));
    strContent = strContent.Replace("{PRODUCT}", Application.ProductName);
    strContent = strContent.Replace("{VERSION}", BODHelper.FixVersion(Application.ProductVersion));
    // The filter block is filled in even when the filter is disabled; it is only hidden through
    // this style.
    if (m_udtFilter.Enabled)
    {
      strContent = strContent.Replace("{FILTERSTYLE}", "visibility:visible;display:block;");
    }
    else
    {
      strContent = strContent.Replace("{FILTERSTYLE}", "visibility:hidden;display:none;");
    }
    // With the default filter these values are null, and string.Replace with a null replacement
    // removes the placeholder.
    strContent = strContent.Replace("{FILTERTYPE}", m_udtFilter.BODType);
    strContent = strContent.Replace("{FILTERQUANTITY}", m_udtFilter.Quantity);
    strContent = strContent.Replace("{FILTERQUALITY}", m_udtFilter.Quality);
    strContent = strContent.Replace("{FILTERMATERIAL}", m_udtFilter.Material);
    strContent = strContent.Replace("{FILTERSHOW}", m_udtFilter.Show + ": " + m_udtFilter.ShowEx);
    
    strContent = strContent.Replace("{LISTROWS}", strRowContents);

    wbReport.DocumentText = strContent;
  }

  /// <summary>
  /// Adds a trailing backslash if needed, so a file name can be appended directly.
  /// </summary>
  private static string GetStartupPath()
  {
    string strStartupPath = Application.StartupPath;
    if (strStartupPath.EndsWith("\\") == false)
    {
      strStartupPath += "\\";
    }
    return strStartupPath;
  }

  /// <summary>
  /// The report's Export link points to the relative address "Export". Cancelling the navigation
  /// keeps the report on screen and turns the click into a save.
  /// </summary>
  private void wbReport_Navigating(Object sender, WebBrowserNavigatingEventArgs e)
  {
    if (e.Url.AbsolutePath == "Export")
    {
      e.Cancel = true;

      DialogResult enmResult = dlgSave.ShowDialog(this);
      if (enmResult == DialogResult.OK)
      {
        string strFile = dlgSave.FileName;
        string strHTML = wbReport.DocumentText;

        dlgSave.Dispose();

        // The link is removed from the saved copy only when the HTML contains exactly this markup.
        strHTML = strHTML.Replace("<a href=\"Export\">Export</a><br />", "");

        File.WriteAllText(strFile, strHTML, Encoding.Default);
      }
    }
  }
}
}
