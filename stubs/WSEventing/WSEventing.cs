// Stand-in for the outside RKiss.WSEventing library, which no registry serves: a small WS-Eventing
// client written from its callers in src/, with the service contract that stubs/EventSource serves.
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;

[assembly: ContractNamespace(RKiss.WSEventing.SubscriptionManagerClient.Namespace, ClrNamespace = "RKiss.WSEventing")]

namespace RKiss.WSEventing
{
    // Its actions are the WS-Eventing namespace, then SubscriptionManager/ and the operation.
    [ServiceContract(Namespace = SubscriptionManagerClient.Namespace, Name = "SubscriptionManager")]
    public interface ISubscriptionManager
    {
        [OperationContract]
        SubscribeResponse Subscribe(SubscribeRequest request);

        [OperationContract]
        UnsubscribeResponse Unsubscribe(UnsubscribeRequest request);

        [OperationContract]
        RenewResponse Renew(RenewRequest request);

        [OperationContract]
        GetStatusResponse GetStatus(GetStatusRequest request);
    }

    public class SubscriptionManagerClient : ClientBase<ISubscriptionManager>, ISubscriptionManager
    {
        public const string Namespace = "http://schemas.xmlsoap.org/ws/2004/08/eventing";

        public SubscriptionManagerClient(string endpointConfigurationName) : base(endpointConfigurationName) { }

        public SubscribeResponse Subscribe(SubscribeRequest request) { return WithoutContext(() => Channel.Subscribe(request)); }
        public UnsubscribeResponse Unsubscribe(UnsubscribeRequest request) { return WithoutContext(() => Channel.Unsubscribe(request)); }
        public RenewResponse Renew(RenewRequest request) { return WithoutContext(() => Channel.Renew(request)); }
        public GetStatusResponse GetStatus(GetStatusRequest request) { return WithoutContext(() => Channel.GetStatus(request)); }

        /// <summary>
        /// Makes the call with no synchronization context: Mono's channel posts the reply to the
        /// caller's context, so a call from a form's click handler would wait on itself.
        /// </summary>
        static T WithoutContext<T>(Func<T> call)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try { return call(); }
            finally { SynchronizationContext.SetSynchronizationContext(context); }
        }
    }

    [DataContract]
    public class Identifier
    {
        [DataMember] public string Value;

        public override string ToString() { return Value; }
    }

    [DataContract]
    public class Expires
    {
        [DataMember] public TimeSpan Duration;

        public Expires(TimeSpan duration) { Duration = duration; }

        public override string ToString() { return Duration.ToString(); }
    }

    [DataContract]
    public class Delivery
    {
        [DataMember] public string DeliveryMode;

        [DataMember] private string notifyTo;

        public EndpointAddress NotifyTo
        {
            get { return new EndpointAddress(notifyTo); }
            set { notifyTo = value.Uri.ToString(); }
        }
    }

    [DataContract]
    public class Renew
    {
        [DataMember] public Expires Expires;

        public Renew(Expires expires) { Expires = expires; }
    }

    [DataContract]
    public class SubscriptionManager
    {
        [DataMember] public string Address;

        [DataMember] public Identifier Identifier;

        public override string ToString() { return "Address: " + Address + "\r\nIdentifier: " + Identifier; }
    }

    /// <summary>
    /// The body of a reply: the granted expiry, and for Subscribe the subscription manager.
    /// </summary>
    [DataContract]
    public class ResponseBody
    {
        [DataMember] public SubscriptionManager SubscriptionManager;

        [DataMember] public Expires Expires;

        public override string ToString()
        {
            return (SubscriptionManager == null ? "" : SubscriptionManager + "\r\n") + "Expires: " + Expires;
        }
    }

    [MessageContract]
    public class SubscribeRequest
    {
        [MessageBodyMember] public string SubscriptionTopic;

        [MessageBodyMember] public Delivery Delivery = new Delivery();

        [MessageBodyMember] public Expires Expires;
    }

    [MessageContract(IsWrapped = false)]
    public class SubscribeResponse
    {
        [MessageBodyMember] public ResponseBody Body;

        public SubscriptionManager SubscriptionManager { get { return Body.SubscriptionManager; } }
    }

    [MessageContract]
    public class UnsubscribeRequest
    {
        [MessageHeader] public Identifier Identifier;

        public UnsubscribeRequest() { }
        public UnsubscribeRequest(Identifier identifier) { Identifier = identifier; }
    }

    [MessageContract]
    public class UnsubscribeResponse { }

    [MessageContract]
    public class RenewRequest
    {
        [MessageHeader] public Identifier Identifier;

        [MessageBodyMember] public Renew Renew;

        public RenewRequest() { }
        public RenewRequest(Identifier identifier, Renew renew) { Identifier = identifier; Renew = renew; }
    }

    [MessageContract(IsWrapped = false)]
    public class RenewResponse
    {
        [MessageBodyMember] public ResponseBody Body;
    }

    [MessageContract]
    public class GetStatusRequest
    {
        [MessageHeader] public Identifier Identifier;

        public GetStatusRequest() { }
        public GetStatusRequest(Identifier identifier) { Identifier = identifier; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetStatusResponse
    {
        [MessageBodyMember] public ResponseBody Body;
    }
}
