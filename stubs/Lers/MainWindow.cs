// Stand-in for the LERS client's main window: lists measure points, shows each registered action as a
// toolbar button called with the selected point, and holds added pages as MDI children.
using System;
using System.Drawing;
using System.Windows.Forms;
using Lers.Core;

namespace Lers.UI
{
    public class MainWindow : Form
    {
        public readonly ListBox Points = new ListBox { Dock = DockStyle.Left, Width = 220, DisplayMember = "Title" };
        public readonly ToolStrip Actions = new ToolStrip();

        public MainWindow(params MeasurePoint[] points)
        {
            Text = "Точки учёта";
            Size = new Size(900, 600);
            IsMdiContainer = true;
            Points.Items.AddRange(points);
            Controls.Add(Points);
            Controls.Add(Actions);
        }

        public void RegisterObjectAction(ObjectType type, string title, Image image, Action<int, object> callback)
        {
            int id = Actions.Items.Count;
            Actions.Items.Add(title, image, (s, e) => { if (Points.SelectedItem != null) callback(id, Points.SelectedItem); });
        }

        public void AddPage(Form page)
        {
            page.MdiParent = this;
        }
    }
}
