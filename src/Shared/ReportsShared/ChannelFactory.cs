/*
 * Instantiates the Services class named serviceName by reflection, returned as dynamic.
 */
using System;

namespace Common
{
    public static class ChannelFactory
    {
        public static dynamic CreateServiceInstance(string serviceName)
        {
            return Activator.CreateInstance(Type.GetType("Services." + serviceName));
        }
    }
}
