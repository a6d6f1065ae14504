namespace UO_Bulk_Order_Deed_Rewards
{
	// The HTML pages that frmLBODReport and frmExport fill in; each {NAME} is replaced by its caller
	public static class Templates
	{
		// The large order report; {BLACKSMITHLARGES} and {TAILORLARGES} take the filled LBODTemplate
		public const string MainTemplate = @"<html>
<head>
<title>{PRODUCT} - Large BOD Report</title>
<style type=""text/css"">
body { font-family: Verdana, Arial, sans-serif; font-size: 10pt; }
.Glyph { font-family: Webdings; font-size: 12pt; }
.Arrow { font-family: Webdings; font-size: 12pt; cursor: pointer; }
.Reward { margin: 0px 0px 8px 20px; color: Navy; }
</style>
<script type=""text/javascript"">
function Toggle(strId)
{
	var objSmalls = document.getElementById('Smalls' + strId);
	var objArrow = document.getElementById('Arrow' + strId);
	var bolShow = (objSmalls.style.display == 'none');
	objSmalls.style.visibility = bolShow ? 'visible' : 'hidden';
	objSmalls.style.display = bolShow ? 'block' : 'none';
	objArrow.innerHTML = bolShow ? '6' : '4';
}
</script>
</head>
<body>
<h2>Large BOD Report</h2>
<a href=""Export"">Export</a><br />
Total Larges: {TOTALCOUNT}<br />
Blacksmith Larges: {BLACKSMITHCOUNT}<br />
Tailor Larges: {TAILORCOUNT}<br />
<h3>Blacksmith</h3>
{BLACKSMITHLARGES}
<h3>Tailor</h3>
{TAILORLARGES}
<hr />
{PRODUCT} {VERSION} - {DATETIME}
</body>
</html>";

		// One large; {#} names its smalls block so the arrow can show or hide it
		public const string LBODTemplate = @"<div>
<span id=""Arrow{#}"" class=""Arrow"" onclick=""Toggle('{#}')"">{4/6}</span>
<b>{BODNAME}</b> ({BODCOUNT}, {BODEXCEPTIONAL}, {BODMATERIAL})
<div id=""Smalls{#}"" style=""margin-left:20px;{STYLE}"">
{SMALLLIST}
</div>
<div class=""Reward"">{REWARD}</div>
</div>";

		// One small of a large: a check (a) or a cross (r) in Webdings
		public const string SmallTemplate = @"<span class=""Glyph"" style=""color:{GREEN/RED};"">{a/r}</span> {SMALLNAME}{BR}";

		// The "My BODs" list; {LISTROWS} takes the filled MyBODsRow
		public const string MyBODsMain = @"<html>
<head>
<title>{PRODUCT} - My BODs</title>
<style type=""text/css"">
body { font-family: Verdana, Arial, sans-serif; font-size: 10pt; }
table { border-collapse: collapse; }
th, td { border: 1px solid Gray; padding: 2px 6px; vertical-align: top; }
.Blacksmith { color: White; background-color: DimGray; }
.Tailor { color: White; background-color: SteelBlue; }
</style>
</head>
<body>
<h2 class=""{HEADERCLASS}"">My {SMITHTAILOR} BODs</h2>
<a href=""Export"">Export</a><br />
Total BODs: {TOTALCOUNT}<br />
<div style=""{FILTERSTYLE}"">
<h3>Filter</h3>
Type: {FILTERTYPE}<br />
Quantity: {FILTERQUANTITY}<br />
Quality: {FILTERQUALITY}<br />
Material: {FILTERMATERIAL}<br />
Show: {FILTERSHOW}
</div>
<table>
<tr class=""{HEADERCLASS}""><th>Total</th><th>Count</th><th>Exceptional</th><th>Type</th><th>Material</th><th>Resources</th><th>Reward</th></tr>
{LISTROWS}
</table>
<hr />
{PRODUCT} {VERSION} - {DATETIME}
</body>
</html>";

		// One order of the "My BODs" list
		public const string MyBODsRow = @"<tr><td>{TOTAL}</td><td>{COUNT}</td><td>{EXCEPTIONAL}</td><td>{TYPE}</td><td>{MATERIAL}</td><td>{RESOURCES}</td><td>{REWARD}</td></tr>";
	}
}
