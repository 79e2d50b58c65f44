using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GunControl;
using Xunit;

/// <summary>
/// The main window's shooting power-supply panel, on the started program.
/// </summary>
public class PanelTests
{
    [Fact]
    public void RightClickingTheShootingPsPanelOpensItsMenu()
    {
        bool shown = false;
        Gui.OnMain(main =>
        {
            var panel = Gui.Field<SpsDataDisplay>(main, "_spsdbDataDisplay");
            var menu = Gui.Field<ContextMenuStrip>(panel, "contextMenu");
            // The right-click message, at a point on the panel in screen coordinates.
            Point at = panel.PointToScreen(new Point(10, 10));
            var click = Message.Create(panel.Handle, 0x007B, panel.Handle, (IntPtr)((at.Y << 16) | at.X));
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { click });
            shown = menu.Visible;
            menu.Close();
        }, form =>
        {
            form.Close();
            return true;
        });
        Assert.True(shown);
    }
}
