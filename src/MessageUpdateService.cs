/*
 * Receives pushed event notifications as WCF calls. The single service object reads each message
 * body as MessageContents, counts it in the ReceivingServer singleton, then raises MessageUpdated
 * so a listener such as the form can show it.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows.Forms;
using Messages.WS.Eventing;

namespace ReceivingServer
{
    /// <summary>
    /// Single mode is what lets a ServiceHost be built around one existing object that already has
    /// its event handler attached.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class MessageUpdateService : IMessageUpdate
    {
        public void UpdateMessage(System.ServiceModel.Channels.Message update)
        {
            if (update != null)
            {
                // A Message body can be read only once, so the contents read here are handed on.
                MessageContents contents = update.GetBody<MessageContents>();
                ReceivingServer.GetInstance().UpdateServer(contents);
                if (MessageUpdated != null)
                {
                    MessageUpdated(new MessageTransferRequest { message = contents });
                }
            }
        }
        public event MessageHandler MessageUpdated;
        public delegate void MessageHandler(MessageTransferRequest req);
    }
}
