/*
 * Windows form that drives a WS-Eventing subscription and shows incoming notifications. The
 * constructor creates the proxy, attaches a handler to a MessageUpdateService and hosts that
 * instance, so pushed messages reach mus_MessageUpdated; each button calls the matching
 * EventingProxy method and writes the response through PutText.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using RKiss.WSEventing;
using Messages.WS.Eventing;
using Messages;

namespace ReceivingServer
{
    public partial class Subscriber : Form
    {
        private EventingProxy proxy;
        private MessageUpdateService mus;

        public Subscriber()
        {
            InitializeComponent();

            this.proxy = new EventingProxy();
            mus = new MessageUpdateService();
            mus.MessageUpdated += new MessageUpdateService.MessageHandler(mus_MessageUpdated);
            // The host is not stored, so nothing here closes it; its endpoints are not set in
            // code.
            new ServiceHost(mus).Open();
        }
        void mus_MessageUpdated(MessageTransferRequest req)
        {
            // WCF calls this on a worker thread, and PutText must run on the UI thread.
            Invoke(new Action(() => PutText(req.message.ToString(), "Message updated")));
        }
        public void PutText(object text)
        {
            PutText(text, "");
        }

        

        public void PutText(object text, string caption)
        {
            this.txtOutput.AppendText("\r\n########################\r\n\r\n");
            // An empty caption, as passed by the one-argument overload, leaves out the caption
            // line.
            if (!caption.Equals(String.Empty))
            {
                this.txtOutput.AppendText("-------- " + caption + " ---------\r\n");
            }
            this.txtOutput.AppendText(text.ToString());
            this.txtOutput.AppendText("\r\n########################\r\n\r\n");
        }

        private void cmdSub_Click(object sender, EventArgs e)
        {
            SubscribeResponse response = this.proxy.Subscribe();
            this.PutText(response.Body.ToString(), "Subscribe");
        }


        /// <summary>
        /// Unsubscribe, Renew and GetStatus use the identifier saved by Subscribe. This handler
        /// prints the response object itself rather than its Body.
        /// </summary>
        private void cmdUnsub_Click(object sender, EventArgs e)
        {
            UnsubscribeResponse response = this.proxy.Unsubscribe();
            this.PutText(response.ToString(), "Unsubscribe");
        }


        private void cmdRenew_Click(object sender, EventArgs e)
        {
            RenewResponse response = this.proxy.Renew();
            this.PutText(response.Body.ToString(), "Renew");
        }

        private void cmdGetStatus_Click(object sender, EventArgs e)
        {
            GetStatusResponse response = this.proxy.GetStatus();
            this.PutText(response.Body.ToString(), "Get status");
        }
    }
}
