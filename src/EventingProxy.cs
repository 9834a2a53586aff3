using System;
using System.Linq;
using RKiss.WSEventing;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ReceivingServer
{
    class EventingProxy
    {
        private static Subscriber instance = null;
        private SubscriptionManagerClient manager;
        private Identifier id;


        public EventingProxy()
        {
            // "SubscriptionManager" names a client endpoint entry in the application
            // configuration; the address and binding come from there.
            manager = new SubscriptionManagerClient("SubscriptionManager");
        }

        /// <summary>
        /// Subscribe to the subscription manager.
        /// </summary>
        /// <returns>Returns the subscribe response object.</returns>
        public SubscribeResponse Subscribe()
        {
            SubscribeRequest request = new SubscribeRequest();
            request.SubscriptionTopic = "messageTest";
            request.Delivery.DeliveryMode = "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Push";
            // Push delivery means the service calls this local address, so a listener must be
            // running on port 33333 at OnNewMessage.
            EndpointAddress address = new EndpointAddress(new Uri("http://localhost:33333/OnNewMessage"));
            request.Delivery.NotifyTo = address;
            // 36000 seconds is ten hours.
            request.Expires = new Expires(TimeSpan.FromSeconds(36000));
            SubscribeResponse ssr = manager.Subscribe(request);
            // Unsubscribe, Renew and GetStatus all send this identifier, so they address nothing
            // until Subscribe has returned.
            id = ssr.SubscriptionManager.Identifier;
            return ssr;
        }

        /// <summary>
        /// Unsubscribes the subscriber from the subscription manager.
        /// </summary>
        /// <returns>Returns the unsubscribe response object.</returns>
        public UnsubscribeResponse Unsubscribe()
        {
            return manager.Unsubscribe(new UnsubscribeRequest(id));
        }


        /// <summary>
        /// Renews the validity of a subscriber subscription.
        /// </summary>
        /// <returns>Returns the renew response object.</returns>
        public RenewResponse Renew()
        {
            // Asks for a 120-second (two-minute) expiry.
            RenewRequest request = new RenewRequest(id, new Renew(new Expires(TimeSpan.FromSeconds(120))));
            return manager.Renew(request);
        }


        public GetStatusResponse GetStatus()
        {
            return manager.GetStatus(new GetStatusRequest(id));
        }
    }
}
