/*
 * Carries the form's asynchronous work as hand-written async state machines, each driven through a
 * MoveNext method, plus small helper classes that hold values for predicates and UI updates.
 * RunAsyncStateMachine prepares the form for a run: it enables the buttons and either restores an
 * unfinished session or resets it, then waits for the browser driver to start.
 * SettingsDialogStateMachine shows the settings dialog and restarts the browser only when the
 * filter URLs change. Each machine stores its progress in State: -1 while running, a non-negative
 * value while suspended at an await, and -2 once finished through Builder.SetResult or
 * Builder.SetException. The helper classes carry a single value, such as a code, an id or a lead,
 * for the predicate methods that compare items against it.
 */
using Microsoft.CSharp.RuntimeBinder;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public partial class FrmBuysellzambiaCom : FrmWithCallBack
    {
        private sealed partial class RunAsyncStateMachine : IAsyncStateMachine
        {
            /// <summary>
            /// Created on first use and then kept for later calls, so the binder for the dynamic
            /// member call on FrmMenu is built only once per process.
            /// </summary>
            private static CallSite<Action<CallSite, object, Account, string>> MenuCallSite;

            void IAsyncStateMachine.MoveNext()
            {
                // A copy of State is read once, so the branch below depends on how this call was
                // entered and not on the updates made further down.
                int state = State;
                try
                {
                    TaskAwaiter<bool> awaiter = default(TaskAwaiter<bool>);
                    bool hasAwaiter = false;
                    // States 0 and 1 mean the machine is resuming after the driver-start await.
                    // Both take the same path: they take the stored awaiter, clear the field, and
                    // mark the machine as running again (-1) before reading the result.
                    if (state == 0 || state == 1)
                    {
                        awaiter = Awaiter;
                        Awaiter = default(TaskAwaiter<bool>);
                        State = -1;
                        hasAwaiter = true;
                    }
                    else
                    {
                        Owner.BtnProses.Enabled = true;
                        Owner.BtnActions.Enabled = true;
                        // The "ready" message is logged on every fresh start, whether or not an
                        // unfinished session is found afterwards.
                        Owner.AddLog(BaseConfig<TranslationStrings>.Current.ReadyToStart, Module1.SERT("", 99034169), true);
                        // When there is no unfinished session, hasAwaiter stays false and the
                        // method finishes at once without starting the driver.
                        if (Owner.IsLastSessionNotCompleted)
                        {
                            // The flag is cleared before the question is asked, so a later run
                            // does not ask about the same session again.
                            Owner.IsLastSessionNotCompleted = false;
                            // The answer is kept in the AskResult field rather than a local, so it
                            // is still available after the machine resumes.
                            AskResult = Owner.ShowAskDialog(Module1.SERT("", 1446690089), BaseConfig<TranslationStrings>.Current.SessionNotCompleted, UIStyle.Orange, true);
                            int awaitState;
                            if (AskResult)
                            {
                                Owner.BtnContinue.Visible = true;
                                // The saved logs and results are pointed into the grids, and
                                // AdaPerubahan is set so each grid shows them.
                                Owner.Log.Datas = Owner.Session.Logs;
                                Owner.Log.AdaPerubahan = true;
                                Owner.Result.Datas = Owner.Session.Results;
                                Owner.Result.AdaPerubahan = true;
                                if (MenuCallSite == null)
                                {
                                    MenuCallSite = CallSite<Action<CallSite, object, Account, string>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, Module1.SERT("ﭶנּﭑﭨנּוֹﭐﭱתּתּשּﭑבֿﭕ", 1018166053), null, typeof(FrmBuysellzambiaCom), new CSharpArgumentInfo[]
                                    {
                                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                                    }));
                                }
                                // Passes the account and the number of restored results, as a
                                // string, to a member on FrmMenu that is bound at run time. If
                                // FrmMenu lacks a matching member, the binder throws, and the
                                // catch below reports that through Builder.
                                MenuCallSite.Target(MenuCallSite, Owner.FrmMenu, Owner.Account, Owner.Result.Datas.Count.ToString());
                                Owner.timerSaveSetting.Enabled = true;
                                awaiter = Owner.Browser.InitDriver("").GetAwaiter();
                                // awaitState records which branch started the driver, so the
                                // machine resumes as state 0 (continue) or 1 (restart). Both
                                // states lead to the same code.
                                awaitState = 0;
                            }
                            else
                            {
                                Owner.BtnContinue.Visible = false;
                                // A declined restore starts the session over: the page and scroll
                                // position go back to 1, the flags are cleared, and new empty
                                // lists replace the targets, logs and results.
                                Owner.Session.Page = 1;
                                Owner.Session.ScrollKe = 1;
                                Owner.Session.IsProcessing = false;
                                Owner.Session.IsStopScroll = false;
                                Owner.Session.Targets = new List<LeadTarget>();
                                Owner.Session.Logs = new List<Log>();
                                Owner.Session.Results = new List<Lead>();
                                Owner.Log.Datas = Owner.Session.Logs;
                                Owner.Log.AdaPerubahan = true;
                                Owner.Result.Datas = Owner.Session.Results;
                                Owner.Result.AdaPerubahan = true;
                                // The time is stored in UTC, so it does not depend on the
                                // machine's time zone.
                                Owner.Session.LastUpdate = DateTime.UtcNow;
                                Owner.timerSaveSetting.Enabled = true;
                                awaiter = Owner.Browser.InitDriver("").GetAwaiter();
                                awaitState = 1;
                            }
                            // If the driver has already started, the machine carries on in the
                            // same call. Otherwise it saves its state and awaiter, hands itself to
                            // Builder, and returns, and MoveNext runs again when the task
                            // completes.
                            if (!awaiter.IsCompleted)
                            {
                                State = awaitState;
                                Awaiter = awaiter;
                                RunAsyncStateMachine stateMachine = this;
                                Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
                                return;
                            }
                            hasAwaiter = true;
                        }
                    }
                    if (hasAwaiter)
                    {
                        // GetResult rethrows any failure from InitDriver into the catch below. The
                        // returned bool is not checked.
                        awaiter.GetResult();
                    }
                }
                catch (Exception exception)
                {
                    // State -2 marks the machine as finished, so it must not run again after the
                    // exception is passed to Builder.
                    State = -2;
                    Builder.SetException(exception);
                    return;
                }
                State = -2;
                Builder.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
            }
        }

        [Serializable]
        private sealed class LambdaCache
        {
            /// <summary>
            /// One shared instance, so the predicate and selector methods below can be bound as
            /// delegates without making a new object each time.
            /// </summary>
            public static readonly LambdaCache Instance = new LambdaCache();

            /// <summary>
            /// These static delegate fields start out null. Code can fill each one once from the
            /// matching instance method and reuse it.
            /// </summary>
            public static Func<TreeNode, bool> CheckedNodeFilter;

            public static Func<TreeNode, string> NodeTextSelector;

            public static Func<TreeNode, bool> CheckedNodeFilter2;

            public static Func<TreeNode, string> NodeNameSelector;

            public static Func<TreeNode, bool> CheckedNodeFilter3;

            public static Func<TreeNode, string> NodeTextSelector2;

            public static Func<Lead, bool> LeadProgressMatch;

            public static Func<Lead, bool> LeadHasPhoneMatch;

            public static Func<KeyValuePair<string, object>, bool> PairKeyMatchOne;

            public static Func<KeyValuePair<string, object>, bool> PairKeyMatchTwo;

            public static Func<KeyValuePair<string, object>, bool> PairKeyMatchThree;
            public static Func<TreeNode, bool> CheckedNodeFilter4;

            public static Func<TreeNode, string> NodeNameSelector2;

            public static Func<TreeNode, bool> CheckedNodeFilter5;

            public static Func<TreeNode, string> NodeTextSelector3;
            public static Func<TreeNode, bool> CheckedNodeFilter6;

            public static Func<TreeNode, string> NodeTextSelector4;

            public static Func<Lead, bool> LeadProgressBelow;


            internal bool IsNodeChecked(TreeNode n)
            {
                return n.Checked;
            }

            internal string GetNodeText(TreeNode n)
            {
                return n.Text;
            }

            internal bool IsNodeCheckedAlt(TreeNode n)
            {
                return n.Checked;
            }

            internal string GetNodeName(TreeNode n)
            {
                return n.Name;
            }

            internal bool IsNodeCheckedAlt2(TreeNode n)
            {
                return n.Checked;
            }

            internal string GetNodeTextAlt(TreeNode n)
            {
                return n.Text;
            }

            /// <summary>
            /// Matches leads whose Progres is exactly 0.
            /// </summary>
            internal bool LeadProgressMatches(Lead x)
            {
                return x.Progres == 0;
            }

            internal bool LeadHasPhone(Lead x)
            {
                // Requires both Progres of 0 and a phone that is neither null nor empty, so this
                // is a narrower test than LeadProgressMatches.
                return x.Progres == 0 && x.Phone.IsNullOrEmpty() == false;
            }

            internal bool MatchesKeyOne(KeyValuePair<string, object> x)
            {
                // The three key matchers compare with ordinal string equality, so differences in
                // case or spacing make a key fail to match.
                return x.Key == Module1.SERT("\ufaf1\ud456\ufaf5\ud467\uf8fa\ufaff\ufafa", 1716876606);
            }

            internal bool MatchesKeyTwo(KeyValuePair<string, object> x)
            {
                return x.Key == Module1.SERT("\uf60b\uf607\uf60c\ufa3c\ufb3c\u2ad7\u2adb\ue7dc", 1886516441);
            }

            internal bool MatchesKeyThree(KeyValuePair<string, object> x)
            {
                return x.Key == Module1.SERT("\ufeda\ufee5\ufedb\ufed9\u1f0c\u1f0e\u1f0e\ue8de\ue8da", 1455725835);
            }

            internal bool IsNodeCheckedAlt3(TreeNode n)
            {
                return n.Checked;
            }

            internal string GetNodeNameAlt(TreeNode n)
            {
                return n.Name;
            }

            internal bool IsNodeCheckedAlt4(TreeNode n)
            {
                return n.Checked;
            }

            internal string GetNodeTextAlt2(TreeNode n)
            {
                return n.Text;
            }

            internal bool IsNodeCheckedAlt5(TreeNode n)
            {
                return n.Checked;
            }

            internal string GetNodeTextAlt3(TreeNode n)
            {
                return n.Text;
            }

            internal bool LeadProgressBelowMatch(Lead x)
            {
                // Lets leads with Progres 0 or 1 pass, and any negative value too, while 2 and
                // above are excluded.
                return x.Progres < 2;
            }
        }

        private sealed partial class ScrapeRunner
        {
            public int Step;

            public FrmBuysellzambiaCom Owner;


            /// <summary>
            /// Runs as async void: the caller gets no task to await, and a failure inside the
            /// scrape is reported through AsyncVoidMethodBuilder and never returned to the caller.
            /// </summary>
            [DebuggerStepThrough]
            [AsyncStateMachine(typeof(ScrapeStateMachine))]
            internal void RunScrape()
            {
                ScrapeStateMachine stateMachine = new ScrapeStateMachine();
                stateMachine.Builder = AsyncVoidMethodBuilder.Create();
                stateMachine.Runner = this;
                // -1 is the starting state. Builder.Start then runs MoveNext at once, on the
                // calling thread, up to its first await that has not completed.
                stateMachine.State = -1;
                stateMachine.Builder.Start(ref stateMachine);
            }

            internal sealed partial class ScrapeStateMachine : IAsyncStateMachine
            {
                public int State;
                public AsyncVoidMethodBuilder Builder;
                public ScrapeRunner Runner;
                /// <summary>
                /// Values read during the scrape are kept as fields, not locals, so they survive
                /// when the machine suspends at an await and resumes later.
                /// </summary>
                private HtmlElement FirstElement;
                private HtmlElement SecondElement;
                private HtmlElement ThirdElement;
                private HtmlElement FourthElement;
                private AppSession Session2;
                private string Text;
                private HtmlElement FifthElement;
                private HtmlElement SixthElement;
                private string FirstText;
                private string SecondText;
                /// <summary>
                /// Each awaiter field matches one kind of awaited result: an element, a string, a
                /// bool, or no value.
                /// </summary>
                private TaskAwaiter<HtmlElement> ElementAwaiter;
                private TaskAwaiter<string> TextAwaiter;
                private TaskAwaiter<bool> BoolAwaiter;
                private TaskAwaiter VoidAwaiter;

                [DebuggerHidden]
                void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
                {
                }
            }
        }

        private sealed class KodeFilter
        {
            /// <summary>
            /// Holds the code that MatchesKode compares against.
            /// </summary>
            public string Kode;

            internal bool MatchesKode(Pluginsetting x)
            {
                // Uses ordinal string equality on Kd, and a null Kode matches only a null Kd.
                return x.Kd == Kode;
            }
        }



        private sealed class ShowWaitingState
        {
            public FrmBuysellzambiaCom Owner;

            /// <summary>
            /// Given in seconds and turned into milliseconds for the timer, so 5 becomes an
            /// Interval of 5000.
            /// </summary>
            public int inSecond;

            internal void UpdateWaiting()
            {
                // Shows the waiting indicator before the timer starts.
                Owner.Waiting.Visible = true;
                Owner.TimerWaiting.Interval = inSecond * 1000;
                Owner.TimerWaiting.Start();
            }
        }

        private sealed class ExtIdFilter
        {
            public string ExtId;

            internal bool MatchesExtId(LeadTarget x)
            {
                // Compares with ordinal string equality against the ExtId captured here.
                return x.ExtId == ExtId;
            }
        }

        private sealed class ScrapeProgress
        {
            public int Total;

            public FrmBuysellzambiaCom Owner;

            internal void UpdateProgress()
            {
                // Value is reset before Maximum is changed, so a value left from an earlier run
                // cannot sit above a smaller new Total.
                Owner.Progres.Value = 0;
                Owner.Progres.Maximum = Total;
                Owner.Progres.Visible = true;
            }
        }

        private sealed class LeadContext
        {
            /// <summary>
            /// Each method below reads TargetLead when it is called, so a null TargetLead throws at
            /// that moment, not when the object is created.
            /// </summary>
            public Lead TargetLead;

            internal bool MatchesTargetId(LeadTarget x)
            {
                return x.Id == TargetLead.Id;
            }

            internal bool MatchesTargetIdAlt(LeadTarget x)
            {
                return x.Id == TargetLead.Id;
            }

            internal bool MatchesExtIdOfLead(Lead x)
            {
                // Matches a lead by its external id, not its internal Id, so it can find copies of
                // the same listing that have different Ids.
                return x.ExtId == TargetLead.ExtId;
            }

            internal bool MatchesTargetIdAlt2(LeadTarget x)
            {
                return x.Id == TargetLead.Id;
            }

            internal bool MatchesTargetIdAlt3(LeadTarget x)
            {
                return x.Id == TargetLead.Id;
            }
        }

        private sealed partial class RsApiLoadStateMachine : IAsyncStateMachine
        {
            public int State;
            public AsyncVoidMethodBuilder Builder;
            /// <summary>
            /// sender and e hold the arguments of the event this machine handles.
            /// </summary>
            public object sender;
            public EventArgs e;
            public FrmBuysellzambiaCom Owner;
            /// <summary>
            /// Fields hold the values the handler needs across its awaits on API responses.
            /// </summary>
            private string Key;
            private RsApi<List> FirstResponse;
            private RsApi<List> SecondResponse;
            private TreeNode Node;
            private List<string> Keys;
            private TaskAwaiter<RsApi<List>> ResponseAwaiter;

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
            }
        }
        private sealed class SettingsDialogStateMachine : IAsyncStateMachine
        {
            public int State;
            public AsyncVoidMethodBuilder Builder;
            public object sender;
            public EventArgs e;
            public FrmBuysellzambiaCom Owner;
            /// <summary>
            /// Keeps the filter URLs from before the dialog opens, so the machine can tell
            /// afterwards whether the user changed them.
            /// </summary>
            private string PreviousFilterUrls;
            private FrmBuysellzambiaComSetting SettingForm;
            private string CurrentFilterUrls;
            private TaskAwaiter<bool> BrowserAwaiter;
            void IAsyncStateMachine.MoveNext()
            {
                int state = State;
                TaskAwaiter<bool> awaiter;
                try
                {
                    // State 0 means the machine is resuming after the browser restart. It reads
                    // the result, and then it falls through to dispose the dialog like the other
                    // paths.
                    if (state == 0)
                    {
                        awaiter = BrowserAwaiter;
                        BrowserAwaiter = default(TaskAwaiter<bool>);
                        State = -1;
                        awaiter.GetResult();
                        CurrentFilterUrls = null;
                    }
                    else
                    {
                        PreviousFilterUrls = Owner.Session.Config.FilterUrls;
                        // The dialog is built on the live session, so changes the user makes go
                        // straight to Owner.Session.Config.
                        SettingForm = new FrmBuysellzambiaComSetting(Owner.Session);
                        SettingForm.Render();
                        // ShowDialog is modal, so nothing below runs until the user closes the
                        // settings window.
                        SettingForm.ShowDialog();
                        // If the dialog is cancelled, nothing is saved and the browser is left as
                        // it is.
                        if (SettingForm.IsOK)
                        {
                            Owner.SaveSession(true);
                            CurrentFilterUrls = Owner.Session.Config.FilterUrls;
                            // Uses ordinal value comparison on strings. The browser is rebuilt
                            // only when the URLs differ, which includes a change between null and
                            // a value.
                            if (PreviousFilterUrls != CurrentFilterUrls)
                            {
                                // The old driver and browser are released before SetupBrowser
                                // makes new ones. The task returned by DisposeAsync is not
                                // awaited, so the disposal may still be running when setup begins.
                                Owner.Driver?.DisposeAsync();
                                Owner.Browser?.DisposeBrowser();
                                Owner.SetupBrowser();
                                // The bool that InitBrowser returns is ignored. Only a thrown
                                // failure changes the outcome.
                                awaiter = Owner.Browser.InitBrowser().GetAwaiter();
                                if (!awaiter.IsCompleted)
                                {
                                    State = 0;
                                    BrowserAwaiter = awaiter;
                                    SettingsDialogStateMachine stateMachine = this;
                                    Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
                                    return;
                                }
                                awaiter.GetResult();
                            }
                            CurrentFilterUrls = null;
                        }
                    }
                    // Runs on every path that completes normally, including the resume path, so
                    // the dialog is disposed exactly once.
                    SettingForm?.Dispose();
                }
                catch (Exception exception)
                {
                    State = -2;
                    PreviousFilterUrls = null;
                    // On failure the dialog is disposed here as well, and the references are
                    // cleared before the exception goes to Builder.
                    SettingForm?.Dispose();
                    SettingForm = null;
                    Builder.SetException(exception);
                    return;
                }
                State = -2;
                PreviousFilterUrls = null;
                // The references are cleared so the finished machine no longer holds on to the
                // closed form.
                SettingForm = null;
                Builder.SetResult();
            }
            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
            }
        }
        private sealed partial class EventHandlerStateMachine : IAsyncStateMachine
        {
            public int State;
            public AsyncVoidMethodBuilder Builder;
            public object sender;
            public EventArgs e;
            public FrmBuysellzambiaCom Owner;
            /// <summary>
            /// A non-generic TaskAwaiter: the awaited work returns no value, so only its completion
            /// or failure matters.
            /// </summary>
            private TaskAwaiter Awaiter;
        }
    }
}
