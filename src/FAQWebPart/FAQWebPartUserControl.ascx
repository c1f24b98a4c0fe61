<%@ Control Language="C#" Inherits="Calvizo.FAQ.FAQWebPart.FAQWebPartUserControl" %>
<asp:Literal ID="ltError" runat="server" />
<asp:Repeater ID="rpFAQSummary" runat="server" EnableViewState="false">
	<HeaderTemplate><ol class="faq-summary"></HeaderTemplate>
	<ItemTemplate><li><a href="#faq<%# Container.ItemIndex %>"><%# HttpUtility.HtmlEncode(Eval("Title")) %></a></li></ItemTemplate>
	<FooterTemplate></ol></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="rpFAQ" runat="server" EnableViewState="false">
	<ItemTemplate>
		<h3 id="faq<%# Container.ItemIndex %>"><%# HttpUtility.HtmlEncode(Eval("Title")) %></h3>
		<div class="faq-answer"><%# Eval("Answer") %></div>
	</ItemTemplate>
</asp:Repeater>
