/*
 * Tests of the plug-in's dialogs: the options, the save-to-list and add-list dialogs, export,
 * cache clearing and a refused licence. Each test clicks a control that opens a modal dialog, so
 * it first registers the dialog's answer with WhenDialog, then clicks, then pumps messages until
 * the effect shows.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Obsalin.Tests
{
	public class DialogTests : Host
	{
		/// <summary>
		/// Reads a field of the dialog by reflection; an unknown name makes Get throw rather than
		/// return null.
		/// </summary>
		private T Field<T>(Form dialog, string name) => Get<T>(name, dialog);

		[Fact]
		public void Options_keep_the_password_encrypted_reset_to_defaults_and_rebuild_the_browser()
		{
			Load();
			var browser = Get<AxBrowser>("Browser");
			string hint = null;
			// Registered before the click, because PerformClick blocks in the modal dialog's loop,
			// where the timer's tick finds and fills the dialog.
			WhenDialog(d =>
			{
				Field<TextBox>(d, "Username").Text = "me";
				Field<TextBox>(d, "Password").Text = "secret";
				Field<TextBox>(d, "FilterPhoneInitial").Text = "97, 96";
				Field<TextBox>(d, "FilterUrls").Text = "*/blocked*";
				hint = Field<Label>(d, "FilterPhoneInitialInfo").Text;
				Field<Button>(d, "btnOK").PerformClick();
			});
			Get<Button>("BtnOtherOptions").PerformClick();
			Assert.Equal("me", Session.Config.Username);
			Assert.NotEqual("secret", Session.Config.Password);
			// The stored password is Base64 ciphertext that decrypts, with the RSA key in the
			// named key container, back to the typed text.
			Assert.Equal("secret", Session.Config.Password.DecryptRSA("zambbuysellcom"));
			// Typing "97, 96" is expected to give a hint listing each prefix with a leading zero,
			// one per line.
			Assert.StartsWith("097 \r\n096 ", hint);
			// Confirming the options replaces the browser control with a new instance.
			Assert.NotSame(browser, Get<AxBrowser>("Browser"));
			Get<AxBrowser>("Browser").WebView.Source = new System.Uri(Site + "blocked");
			Assert.False(Get<AxBrowser>("Browser").WebView.Loading.Result);

			string[] shown = null;
			WhenDialog(d =>
			{
				Field<Button>(d, "BtnReset").PerformClick();
				shown = new[] { "Username", "Password", "FilterUrls", "IntervalDetailMin" }.Select(n => Field<TextBox>(d, n).Text).ToArray();
				d.Close();
			});
			Get<Button>("BtnOtherOptions").PerformClick();
			var defaults = new AppSettings();
			// After Reset the password box is empty while the other fields show a fresh
			// AppSettings' defaults.
			Assert.Equal(new[] { defaults.Username, "", defaults.FilterUrls, defaults.IntervalDetailMin.ToString() }, shown);
		}

		[Fact]
		public void Results_are_saved_to_the_selected_list_and_a_list_added_shows_after_refresh()
		{
			var list = ListStore.AddList("Leads");
			Load();
			var lists = Get<TreeView>("SaveToList");
			Get<AxScrape>("Result").Datas.Add(new Lead { Name = "Seller 1" });
			lists.SelectedNode = lists.Nodes[0];
			lists.Nodes[0].Checked = true;
			WhenDialog(d => d.DialogResult = DialogResult.OK);
			Get<Button>("BtnAddList").PerformClick();
			// The row is not checked at once; messages are pumped until the list holds it.
			Pump(() => Rows(list).Count == 1);
			Assert.Equal("Seller 1", Rows(list)[0]["Name"]);

			WhenDialog(d =>
			{
				// The add-list dialog holds its only TextBox one container down, so Single fails
				// if the layout gains another.
				d.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<TextBox>()).Single().Text = "New";
				d.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "Add list").PerformClick();
				d.Close();
			});
			Get<Button>("BtnRefreshList").PerformClick();
			Pump(() => lists.Nodes.Count == 2);
			Assert.True(lists.Nodes.Cast<TreeNode>().Single(n => n.Text == "Leads").Checked);
		}

		[Fact]
		public void Export_writes_the_results_to_a_file()
		{
			Load();
			Get<AxScrape>("Result").Datas.Add(new Lead { Name = "Seller 1", Phone = "097000001" });
			Get<Button>("BtnExportToExcel").PerformClick();
			// App.PathSessions is a new temp folder for each test, so exactly one export file is
			// expected.
			var file = Directory.GetFiles(Path.Combine(App.PathSessions, "Exports")).Single();
			Assert.Contains("\"Seller 1\",\"097000001\"", File.ReadAllText(file));
		}

		[Fact]
		public void Clear_cache_empties_the_browser_folder_then_says_so()
		{
			Load();
			var folder = Get<AxBrowser>("Browser").Cfg.SessionFolder;
			// A file is put in the browser's folder so that emptying it can be seen.
			File.WriteAllText(Path.Combine(folder, "cache"), "");
			var told = false;
			WhenDialog(d => { told = true; d.Close(); });
			Get<ToolStripMenuItem>("MnClearCache").PerformClick();
			Pump(() => told);
			Assert.Empty(Directory.GetFileSystemEntries(folder));
		}

		[Fact]
		public void A_refused_licence_is_logged_and_closes_the_tool()
		{
			Load();
			// ShowWaiting(1) is expected to log "Key Expired" and hide the plug-in form.
			Form.ShowWaiting(1);
			Assert.True(Logged("Key Expired"));
			Pump(() => !Plugin.PluginForm().Visible);
		}
	}
}
