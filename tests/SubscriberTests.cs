/*
 * Tests the Subscriber window from xunit through one form that runs on its own STA thread for the
 * whole class; every test reaches it with Invoke, so controls are only touched on the UI thread.
 * OnForm measures what an action appends to the txtOutput box by comparing the text before and
 * after, and Click wraps it for buttons. Tests run one at a time because they share the form and
 * each redirects Console output. The button test hosts an EventSource service and calls subscribe,
 * status, renew and unsubscribe in that order, because GetStatus faults both before Subscribe and
 * after Unsubscribe.
 */
extern alias stand_in;
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Windows.Forms;
using Messages.WS.Eventing;
using RKiss.WSEventing;
using ReceivingServer;
using Xunit;
using Message = System.ServiceModel.Channels.Message;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class SubscriberTests
    {
        // One window for all tests, as the program has: its constructor serves OnNewMessage.
        static readonly Subscriber form = Open();

        static Subscriber Open()
        {
            Subscriber subscriber = null;
            // Open waits on this event so that the form has a window handle before any test calls
            // Invoke, which needs one.
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                subscriber = new Subscriber();
                subscriber.Shown += (s, e) => shown.Set();
                Application.Run(subscriber);
            });
            // Windows Forms needs an STA thread, and the background flag keeps the message loop
            // from holding the test process open.
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            shown.WaitOne();
            return subscriber;
        }

        /// <summary>
        /// Looks the box up by name, so renaming the control makes this null and every test fails
        /// with a NullReferenceException.
        /// </summary>
        static Control Box { get { return form.Controls["txtOutput"]; } }

        /// <summary>Runs the action on the UI thread and returns what it added to the output box.</summary>
        static string OnForm(Action action)
        {
            return (string)form.Invoke(new Func<string>(() =>
            {
                // Only text that the action appends is returned; if the action shortens the box,
                // Substring throws ArgumentOutOfRangeException.
                int before = Box.Text.Length;
                action();
                return Box.Text.Substring(before);
            }));
        }

        static string Click(string button)
        {
            try
            {
                return OnForm(() => ((Button)form.Controls[button]).PerformClick());
            }
            catch (TargetInvocationException e)
            {
                // Mono's Invoke wraps what the handler threw.
                throw e.InnerException;
            }
        }

        static void WaitForBox(string text)
        {
            Func<string> read = () => Box.Text;
            // Polls up to 100 times, 100 ms apart (about 10 s), reading the text on the UI thread;
            // the final Assert then reports the box text if it never appeared.
            for (int i = 0; i < 100 && !((string)form.Invoke(read)).Contains(text); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains(text, (string)form.Invoke(read));
        }

        [Fact]
        public void PutTextPrintsTheCaptionLineOnlyForACaption()
        {
            Assert.Contains("-------- Caption ---------\r\nshown", OnForm(() => form.PutText("shown", "Caption")));
            string plain = OnForm(() => form.PutText("plain"));
            Assert.Contains("plain", plain);
            Assert.DoesNotContain("--------", plain);
        }

        [Fact]
        public void UpdateMessageDropsNullAndRestartsTheCountAfterTheTwoHundredth()
        {
            // SetOut is process-wide, which is safe here only because test parallelization is
            // disabled.
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            MessageUpdateService service = new MessageUpdateService();
            // A null message must write nothing to the console.
            service.UpdateMessage(null);
            Assert.Equal("", console.ToString());
            // Whatever the count is now, 201 more cross 200 once and go on from 1.
            for (int i = 0; i < 201; i++)
            {
                service.UpdateMessage(Message.CreateMessage(MessageVersion.Soap11, "Notification", new MessageContents { Text = "n" }));
            }
            // Expects a line reading 200, then a line of at least 15 digits, then the count
            // starting again at 1.
            Assert.Matches("(^|\n)200\r?\n[0-9]{15,}\r?\n1\r?\n", console.ToString());
        }

        [Fact]
        public void TheButtonsSubscribeGetStatusRenewAndUnsubscribeAtTheEventSource()
        {
            ServiceHost source = new ServiceHost(new stand_in::EventSource.EventSource(), new Uri("http://localhost:33335/SubscriptionManager"));
            // The empty relative address puts the endpoint at the base URI given above.
            source.AddServiceEndpoint(typeof(ISubscriptionManager), new BasicHttpBinding(), "");
            source.Open();
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            try
            {
                // Before Subscribe no identifier is sent, and the fault escapes the click handler.
                Assert.Throws<FaultException>(() => Click("cmdGetStatus"));

                string subscribed = Click("cmdSub");
                Assert.Contains("-------- Subscribe ---------", subscribed);
                Assert.Matches("Identifier: uuid:[0-9a-f-]{36}", subscribed);
                // Subscribe echoes the requested expiry, so this is the ten hours that the
                // subscriber asks for.
                Assert.Contains("Expires: 10:00:00", subscribed);
                // The event source pushes to OnNewMessage: the console counts, the box shows the text.
                WaitForBox("-------- Message updated ---------\r\nmessageTest ");
                Assert.Matches("\n[0-9]{1,3}\r?\n", console.ToString());

                string status = Click("cmdGetStatus");
                Assert.Contains("-------- Get status ---------", status);
                // GetStatus returns the expiry minus the current time, so ten hours shrink to
                // 09:5x within the test's first ten minutes.
                Assert.Matches("Expires: 09:5[0-9]:", status);

                string renewed = Click("cmdRenew");
                Assert.Contains("-------- Renew ---------", renewed);
                // Renew resets the expiry to now plus two minutes; the following GetStatus then
                // shows 00:01:5x.
                Assert.Contains("Expires: 00:02:00", renewed);
                Assert.Matches("Expires: 00:01:5[0-9]", Click("cmdGetStatus"));

                Assert.Contains("-------- Unsubscribe ---------", Click("cmdUnsub"));
                // After Unsubscribe, the lookup no longer finds the identifier and throws a
                // FaultException.
                Assert.Throws<FaultException>(() => Click("cmdGetStatus"));
            }
            finally
            {
                // Closing the host frees the port even when an assertion fails.
                source.Close();
            }
        }
    }
}
