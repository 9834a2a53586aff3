// Stand-in for the event source that the program subscribes to: a WS-Eventing subscription manager
// that holds subscriptions in memory and pushes numbered notifications to each live one.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using Messages.WS.Eventing;
using RKiss.WSEventing;

namespace EventSource
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class EventSource : ISubscriptionManager
    {
        class Subscription
        {
            public string Topic;
            public DateTime Expires;
            public IMessageUpdate NotifyTo;
        }

        private readonly Dictionary<string, Subscription> subscriptions = new Dictionary<string, Subscription>();
        private readonly ChannelFactory<IMessageUpdate> factory = new ChannelFactory<IMessageUpdate>(new BasicHttpBinding());
        private int sent;

        /// <summary>
        /// Pushes a round of notifications every 20 ms for as long as the process runs.
        /// </summary>
        public EventSource()
        {
            new Thread(() => { while (true) { Push(); Thread.Sleep(20); } }) { IsBackground = true }.Start();
        }

        static void Main()
        {
            ServiceHost host = new ServiceHost(new EventSource());
            host.Open();
            Console.WriteLine("Subscription manager at " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }

        public SubscribeResponse Subscribe(SubscribeRequest request)
        {
            Console.WriteLine("Subscribe " + request.SubscriptionTopic + " to " + request.Delivery.NotifyTo + " for " + request.Expires);
            Identifier id = new Identifier { Value = "uuid:" + Guid.NewGuid() };
            lock (subscriptions)
            {
                subscriptions[id.Value] = new Subscription
                {
                    Topic = request.SubscriptionTopic,
                    Expires = DateTime.Now + request.Expires.Duration,
                    NotifyTo = factory.CreateChannel(request.Delivery.NotifyTo)
                };
            }
            SubscriptionManager manager = new SubscriptionManager { Address = OperationContext.Current.IncomingMessageHeaders.To.ToString(), Identifier = id };
            return new SubscribeResponse { Body = new ResponseBody { SubscriptionManager = manager, Expires = request.Expires } };
        }

        public UnsubscribeResponse Unsubscribe(UnsubscribeRequest request)
        {
            Console.WriteLine("Unsubscribe " + request.Identifier);
            lock (subscriptions)
            {
                Find(request.Identifier);
                subscriptions.Remove(request.Identifier.Value);
            }
            return new UnsubscribeResponse();
        }

        public RenewResponse Renew(RenewRequest request)
        {
            Console.WriteLine("Renew " + request.Identifier + " for " + request.Renew.Expires);
            lock (subscriptions)
            {
                Find(request.Identifier).Expires = DateTime.Now + request.Renew.Expires.Duration;
            }
            return new RenewResponse { Body = new ResponseBody { Expires = request.Renew.Expires } };
        }

        public GetStatusResponse GetStatus(GetStatusRequest request)
        {
            Console.WriteLine("GetStatus " + request.Identifier);
            lock (subscriptions)
            {
                TimeSpan left = Find(request.Identifier).Expires - DateTime.Now;
                return new GetStatusResponse { Body = new ResponseBody { Expires = new Expires(left) } };
            }
        }

        /// <summary>
        /// The live subscription that the identifier names; a fault for any other.
        /// </summary>
        private Subscription Find(Identifier id)
        {
            Subscription subscription;
            if (id == null || !subscriptions.TryGetValue(id.Value, out subscription) || subscription.Expires < DateTime.Now)
            {
                throw new FaultException("No live subscription has the identifier " + id);
            }
            return subscription;
        }

        /// <summary>
        /// Sends one notification to each live subscription; a subscription whose delivery fails ends.
        /// </summary>
        private void Push()
        {
            List<Subscription> live;
            lock (subscriptions)
            {
                live = new List<Subscription>(subscriptions.Values);
            }
            foreach (Subscription subscription in live.FindAll(s => s.Expires > DateTime.Now))
            {
                MessageContents contents = new MessageContents { Text = subscription.Topic + " " + ++sent };
                try
                {
                    subscription.NotifyTo.UpdateMessage(Message.CreateMessage(MessageVersion.Soap11, "Notification", contents));
                }
                catch (CommunicationException e)
                {
                    Console.WriteLine("Delivery failed, subscription ended: " + e.Message);
                    subscription.Expires = DateTime.MinValue;
                }
            }
        }
    }
}
