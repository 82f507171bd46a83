using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lers.Core;
using Lers.Plugins;
using Lers.UI;
using RVD120RemoteControl;
using Xunit;

public class PluginTests
{
    // Opens the display before System.Drawing's brief connection, whose close would make Xvfb reset
    static PluginTests() { Application.DoEvents(); }

    // The stand-in main window with the plug-in loaded, as the example joins them
    static MainWindow Start(params MeasurePoint[] points)
    {
        var window = new MainWindow(points);
        new Plugin().Initialize(new PluginHost(window));
        // The window is shown so that the pages the action adds are displayed as well;
        // ActionOpensPanelWithFirstConnection checks this through panel.Visible.
        window.Show();
        return window;
    }

    // Selects the point, clicks the action and returns the warnings it showed, each closed by a timer
    static List<string> Click(MainWindow window, MeasurePoint point)
    {
        var warnings = new List<string>();
        // The timer's ticks are what close a warning box. Without them a box shown during
        // PerformClick would stay open and the test would hang.
        using (var timer = new Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                // ToList copies the open modal forms first, because closing one while still
                // iterating Application.OpenForms would change that collection mid-loop.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // The message is read from the box's non-public msgbox_text field. If that
                    // field is absent, GetField returns null and this line throws.
                    warnings.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            window.Points.SelectedItem = point;
            // Items[0] is the plug-in's action, because the window starts with an empty toolbar
            // and Initialize adds a single item.
            window.Actions.Items[0].PerformClick();
        }
        return warnings;
    }

    [Fact]
    public void InitializeRegistersTheAction()
    {
        using (var window = Start())
        {
            var action = Assert.Single(window.Actions.Items.Cast<ToolStripItem>());
            Assert.Equal("RVD120 Панель управления", action.Text);
            Assert.NotNull(action.Image);
        }
    }

    [Fact]
    public void ActionOpensPanelWithFirstConnection()
    {
        var point = new MeasurePoint("A", new Equipment(172, "COM1", "COM2"));
        using (var window = Start(point))
        {
            Assert.Empty(Click(window, point));
            var panel = Assert.IsType<PluginForm>(Assert.Single(window.MdiChildren));
            Assert.Equal("Siemens RVD120", panel.Text);
            Assert.True(panel.Visible);
            Assert.Same(point.Device, panel.Parameters.Device);
            Assert.Same(point.Device.PollSettings.Connections, panel.Parameters.PollConnections);
            // Of the two connections COM1 and COM2, the first one, COM1, is selected.
            Assert.Same(point.Device.PollSettings.Connections[0], panel.Parameters.SelectedConnection);
        }
    }

    [Fact]
    public void ActionReusesThePanelOfTheDeviceUntilItIsClosed()
    {
        var point = new MeasurePoint("A", new Equipment(172, "COM1"));
        var other = new MeasurePoint("B", new Equipment(172, "COM2"));
        using (var window = Start(point, other))
        {
            Click(window, point);
            var panel = Assert.Single(window.MdiChildren);
            Click(window, point);
            Assert.Same(panel, Assert.Single(window.MdiChildren));
            Click(window, other);
            Assert.Equal(2, window.MdiChildren.Length);
            // Once this panel is closed, the next click for point opens a new panel. The count
            // therefore stays at 2: other's panel plus the new one.
            panel.Close();
            Click(window, point);
            Assert.Equal(2, window.MdiChildren.Length);
            Assert.DoesNotContain(panel, window.MdiChildren);
        }
    }

    [Fact]
    public void ActionWarnsAndOpensNoPanel()
    {
        var noDevice = new MeasurePoint("A", null);
        var otherModel = new MeasurePoint("B", new Equipment(50, "COM1"));
        var noConnections = new MeasurePoint("C", new Equipment(172));
        using (var window = Start(noDevice, otherModel, noConnections))
        {
            // Each case yields exactly one warning, and the text names its cause.
            Assert.Contains("не задано устройство", Assert.Single(Click(window, noDevice)));
            Assert.Contains("не поддерживается", Assert.Single(Click(window, otherModel)));
            Assert.Contains("нет доступных подключений", Assert.Single(Click(window, noConnections)));
            Assert.Empty(window.MdiChildren);
        }
    }
}
