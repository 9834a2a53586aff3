using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Windows.Forms;
using Messages.WS.Eventing;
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
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                subscriber = new Subscriber();
                subscriber.Shown += (s, e) => shown.Set();
                Application.Run(subscriber);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            shown.WaitOne();
            return subscriber;
        }

        static Control Box { get { return form.Controls["txtOutput"]; } }

        /// <summary>Runs the action on the UI thread and returns what it added to the output box.</summary>
        static string OnForm(Action action)
        {
            return (string)form.Invoke(new Func<string>(() =>
            {
                int before = Box.Text.Length;
                action();
                return Box.Text.Substring(before);
            }));
        }

        [Fact]
        public void PutTextPrintsTheCaptionLineOnlyForACaption()
        {
            Assert.Contains("-------- Caption ---------\nshown", OnForm(() => form.PutText("shown", "Caption")));
            string plain = OnForm(() => form.PutText("plain"));
            Assert.Contains("plain", plain);
            Assert.DoesNotContain("--------", plain);
        }

        [Fact]
        public void UpdateMessageDropsNullAndRestartsTheCountAfterTheTwoHundredth()
        {
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            MessageUpdateService service = new MessageUpdateService();
            service.UpdateMessage(null);
            Assert.Equal("", console.ToString());
            // Whatever the count is now, 201 more cross 200 once and go on from 1.
            for (int i = 0; i < 201; i++)
            {
                service.UpdateMessage(Message.CreateMessage(MessageVersion.Soap11, "Notification", new MessageContents { Text = "n" }));
            }
            Assert.Matches("(^|\n)200\r?\n[0-9]{15,}\r?\n1\r?\n", console.ToString());
        }
    }
}
