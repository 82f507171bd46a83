using System.Collections.Generic;
using System.Windows.Forms;
using Lers;
using Lers.Plugins;
using Lers.Core;
using Lers.UI;
using Lers.UI.Tabs;

namespace RVD120RemoteControl
{
    /// <summary>
    /// Keeps at most one open control panel per device, tracked in listForms for as long as the
    /// form stays open.
    /// </summary>
    public class Plugin : IPlugin
    {

        internal static IPluginHost Host { get; private set; }  // Узел подключения плагина

        List<PluginForm> listForms = new List<PluginForm>();

        public void Initialize(IPluginHost pluginHost)
        {
            Host = pluginHost;  // Сохранение подключения плагина к приложению Lers 

            // Подключение на отображение окна плагина по нажатию команды плагина на панели управления приложения Lers
            Host.MainWindow.RegisterObjectAction(ObjectType.MeasurePoint, "RVD120 Панель управления", Properties.Resource.icPlugin, OnPluginClick);
        }

        private void OnPluginClick(int actionId, object sender)
        {
            var measurePoint = (MeasurePoint)sender;
            // Equipment is refreshed before the checks so that Device and its poll settings
            // reflect the server rather than possibly stale cached data.
            measurePoint.Refresh(MeasurePointInfoFlags.Equipment);
            if (measurePoint.Device == null)
            {
                MessageBox.Show("У выбранной точки учёта не задано устройство. Выберите точку учёта с контроллером SIEMENS RVD120.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Model 172 is the only model accepted; any other model gets a warning and no panel is
            // opened.
            if (measurePoint.Device.Model.Id != 172)
            {
                MessageBox.Show("Устройство выбранной точки учета не поддерживается. Выберите точку учёта с контроллером SIEMENS RVD120/140.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                var mainForm = GetOpenedForm(measurePoint.Device);
                if (mainForm == null)
                {
                    RemoteConsoleFormParams pluginParams = new RemoteConsoleFormParams();
                    pluginParams.Device = measurePoint.Device;  // Устройство, для которого открывается форма управления
                    pluginParams.PollConnections = measurePoint.Device.PollSettings.Connections;  // Доступные подключения к устройству
                    if (pluginParams.PollConnections == null || pluginParams.PollConnections.Length <= 0)
                    {
                        MessageBox.Show("Для устройства выбранной точки учета нет доступных подключений.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Only the first connection is used initially; an empty or null connection
                    // list returns earlier with a warning, so index zero always exists here.
                    pluginParams.SelectedConnection = pluginParams.PollConnections[0];  // Выбранное подключение - первое из доступных подключений к устройству

                    mainForm = new PluginForm();
                    mainForm.Text = "Siemens RVD120";
                    mainForm.Initialize(pluginParams, Host.Server);  // Инициализация формы управления
                    // The list is locked on every access in this class: add, lookup and removal.
                    lock (listForms)
                    {
                        listForms.Add(mainForm);  // Добавление формы управления в список
                    }
                    // The close handler removes the form from the list, so a closed panel is never
                    // returned for reuse and a new one is built on the next click.
                    mainForm.FormClosed += mainForm_FormClosed;  // Регистрация обработчика события закрытия формы управления
                    Host.MainWindow.AddPage(mainForm);  // Добавление формы управления на главное окно приложения Lers
                    mainForm.Show();  // Отображение формы управления
                }
                else
                {
                    // An already open panel is shown and focused instead of creating a duplicate.
                    mainForm.Show();
                    mainForm.Focus();
                }
            }
        }

        PluginForm GetOpenedForm(Equipment device)
        {
            lock (listForms)
            {
                foreach (var form in listForms)
                {
                    // Matches by reference equality on the Equipment object, so a second panel is
                    // reused only when the click yields the same instance as the one stored at
                    // creation.
                    if (form.Parameters.Device == device)  // проверка совпадения устройства формы и выбранного устройства
                    {
                        return form;  // возратить открытую форму
                    }
                }
            }
            return null;
        }

        private void mainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            lock (listForms)
            {
                listForms.Remove((PluginForm)sender);  // удаление формы из списка открытых форм
            }
        }
    }
}
