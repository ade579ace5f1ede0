/*
 * Tests of a scraping run driven through the plug-in form: start checks, a full run against the
 * local site, continuing a kept run, and stopping. Kept runs are written by Unfinished before
 * Load, whose wait needs the kept-run question already answered.
 */
using Newtonsoft.Json;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Obsalin.Tests
{
	public class RunTests : Host
	{
		private Button Start => Get<Button>("BtnProses");

		[Fact]
		public void Form_opens_ready_with_the_lists_and_the_flags_reach_the_browser()
		{
			var list = ListStore.AddList("Leads");
			Load();
			// Load returns only once BtnProses is enabled, so the ready message is already logged.
			Assert.True(Start.Enabled && Logged(TranslationStrings.Current.ReadyToStart));
			Assert.Equal("Start", Start.Text);
			var node = Get<TreeView>("SaveToList").Nodes.Cast<TreeNode>().Single();
			// A list's node shows its name and carries its id as both Name and Tag.
			Assert.Equal(("Leads", list.Id, list.Id), (node.Text, node.Name, node.Tag));
			Get<CheckBox>("IsDebug").Checked = true;
			Get<CheckBox>("IsLoadImages").Checked = true;
			Assert.True(Get<AxBrowser>("Browser").Cfg.IsDebug && Get<AxBrowser>("Browser").Cfg.IsAllowImages);
		}

		[Fact]
		public void Start_with_no_list_warns_and_starts_nothing()
		{
			Load();
			var warned = false;
			// With no list checked, Start only shows a warning.
			WhenDialog(d => { warned = true; d.Close(); });
			Start.PerformClick();
			Pump(() => warned);
			Assert.False(Session.IsProcessing);
			Assert.False(Logged(TranslationStrings.Current.Starting));
		}

		[Fact]
		public void Run_reads_the_listing_page_and_ends_and_a_failed_start_can_be_tried_again()
		{
			ListStore.AddList("Leads");
			Load();
			Get<TreeView>("SaveToList").Nodes[0].Checked = true;
			// A limit that is not a number fails the start, logging an entry containing "3: " and
			// leaving Start and Category enabled for another try.
			Get<TextBox>("LimitResults").Text = "ten";
			Start.PerformClick();
			Assert.True(Start.Enabled && Get<ComboBox>("Category").Enabled && Logged("3: "));
			Get<TextBox>("LimitResults").Text = "10";
			Start.PerformClick();
			Assert.True(Logged(TranslationStrings.Current.Starting));
			Assert.Contains(Menu.Calls, c => c.StartsWith("RegisterMe("));
			Pump(() => !Session.IsProcessing);
			Assert.True(Get<ComboBox>("Category").Enabled);
			Assert.Equal("Start", Start.Text);
			var file = App.PathSessions + "T_1.json";
			// The session file is written after the run ends, so the test waits until it reads
			// back not processing.
			Pump(() => File.Exists(file) && !JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(file)).IsProcessing);
		}

		[Fact]
		public void Continue_gets_the_details_of_the_kept_targets_into_the_results_and_the_list()
		{
			// Seller 2 is served without a phone and IsSaveOnlyHasPhone is set, so of two targets
			// one is inserted and one ignored, and the progress maximum is 2.
			var list = Unfinished(0, "1", "2");
			WhenDialog(d => d.DialogResult = DialogResult.Yes);
			Load();
			Assert.True(Get<Button>("BtnContinue").Visible);
			Get<Button>("BtnContinue").PerformClick();
			Pump(() => !Session.IsProcessing);
			var lead = Get<AxScrape>("Result").Datas.Single();
			Assert.Equal(("1", "Seller 1", "097000001"), (lead.ExtId, lead.Name, lead.Phone));
			Assert.Equal((1, 1), (Session.JmlInsert, Session.JmlIgnored));
			Assert.Equal(2, Get<ProgressBar>("Progres").Maximum);
			Pump(() => Rows(list).Count == 1);
		}

		[Fact]
		public void No_to_the_kept_run_starts_afresh()
		{
			Unfinished(0, "1");
			// Answering No drops the kept targets, so Continue stays hidden and Start warns,
			// having no list checked.
			WhenDialog(d => d.DialogResult = DialogResult.No);
			Load();
			Assert.False(Get<Button>("BtnContinue").Visible);
			Assert.Empty(Session.Targets);
			Assert.False(Session.IsProcessing);
			var warned = false;
			WhenDialog(d => { warned = true; d.Close(); });
			Start.PerformClick();
			Pump(() => warned);
			Assert.False(Logged(TranslationStrings.Current.StopByUser));
		}

		[Fact]
		public void Stop_ends_a_run_that_saves_its_results_as_it_goes()
		{
			// With an interval of 10 the run is still going after seller 1's row is saved, so Stop
			// lands mid-run and seller 3 never reaches the results.
			var list = Unfinished(10, "1", "3");
			WhenDialog(d => d.DialogResult = DialogResult.Yes);
			Load();
			Get<Button>("BtnContinue").PerformClick();
			Pump(() => Rows(list).Count == 1);
			Assert.True(Session.IsProcessing);
			Assert.False(Get<ComboBox>("Category").Enabled);
			Assert.Equal("Stop", Start.Text);
			Start.PerformClick();
			Assert.True(Logged(TranslationStrings.Current.StopByUser));
			Assert.True(Get<ComboBox>("Category").Enabled);
			Assert.Single(Get<AxScrape>("Result").Datas);
		}
	}
}
