// Test helper: a fresh temporary console folder (a copy of the repo's console/) with the working
// directory in its Bin, and the extender as the stand-in platform hands it out.
using System;
using System.IO;
using System.Reflection;
using Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender;
using Dradevio.Consoles.Extenders.DicomFileIO;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Platform.Frameworks.Creators;
using Xunit;

// The extender is a process-wide singleton and its paths follow the working directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender.Tests
{
    public sealed class TestConsole : IDisposable
    {
        private readonly string _previousDirectory = Directory.GetCurrentDirectory();

        public TestConsole()
        {
            Root = Path.Combine(Path.GetTempPath(), "mdae-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(AppContext.BaseDirectory, "console"), Root);
            Directory.SetCurrentDirectory(Path.Combine(Root, "Bin"));
            // Each test starts from a fresh extender and the default licence type.
            typeof(MasterDataAccessorExtender).GetField("_accessor", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ConstMasterFileData.LicenseType = LicenseType.CS3;
            Platform = new StandInPlatform(Log);
            Platform.LoadPlugin(new DicomFileIOExtenderPlugin());
            Platform.LoadPlugin(Plugin);
            Extender = (IMasterDataAccessorExtender)Platform.RequestInstance(Platform.RequestInstanceInfoList(typeof(IMasterDataAccessorExtender))[0]);
        }

        public string Root { get; private set; }

        public StringWriter Log { get; } = new StringWriter();

        public StandInPlatform Platform { get; private set; }

        public MasterDataAccessorExtenderPlugin Plugin { get; } = new MasterDataAccessorExtenderPlugin();

        public IMasterDataAccessorExtender Extender { get; private set; }

        /// <summary>A path below the console folder, e.g. "Config/ExpMaster.CS2/Exp/ExpSet.xml".</summary>
        public string PathOf(string relative)
        {
            return Path.Combine(Root, relative);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_previousDirectory);
            Directory.Delete(Root, true);
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string folder in Directory.GetDirectories(from))
            {
                Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
            }
        }
    }
}
