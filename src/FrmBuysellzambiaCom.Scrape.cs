/*
 * Collects company entries from the page loaded in the WebView2 driver, turns them into lead
 * targets with no repeated ExtId up to a limit, then fetches each target's URL over HTTP and
 * stores the returned name and phone as leads. Enter waits for the listing and saves each entry's
 * outer HTML in ItemHtmls in the same order as li, so index n pairs parsed HTML with its live
 * element. GetDetail must run after Targets is filled. It skips targets whose Id is already in
 * Result.Datas and ends by calling StopScrape.
 */
using AngleSharp;
using AngleSharp.Html.Parser;
using Obsalin.Shared;
using Mapster;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Forms;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public partial class FrmBuysellzambiaCom : FrmWithCallBack
    {
        /// <summary>
        /// Returns the collected entries even when the target limit stops the loop early, and on an
        /// exception logs the step reached, held in i, and returns what it has so far.
        /// </summary>
        private async Task<List<HtmlElement>> Enter()
        {
            int i = 0;
            List<HtmlElement> li = [];

            try
            {
                i = 1;
                Session.LastProcess = "";
                // ItemHtmls and li are always appended together, so clearing here keeps their
                // indexes aligned.
                ItemHtmls.Clear();

                i = 2;
                // If the listing does not appear within 30 seconds, li stays empty and the
                // no-result branch logs and returns.
                var el = await WebView2Helper.WaitElementSafe(Driver, $"#hometab ul.ulCompany li", true, 30000);

                if (el is not null)
                {
                    i = 2;
                    var arr = await WebView2Helper.WaitElementsSafe(Driver,
                        $"#hometab li[data-sname]", true, Browser.Cfg.DefaultTimeout);

                    foreach (var h in arr)
                    {
                        var s = await h.GetOuterHtmlAsync();

                        // Entries with empty outer HTML are left out of both lists, keeping them
                        // paired.
                        if (!string.IsNullOrEmpty(s))
                        {
                            ItemHtmls.Add(s);
                            li.Add(h);
                        }
                    }
                }

                i = 3;

                if (li.Count == 0)
                {
                    AddLog(TranslationStrings.Current.NoResultStop, "↟↨↨↵↨", true);
                    return li;
                }
                else
                {
                    i = 4;
                    var n = 0;

                    foreach (var h in li)
                    {
                        i = 5;

                        // Targets kept from earlier runs count toward TargetLimit.
                        if (Session.Targets.Count < Session.TargetLimit)
                        {
                            i = 6;
                            var name = "";
                            // n advances only in this branch, but the loop breaks whenever the
                            // branch is skipped, so n always matches h's position.
                            var s = ItemHtmls[n];
                            var doc = Parser.ParseDocument(s);
                            n++;

                            i = 7;
                            var ls = doc.GetElementsByTagName("᷍");

                            if (ls.Length > 0)
                            {
                                i = 8;
                                var url = ls[0].GetAttribute("孓孉孞孝");

                                i = 9;
                                var a = await h.QuerySelectorAsync("A");

                                if (a is not null)
                                    name = await WebView2Helper.GetText(a, "");

                                i = 10;

                                // An entry with no anchor or with empty anchor text adds no
                                // target.
                                if (!string.IsNullOrEmpty(name))
                                {
                                    var extId = StringHelper.GetBetween(url, "", "戌");

                                    if (Session.Targets.Count(g => g.ExtId == extId) == 0)
                                        Session.Targets.Add(new LeadTarget(extId, name, url, ToolCode, Session.SearchKeyword));
                                }
                            }
                        }
                        else
                            break;
                    }
                }

                // Set only when no exception was thrown.
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception err)
            {
                AddLog(string.Format("", i, err.Message), "ဘုုဲု", true);
            }

            return li;
        }

        private async Task GetDetail()
        {
            int i = 0;
            var random = new Random();

            // Total counts every target, including those skipped below because they are already
            // stored.
            Invoke(new Action(new ScrapeProgress { Owner = this, Total = Session.Targets.Count }.UpdateProgress));

            using var client = new HttpClient();

            // ToList takes a snapshot, so Result.Datas can be changed inside the loop.
            foreach (var t in Session.Targets.Where(t => !Result.Datas.Any(x => x.Id == t.Id)).ToList())
            {
                if (!Session.IsProcessing)
                    break;

                try
                {
                    i = 1;
                    // A failed request or deserialization is logged with its step number, and the
                    // progress bar still advances.
                    var user = JsonConvert.DeserializeObject<OlxUser>(await client.GetStringAsync(t.Url));

                    i = 2;
                    var ctx = new LeadContext { TargetLead = new Lead { Id = t.Id, ExtId = t.ExtId, Name = user.Data.name, Phone = user.Data.phone, Url = t.Url } };

                    // When only leads with a phone are saved, a lead without one is counted as
                    // ignored and not stored.
                    if (Session.Config.IsSaveOnlyHasPhone && string.IsNullOrEmpty(ctx.TargetLead.Phone))
                        Session.JmlIgnored++;
                    else
                    {
                        i = 3;
                        var lead = Result.Datas.FirstOrDefault(ctx.MatchesExtIdOfLead);

                        if (lead is null)
                        {
                            Result.Datas.Add(ctx.TargetLead);
                            Session.JmlInsert++;
                        }
                        else
                        {
                            // Mapster copies the new values onto the existing lead in place
                            // instead of adding a second entry.
                            ctx.TargetLead.Adapt(lead);
                            Session.JmlUpdate++;
                        }

                        Result.AdaPerubahan = true;
                    }
                }
                catch (Exception err)
                {
                    AddLog(string.Format("{0}: {1}", i, err.Message), "Error", true);
                }

                AdvanceProgressBar();
                // Random.Next excludes its upper bound, hence the +1. For example, Min 2 and Max 5
                // give a delay of 2 to 5 whole seconds. The delay also runs after a failure.
                await Task.Delay(random.Next(Session.Config.IntervalDetailMin, Session.Config.IntervalDetailMax + 1) * 1000);
            }

            // Runs both when the loop finishes and when IsProcessing stops it.
            StopScrape();
        }
    }
}
