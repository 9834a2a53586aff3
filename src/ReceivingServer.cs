/*
 * Counts received messages in a lazily created singleton, printing the running count to the
 * console; on every 200th message it prints the current tick count and resets the count, so time
 * between batches can be compared.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Messages.WS.Eventing;
using System.Xml.Serialization;


namespace ReceivingServer
{
    class ReceivingServer
    {
        private static ReceivingServer instance;
        private static int counter = 0;

        public void UpdateServer(MessageContents message)
        {
            counter++;

            Console.WriteLine(""+counter);
            if (counter == 200)
            {
                long time = DateTime.Now.Ticks;
                Console.WriteLine(""+time);
                counter = 0;

            }
        }


        public static ReceivingServer GetInstance()
        {
            if(instance == null)
            {
                instance = new ReceivingServer();
            }


            return instance;
        }

    }
}
