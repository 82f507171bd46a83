// Stand-in for the LERS client SDK, which cannot be had here: only what the plug-in uses, with the
// data held in memory.
using System.Linq;
using Lers.Core;
using Lers.UI;

namespace Lers
{
    public class LersServer { }
}

namespace Lers.Plugins
{
    public interface IPlugin
    {
        void Initialize(IPluginHost pluginHost);
    }

    public interface IPluginHost
    {
        MainWindow MainWindow { get; }
        LersServer Server { get; }
    }

    public class PluginHost : IPluginHost
    {
        public PluginHost(MainWindow mainWindow) { MainWindow = mainWindow; }
        public MainWindow MainWindow { get; }
        public LersServer Server { get; } = new LersServer();
    }
}

namespace Lers.Core
{
    public enum ObjectType { MeasurePoint }

    public enum MeasurePointInfoFlags { Equipment }

    public class MeasurePoint
    {
        public MeasurePoint(string title, Equipment device) { Title = title; Device = device; }
        public string Title { get; }
        public Equipment Device { get; }
        public void Refresh(MeasurePointInfoFlags flags) { }  // the data is held here, nothing to reload
    }

    public class Equipment
    {
        public Equipment(int modelId, params string[] connections)
        {
            Model = new EquipmentModel { Id = modelId };
            PollSettings = new EquipmentPollSettings { Connections = connections.Select(c => new PollConnection { Title = c }).ToArray() };
        }
        public EquipmentModel Model { get; }
        public EquipmentPollSettings PollSettings { get; }
    }

    public class EquipmentModel { public int Id { get; set; } }

    public class EquipmentPollSettings { public PollConnection[] Connections { get; set; } }

    public class PollConnection { public string Title { get; set; } }
}

namespace Lers.UI.Tabs
{
    public class RemoteConsoleFormParams
    {
        public Equipment Device { get; set; }
        public PollConnection[] PollConnections { get; set; }
        public PollConnection SelectedConnection { get; set; }
    }
}
