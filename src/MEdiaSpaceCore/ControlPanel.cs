/*
 * Opens a property grid on the office connection that shows only its properties in the Office
 * category, so edits made in the grid go straight through those properties' setters.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MEdiaSpaceCore
{
    public class ControlPanel : Form
    {
        private PropertyGrid grid = new PropertyGrid();

        public ControlPanel(OfficeConnection conn)
        {
            Text = "MEdiaSpace - Control Panel";
            ClientSize = new Size(360, 400);
            StartPosition = FormStartPosition.CenterParent;
            grid.Dock = DockStyle.Fill;
            grid.BrowsableAttributes = new AttributeCollection(new CategoryAttribute("Office"));
            grid.SelectedObject = conn;
            Controls.Add(grid);
        }
    }
}
