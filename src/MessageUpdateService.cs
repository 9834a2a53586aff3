using System.ServiceModel.Channels;
using System.Windows.Forms;
using Messages.WS.Eventing;

namespace ReceivingServer
{
    public class MessageUpdateService : IMessageUpdate
    {
        public void UpdateMessage(System.ServiceModel.Channels.Message update)
        {
            // Null messages are dropped and not counted.
            if (update != null)
            {
                // A Message body can be read only once, so nothing else can read this one.
                ReceivingServer.GetInstance().UpdateServer(update.GetBody<MessageContents>());
                
            }
        }
        public event MessageHandler MessageUpdated;
        public delegate void MessageHandler(MessageTransferRequest req);
    }
}
