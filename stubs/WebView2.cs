// Stand-in for Microsoft.Web.WebView2, whose control needs a browser engine that Mono lacks: a plain
// browser that loads a page (http or file) into an AngleSharp document and shows the page's text.
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.Web.WebView2.Core
{
	public enum CoreWebView2WebResourceContext { All }

	public class CoreWebView2
	{
		internal readonly List<Regex> Filters = new List<Regex>();

		public CoreWebView2(string userDataFolder) => Profile = new CoreWebView2Profile(userDataFolder);

		public CoreWebView2Profile Profile { get; }

		/// <summary>Blocks the URLs that match the pattern, where * stands for any text.</summary>
		public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext context) =>
			Filters.Add(new Regex("^" + Regex.Escape(uri.Trim()).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase));
	}

	public class CoreWebView2Profile
	{
		private readonly string Folder;

		internal CoreWebView2Profile(string folder) => Folder = folder;

		/// <summary>Empties the browser's folder.</summary>
		public Task ClearBrowsingDataAsync() => Task.Run(() =>
		{
			if (!Directory.Exists(Folder))
				return;
			foreach (var dir in Directory.GetDirectories(Folder))
				Directory.Delete(dir, true);
			foreach (var file in Directory.GetFiles(Folder))
				File.Delete(file);
		});
	}
}

namespace Microsoft.Web.WebView2.WinForms
{
	using Microsoft.Web.WebView2.Core;

	public class WebView2 : Control
	{
		private static readonly HttpClient Http = new HttpClient();
		private Uri source;

		public WebView2(string userDataFolder) => CoreWebView2 = new CoreWebView2(userDataFolder);

		public CoreWebView2 CoreWebView2 { get; }

		/// <summary>The page last loaded.</summary>
		public IDocument Document { get; private set; }

		/// <summary>The load under way: true when the page came in, false when it was blocked or failed.</summary>
		public Task<bool> Loading { get; private set; } = Task.FromResult(false);

		public event Action Blocked;

		public Uri Source
		{
			get => source;
			set { source = value; Loading = Load(value); }
		}

		private async Task<bool> Load(Uri uri)
		{
			if (CoreWebView2.Filters.Any(f => f.IsMatch(uri.AbsoluteUri)))
			{
				Blocked?.Invoke();
				return false;
			}
			try
			{
				var html = uri.IsFile ? File.ReadAllText(uri.LocalPath) : await Http.GetStringAsync(uri);
				Document = new HtmlParser().ParseDocument(html);
				Text = Document.Body?.TextContent.Trim();
				return true;
			}
			catch (Exception ex)
			{
				Text = ex.Message;
				return false;
			}
			finally
			{
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e) =>
			TextRenderer.DrawText(e.Graphics, source + Environment.NewLine + Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
	}
}
