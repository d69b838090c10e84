/*
 * Checks that the platform finds exactly one instance for IMasterDataAccessorExtender and hands
 * back the same object as MasterDataAccessorExtender.GetInstance. It also checks that the plugin
 * answers QueryInterface with itself for IExtenderCreator and with null for IQuery.
 */
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Infos;
using Dradevio.Platform.Frameworks.Interfaces;
using Xunit;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender.Tests
{
    public class PlatformTests
    {
        [Fact]
        public void PlatformFindsThePluginAndHandsOutTheExtender()
        {
            using (var console = new TestConsole())
            {
                InstanceInfo[] infos = console.Platform.RequestInstanceInfoList(typeof(IMasterDataAccessorExtender));

                Assert.Single(infos);
                // Assert.Same checks identity, so the platform must hand back that one extender,
                // not a second one.
                Assert.Same(MasterDataAccessorExtender.GetInstance(), console.Platform.RequestInstance(infos[0]));
                IQuery query = console.Plugin;
                Assert.Same(console.Plugin, query.QueryInterface<IExtenderCreator>());
                Assert.Null(query.QueryInterface<IQuery>());
            }
        }
    }
}
