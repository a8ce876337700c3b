// Stand-in for the maker's KactusDiscovery library, which can't be had here:
// a WCF channel over net.tcp (security None, with its transport session) to
// the service valueB on the application server at the base address valueA.
using System;
using System.ServiceModel;

namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string valueA, string valueB)
        {
            var address = new EndpointAddress(new Uri(new Uri(valueA), valueB));
            Channel = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), address).CreateChannel();
        }
    }
}
