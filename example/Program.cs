// The start: does the LERS client's part, building its stand-in main window with a few measure points
// and loading the plug-in into it.
using System;
using System.Windows.Forms;
using Lers.Core;
using Lers.Plugins;
using Lers.UI;
using RVD120RemoteControl;

static class Program
{
    [STAThread]
    static void Main()
    {
        var window = new MainWindow(
            new MeasurePoint("ИТП-1 (RVD120)", new Equipment(172, "COM1", "GSM-модем")),
            new MeasurePoint("ИТП-2 (RVD120)", new Equipment(172, "COM3")),
            new MeasurePoint("Без устройства", null),
            new MeasurePoint("Другой прибор", new Equipment(50, "COM2")),
            new MeasurePoint("RVD120 без подключений", new Equipment(172)));
        new Plugin().Initialize(new PluginHost(window));
        Application.Run(window);
    }
}
