/*
 * Provides a TableLayoutPanel that paints through an off-screen buffer, with user painting done
 * entirely in WM_PAINT, to reduce flicker on redraw. Both constructors set these styles. The
 * container constructor also registers the panel with the container. If either constructor fails,
 * the partly built panel is disposed before the exception is rethrown.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace System.Windows.Forms
{
    public class DBLayoutPanel : TableLayoutPanel
    {
        public DBLayoutPanel(IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            try
            {
                // Adding the panel to the container makes the container dispose it along with its
                // other components. A null container throws here and is handled by the catch.
                container.Add(this);
                this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
                System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
                this.DoubleBuffered = true;

            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public DBLayoutPanel()
        {
            try
            {
                this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
                System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
                this.DoubleBuffered = true;

            }
            catch
            {
                Dispose();
                throw;
            }
        }
    }
}
