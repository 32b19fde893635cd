// Stands in for the VO class library (GUI): the event objects handed to ButtonClick, EditFocusChange, ListBoxSelect,
// MenuCommand, MouseButtonDoubleClick and the other event methods of a window.
using XSharp;
using WF = System.Windows.Forms;

namespace VO
{
    public class Event : VObject
    {
        public Window Window { get; }
        public Event(Window w) { Window = w; }
    }

    /// <summary>Event of a control: Control, Name (upper case, as VO's symbol), NameSym, Value.</summary>
    public class ControlEvent : Event
    {
        public Control Control { get; }
        public ControlEvent(Control c) : base(c?.Owner) { Control = c; }
        public string Name => Control?.Name?.ToUpperInvariant() ?? "";
        public __Usual Value => Control != null ? Control.Value : __Usual._NIL;
    }

    public class EditFocusChangeEvent : ControlEvent
    {
        public bool GotFocus { get; }
        public EditFocusChangeEvent(Control c, bool got) : base(c) { GotFocus = got; }
    }

    public class ListBoxSelectEvent : ControlEvent
    {
        public ListBoxSelectEvent(Control c) : base(c) { }
    }

    public class ControlNotifyEvent : ControlEvent
    {
        public int NotifyCode { get; }
        public ControlNotifyEvent(Control c, int code) : base(c) { NotifyCode = code; }
    }

    public class MenuCommandEvent : Event
    {
        internal MenuItemDef Item;
        internal MenuCommandEvent(Window w, MenuItemDef item) : base(w) { Item = item; }
        public string Name => Item?.Name?.ToUpperInvariant() ?? "";
        public Menu Menu => Item?.Menu;
    }

    public class MouseEvent : Event
    {
        public Point Position { get; }
        public int ButtonID { get; }
        public MouseEvent(Window w, WF.MouseEventArgs e) : base(w)
        {
            Position = new Point(e?.X ?? 0, e?.Y ?? 0);
            ButtonID = e == null ? 1 : e.Button == WF.MouseButtons.Right ? 2 : 1;
        }
    }

    public class KeyEvent : Event
    {
        public int KeyCode { get; }
        public KeyEvent(Window w, int key) : base(w) { KeyCode = key; }
    }
}
