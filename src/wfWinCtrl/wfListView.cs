/*
 * A list view that paints through a double buffer and intercepts notify messages, discarding those
 * with code 0x14 before normal handling.
 */
using System.Windows.Forms;

internal class NoNotifyListView : ListView
{
    public NoNotifyListView()
    {
        this.SetStyle(ControlStyles.OptimizedDoubleBuffer |
      ControlStyles.AllPaintingInWmPaint, true);
        this.SetStyle(ControlStyles.EnableNotifyMessage, true);
    }

    protected override void OnNotifyMessage(Message m)
    {
        if (m.Msg != 0x14)
        {
            base.OnNotifyMessage(m);
        }
    }
}
