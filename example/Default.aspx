<%@ Page Language="C#" %>
<%-- Does SharePoint's part of hosting FAQWebPart: the web part with its stored settings, then the tool pane. --%>
<script runat="server">
	Calvizo.FAQ.FAQWebPart.FAQWebPart part = new Calvizo.FAQ.FAQWebPart.FAQWebPart();
	Microsoft.SharePoint.WebPartPages.ToolPart[] toolParts;

	protected void Page_Init(object sender, EventArgs e)
	{
		// The shared properties are kept in application state between requests.
		part.FAQListName = (string)Application["FAQListName"];
		part.ListGuid = (string)Application["ListGuid"];
		webPartZone.Controls.Add(part);
		toolParts = part.GetToolParts();
		foreach (Control toolPart in toolParts)
			toolPane.Controls.Add(toolPart);
	}

	protected void OK_Click(object sender, EventArgs e)
	{
		foreach (Microsoft.SharePoint.WebPartPages.ToolPart toolPart in toolParts)
			toolPart.ApplyChanges();
		Application["FAQListName"] = part.FAQListName;
		Application["ListGuid"] = part.ListGuid;
	}
</script>
<!DOCTYPE html>
<html>
<head><title>FAQ</title></head>
<body>
	<form runat="server">
		<asp:PlaceHolder ID="webPartZone" runat="server" />
		<hr />
		<asp:PlaceHolder ID="toolPane" runat="server" />
		<asp:Button ID="OK" runat="server" Text="OK" OnClick="OK_Click" />
	</form>
</body>
</html>
