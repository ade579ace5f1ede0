/*
 * Steps the form's async flows by hand through state-machine classes that share one pattern. Each
 * MoveNext starts an awaited call. If that call is still pending, it sets State to 0, stores the
 * awaiter, has the builder call MoveNext again on completion, and returns. On resume it restores
 * the awaiter, clears it, and sets State to -1. It then reads the result and ends with State -2,
 * completing or faulting the builder's task. The scrape step reads Session.Targets after Enter
 * finishes to pick between continuing and stopping.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public partial class FrmBuysellzambiaCom : FrmWithCallBack
    {
        [DebuggerStepThrough]
        [AsyncStateMachine(typeof(RunAsyncStateMachine))]
        private Task RunAsync()
        {
            // AsyncTaskMethodBuilder.Start runs the first MoveNext on the calling thread, so any
            // work before the first pending await happens before RunAsync returns the task.
            RunAsyncStateMachine stateMachine = new RunAsyncStateMachine();
            stateMachine.Builder = AsyncTaskMethodBuilder.Create();
            stateMachine.Owner = this;
            stateMachine.State = -1;
            stateMachine.Builder.Start(ref stateMachine);
            return stateMachine.Builder.Task;
        }

        private sealed partial class RunAsyncStateMachine
        {
            public int State;
            public AsyncTaskMethodBuilder Builder;
            public FrmBuysellzambiaCom Owner;
            private bool AskResult;
            private TaskAwaiter<bool> Awaiter;
        }

        private sealed partial class ScrapeRunner
        {
            internal sealed partial class ScrapeStateMachine
            {
                /// <summary>
                /// Keeps the pending Enter awaiter alive between the suspending call and the
                /// resuming call of MoveNext.
                /// </summary>
                private TaskAwaiter<List<HtmlElement>> ListAwaiter;

                void IAsyncStateMachine.MoveNext()
                {
                    int state = State;
                    FrmBuysellzambiaCom owner = Runner.Owner;
                    try
                    {
                        TaskAwaiter<List<HtmlElement>> awaiter;
                        // Any state other than 0, including the initial -1, is a first entry that
                        // starts Enter; only 0 means resuming after a suspension.
                        if (state != 0)
                        {
                            awaiter = owner.Enter().GetAwaiter();
                            if (!awaiter.IsCompleted)
                            {
                                State = 0;
                                ListAwaiter = awaiter;
                                ScrapeStateMachine stateMachine = this;
                                // Returning here leaves the task incomplete; the builder invokes
                                // MoveNext again once Enter finishes, and that call takes the else
                                // branch.
                                Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
                                return;
                            }
                        }
                        else
                        {
                            awaiter = ListAwaiter;
                            // Reset to default so the finished awaiter is no longer held by the
                            // machine.
                            ListAwaiter = default(TaskAwaiter<List<HtmlElement>>);
                            State = -1;
                        }
                        // The returned element list is discarded; GetResult is called only so that
                        // an exception from Enter is rethrown into the catch and faults this task.
                        awaiter.GetResult();
                        // For example, three targets after Enter set LastProcess to "Links" and
                        // pass ApplyControlState to Invoke rather than calling it directly; zero
                        // targets call StopScrape instead.
                        if (owner.Session.Targets.Count > 0)
                        {
                            owner.Session.LastProcess = "Links";
                            owner.Invoke(new Action(owner.ApplyControlState));
                        }
                        else
                        {
                            owner.StopScrape();
                        }
                    }
                    catch (Exception exception)
                    {
                        // Setting -2 before SetException marks the machine finished, so neither
                        // MoveNext branch runs again.
                        State = -2;
                        Builder.SetException(exception);
                        return;
                    }
                    State = -2;
                    Builder.SetResult();
                }
            }
        }

        private sealed partial class RsApiLoadStateMachine
        {
            private TaskAwaiter ListAwaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int state = State;
                try
                {
                    TaskAwaiter awaiter;
                    if (state != 0)
                    {
                        // Same await pattern as the scrape step, but around SetDataList(true),
                        // which yields no value.
                        awaiter = Owner.SetDataList(true).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            State = 0;
                            ListAwaiter = awaiter;
                            RsApiLoadStateMachine stateMachine = this;
                            Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = ListAwaiter;
                        ListAwaiter = default(TaskAwaiter);
                        State = -1;
                    }
                    // Rethrows any exception from SetDataList so the catch below faults this task.
                    awaiter.GetResult();
                }
                catch (Exception exception)
                {
                    State = -2;
                    Builder.SetException(exception);
                    return;
                }
                State = -2;
                Builder.SetResult();
            }
        }

        private sealed partial class EventHandlerStateMachine
        {
            void IAsyncStateMachine.MoveNext()
            {
                int state = State;
                try
                {
                    TaskAwaiter awaiter;
                    if (state != 0)
                    {
                        // StopScrape runs on a thread-pool thread through Task.Run, so the thread
                        // that started this handler is free while the stop proceeds.
                        awaiter = Task.Run(new Action(Owner.StopScrape)).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            State = 0;
                            Awaiter = awaiter;
                            EventHandlerStateMachine stateMachine = this;
                            Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = Awaiter;
                        Awaiter = default(TaskAwaiter);
                        State = -1;
                    }
                    awaiter.GetResult();
                }
                catch (Exception exception)
                {
                    State = -2;
                    Builder.SetException(exception);
                    return;
                }
                State = -2;
                Builder.SetResult();
            }

            /// <summary>
            /// Left empty because this machine is a class: each AwaitUnsafeOnCompleted call already
            /// passes this same instance to the builder.
            /// </summary>
            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
            }
        }
    }
}
