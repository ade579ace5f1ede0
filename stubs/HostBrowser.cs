// Stand-in for the host's browser parts (AxBrowser, ObsalinBrowserConfig, WebView2Helper), over the
// browser stand-in in WebView2.cs.
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
	public class ObsalinBrowserConfig
	{
		public bool IsDefaultImageDetection { get; set; }
		public string SessionFolder { get; set; }
		public string OpeningUrl { get; set; }
		public bool AutoInitBrowser { get; set; }
		public bool AutoInitDriver { get; set; }
		public bool AutoOpenDevTools { get; set; }
		public bool IsAllowImages { get; set; }
		public bool DeleteFolderBeforeStart { get; set; }
		public bool IsDebug { get; set; }
		public int DefaultTimeout { get; set; } = 10000;
	}

	public class AxBrowser
	{
		public AxBrowser(ObsalinBrowserConfig cfg)
		{
			Cfg = cfg;
			WebView = new Microsoft.Web.WebView2.WinForms.WebView2(cfg.SessionFolder) { Dock = DockStyle.Fill };
			WebView.Blocked += () => ResponseFiltered?.Invoke(this, new ObsalinEventArgs());
		}

		public ObsalinBrowserConfig Cfg { get; }
		public Microsoft.Web.WebView2.WinForms.WebView2 WebView { get; }
		public WebView2DevToolsContext Driver { get; private set; }

		public event Action BrowserInitiated;
		public event Action DriverInitiated;
		public event Action BrowserReady;
		/// <summary>Raised when a blocked URL was not loaded.</summary>
		public event EventHandler<ObsalinEventArgs> ResponseFiltered;

		/// <summary>Makes the browser's folder, raises BrowserInitiated, then loads the opening page.</summary>
		public Task<bool> InitBrowser()
		{
			Directory.CreateDirectory(Cfg.SessionFolder);
			BrowserInitiated?.Invoke();
			WebView.Source = new Uri(Cfg.OpeningUrl);
			return WebView.Loading;
		}

		/// <summary>Loads url when one is given, then makes Driver over the page.</summary>
		public async Task<bool> InitDriver(string url)
		{
			if (!string.IsNullOrEmpty(url))
				WebView.Source = new Uri(url);
			await WebView.Loading;
			Driver = new WebView2DevToolsContext(WebView);
			DriverInitiated?.Invoke();
			BrowserReady?.Invoke();
			return true;
		}

		/// <summary>Blocks the URLs that match any of the patterns.</summary>
		public void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
		{
			foreach (var url in urls.Where(u => u.Trim() != ""))
				WebView.CoreWebView2.AddWebResourceRequestedFilter(url, context);
		}

		public void DisposeBrowser() => WebView.Dispose();
	}
}

namespace Obsalin.Shared
{
	public static class WebView2Helper
	{
		public static async Task<HtmlElement> WaitElementSafe(WebView2DevToolsContext driver, string selector, bool isVisible, int timeout) =>
			(await WaitElementsSafe(driver, selector, isVisible, timeout)).FirstOrDefault();

		/// <summary>
		/// Polls the page until an element matches or the timeout (ms) runs out; never throws. The
		/// stand-in has no layout, so every element counts as visible.
		/// </summary>
		public static async Task<List<HtmlElement>> WaitElementsSafe(WebView2DevToolsContext driver, string selector, bool isVisible, int timeout)
		{
			for (var watch = Stopwatch.StartNew(); ; await Task.Delay(200))
			{
				try
				{
					var found = await driver.QuerySelectorAllAsync(selector);
					if (found.Length > 0)
						return found.ToList();
				}
				catch (Exception) { }
				if (watch.ElapsedMilliseconds >= timeout)
					return new List<HtmlElement>();
			}
		}

		public static async Task<string> GetText(HtmlElement element, string defaultValue)
		{
			try
			{
				var text = (await element.GetInnerTextAsync()).Trim();
				return text == "" ? defaultValue : text;
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}
	}
}
