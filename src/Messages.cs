using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Messages.WS.Eventing
{
    /// <summary>
    /// The endpoint that an event source pushes its notifications to.
    /// </summary>
    [ServiceContract]
    public interface IMessageUpdate
    {
        // Action "*" takes a notification whatever its action.
        [OperationContract(IsOneWay = true, Action = "*")]
        void UpdateMessage(Message update);
    }

    /// <summary>
    /// The body of a notification.
    /// </summary>
    [DataContract]
    public class MessageContents
    {
        [DataMember]
        public string Text;

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// What MessageUpdateService hands to its MessageUpdated handlers.
    /// </summary>
    public class MessageTransferRequest
    {
        public MessageContents message;
    }
}
