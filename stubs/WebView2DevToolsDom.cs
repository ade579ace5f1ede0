// Stand-in for WebView2.DevTools.Dom, which no registry serves here: answers the queries from the
// document that the browser stand-in loaded.
using AngleSharp.Dom;
using System.Linq;
using System.Threading.Tasks;

namespace WebView2.DevTools.Dom
{
	public class WebView2DevToolsContext
	{
		private readonly Microsoft.Web.WebView2.WinForms.WebView2 View;

		public WebView2DevToolsContext(Microsoft.Web.WebView2.WinForms.WebView2 view) => View = view;

		public Task<HtmlElement[]> QuerySelectorAllAsync(string selector) =>
			Task.FromResult((View.Document?.QuerySelectorAll(selector).ToArray() ?? new IElement[0]).Select(HtmlElement.Of).ToArray());

		/// <summary>Nothing is held open, so there is nothing to release.</summary>
		public Task DisposeAsync() => Task.CompletedTask;
	}

	public class HtmlElement
	{
		private readonly IElement Element;

		private HtmlElement(IElement element) => Element = element;

		internal static HtmlElement Of(IElement element) => element == null ? null : new HtmlElement(element);

		public Task<HtmlElement> QuerySelectorAsync(string selector) => Task.FromResult(Of(Element.QuerySelector(selector)));

		public Task<string> GetOuterHtmlAsync() => Task.FromResult(Element.OuterHtml);

		public Task<string> GetInnerTextAsync() => Task.FromResult(Element.TextContent);
	}
}
