/*
 * Saves a single report filter as a small XML file and reads it back into the FilterInfo value
 * type. SaveFilter writes one child element per field and joins Show and ShowEx as "Show:ShowEx".
 * LoadFilter takes the first row of the first table that DataSet infers from that file, then
 * splits the pair back apart. A missing, unreadable or empty file gives a default FilterInfo,
 * which is disabled and has null strings.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace UO_Bulk_Order_Deed_Rewards
{
public struct FilterInfo
{
  public bool Enabled;
  public string BODType;
  public string Quantity;
  public string Quality;
  public string Material;
  public string Show;
  public string ShowEx;

  public FilterInfo(bool bolEnabled, string strBODType, string strQuantity, string strQuality, string strMaterial, string strShow, string strShowEx)
  {
    this.Enabled = bolEnabled;
    this.BODType = strBODType;
    this.Quantity = strQuantity;
    this.Quality = strQuality;
    this.Material = strMaterial;
    this.Show = strShow;
    this.ShowEx = strShowEx;
  }

  /// <summary>
  /// FilterInfo is a struct, so this changes only the copy it is called on. A caller must call it
  /// on the field or variable it actually keeps.
  /// </summary>
  public void Disable()
  {
    this.Enabled = false;
  }
}

public static class Filter
{

  /// <summary>
  /// Any exception while reading, including a column missing from the file, falls into the empty
  /// catch. The caller then gets the default value instead of an error.
  /// </summary>
  public static FilterInfo LoadFilter(string strFileName)
  {
    FilterInfo udtFilterInfo = new FilterInfo();

    if (File.Exists(strFileName))
    {
      DataSet dsFilter = new DataSet();

      try
      {
        dsFilter.ReadXml(strFileName);
        if (dsFilter.Tables.Count > 0 && dsFilter.Tables[0].Rows.Count > 0)
        {
          bool bolEnabled = false;
          string strBODType = "All";
          string strQuantity = "All";
          string strQuality = "All";
          string strMaterial = "All";
          string strShow = "All";
          string strShowEx = "All";

          // If the stored Enabled text does not parse, bolEnabled stays false and the filter loads
          // as disabled.
          bool.TryParse(dsFilter.Tables[0].Rows[0]["Enabled"].ToString(), out bolEnabled);
          strBODType = dsFilter.Tables[0].Rows[0]["BODType"].ToString();
          strQuantity = dsFilter.Tables[0].Rows[0]["Quantity"].ToString();
          strQuality = dsFilter.Tables[0].Rows[0]["Quality"].ToString();
          strMaterial = dsFilter.Tables[0].Rows[0]["Material"].ToString();
          string strStoredShow = dsFilter.Tables[0].Rows[0]["Show"].ToString();
          // Only an exact two-part split is used. "A:B" gives Show "A" and ShowEx "B". A value
          // with no colon, or with a colon inside either part, leaves both at "All".
          string[] strShowParts = strStoredShow.Split(':');
          if (strShowParts.Length == 2)
          {
            strShow = strShowParts[0];
            strShowEx = strShowParts[1];
          }

          udtFilterInfo = new FilterInfo(bolEnabled, strBODType, strQuantity, strQuality, strMaterial, strShow, strShowEx);
        }
      }
      catch
      {
      }
    }

    return udtFilterInfo;
  }

  /// <summary>
  /// These element names must match the column names LoadFilter reads, because DataSet turns each
  /// child of Filter into a column of the same name.
  /// </summary>
  public static void SaveFilter(FilterInfo udtFilter, string strFileName)
  {
    XmlDocument objDocument = new XmlDocument();
    objDocument.CreateXmlDeclaration("1.0", "UTF-8", "yes");

    XmlElement objElement = objDocument.CreateElement("Filter");
    objDocument.AppendChild(objElement);

    XmlElement objEnabled = objDocument.CreateElement("Enabled");
    objEnabled.InnerText = udtFilter.Enabled.ToString();
    objElement.AppendChild(objEnabled);

    XmlElement objBODType = objDocument.CreateElement("BODType");
    objBODType.InnerText = udtFilter.BODType;
    objElement.AppendChild(objBODType);

    XmlElement objQuantity = objDocument.CreateElement("Quantity");
    objQuantity.InnerText = udtFilter.Quantity;
    objElement.AppendChild(objQuantity);

    XmlElement objQuality = objDocument.CreateElement("Quality");
    objQuality.InnerText = udtFilter.Quality;
    objElement.AppendChild(objQuality);

    XmlElement objMaterial = objDocument.CreateElement("Material");
    objMaterial.InnerText = udtFilter.Material;
    objElement.AppendChild(objMaterial);

    XmlElement objShow = objDocument.CreateElement("Show");
    // Both values go into one element so LoadFilter can split them again on the colon.
    objShow.InnerText = udtFilter.Show + ":" + udtFilter.ShowEx;
    objElement.AppendChild(objShow);

    objDocument.Save(strFileName);
  }
}
}
