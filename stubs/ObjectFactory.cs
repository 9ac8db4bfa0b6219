// Stand-in for the static ObjectFactory of StructureMap 2, which StructureMap 4 no longer has:
// the members that the application calls, handed on to one real StructureMap Container.
using System;

namespace StructureMap
{
    public static class ObjectFactory
    {
        private static readonly Container container = new Container();

        public static void Configure(Action<ConfigurationExpression> configure)
        {
            container.Configure(configure);
        }

        public static object GetInstance(Type pluginType)
        {
            return container.GetInstance(pluginType);
        }

        public static object TryGetInstance(Type pluginType)
        {
            return container.TryGetInstance(pluginType);
        }
    }
}
