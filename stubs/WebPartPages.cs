// Stand-in for SharePoint's web part classes. WebPart is based on a plain Panel: Mono's own
// System.Web.UI.WebControls.WebParts.WebPart can't be rendered.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.SharePoint.WebPartPages
{
	public enum Storage
	{
		None,
		Personal,
		Shared
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class WebPartStorageAttribute : Attribute
	{
		public WebPartStorageAttribute(Storage storage)
		{
			Storage = storage;
		}

		public Storage Storage { get; private set; }
	}

	public class WebPart : Panel
	{
		public virtual ToolPart[] GetToolParts()
		{
			return new ToolPart[] { new WebPartToolPart() };
		}
	}

	/// <summary>A part of the tool pane: its title, then what RenderToolPart writes.</summary>
	public class ToolPart : Control
	{
		public string Title { get; set; }

		protected override void Render(HtmlTextWriter output)
		{
			output.Write("<fieldset><legend>" + HttpUtility.HtmlEncode(Title) + "</legend>");
			RenderToolPart(output);
			output.Write("</fieldset>");
		}

		protected virtual void RenderToolPart(HtmlTextWriter output)
		{
		}

		public virtual void ApplyChanges()
		{
		}
	}

	/// <summary>Plain stand-in for SharePoint's standard settings part; it has no settings here.</summary>
	public class WebPartToolPart : ToolPart
	{
		public WebPartToolPart()
		{
			Title = "Web Part settings";
		}
	}
}
