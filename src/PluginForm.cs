using System.Windows.Forms;
using Lers;
using Lers.UI.Tabs;

namespace RVD120RemoteControl
{
    // Панель управления контроллером RVD120 выбранного устройства
    public class PluginForm : Form
    {
        public RemoteConsoleFormParams Parameters { get; private set; }  // Параметры, с которыми открыта форма

        public void Initialize(RemoteConsoleFormParams parameters, LersServer server)
        {
            Parameters = parameters;
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = "Подключение: " + parameters.SelectedConnection.Title });
        }
    }
}
