using Xunit;
using System.Runtime.CompilerServices;
using Autofac;
using BelneLin;
using BelneLin.DL.Contracts;
using BelneLin.Infrustructure;

namespace GartaVio.Tests
{
    // The whole test process runs as one device: its data folder (the app's MyDocuments, HOME/Documents,
    // where the SQLite file and preferences.json live) is in a fresh temporary HOME, and the container the
    // app's startup would build is in place before YMDatabase is first used.
    static class TestData
    {
        public static string Folder { get; private set; }

        [ModuleInitializer]
        internal static void Init()
        {
            var home = Directory.CreateTempSubdirectory("gartavio-tests-").FullName;
            Folder = Directory.CreateDirectory(Path.Combine(home, "Documents")).FullName;
            Environment.SetEnvironmentVariable("HOME", home);
            IoCContainer.Current = new TestStartup().CreateContainer();
        }

        class TestStartup : AppStartup
        {
            protected override void RegisterDepenencies(ContainerBuilder cb)
            {
                base.RegisterDepenencies(cb);
                cb.RegisterInstance<ISqlLiteConnectionHelper>(new DataFolderDatabase());
            }
        }

        class DataFolderDatabase : ISqlLiteConnectionHelper
        {
            public string DatabaseFilePath() => Path.Combine(Folder, "gartavio.db3");
        }
    }
}

namespace GartaVio.Tests
{
    // Tests that read or write the one data folder of the test process run one after another.
    [CollectionDefinition(Name)]
    public class AppData
    {
        public const string Name = "app data";
    }
}
