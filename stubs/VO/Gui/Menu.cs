// Stands in for the VO class library (GUI): Menu (the menus the program subclasses), its items and accelerators.
using System;
using System.Collections.Generic;
using System.Linq;
using XSharp;
using WF = System.Windows.Forms;

namespace VO
{
    internal sealed class MenuItemDef
    {
        public int Id; public string Name; public string Caption; public string Popup; public bool Enabled = true; public bool Checked;
        public WF.Keys Keys; public Menu Menu;
        public readonly List<WF.ToolStripMenuItem> Natives = new List<WF.ToolStripMenuItem>();   // menu bar and/or context menu
        public void Sync() { foreach (var n in Natives) { n.Enabled = Enabled; n.Checked = Checked; n.Text = Caption; } }
    }

    /// <summary>A window menu. The program's menu classes subclass it and, in their constructor, register their items:
    ///   AddItem(nID, cName, cCaption [, cPopupCaption [, cShortcut]])
    /// cName is the method the item calls on the window (e.g. "Rôzne_Žurnál_práce"), cCaption the text ("&amp;Žurnál práce"),
    /// cPopupCaption the top-level menu it sits in ("&amp;Rôzne"; none: a top-level item), cShortcut e.g. "Ctrl+N", "F5".
    /// DisableItem/EnableItem/CheckItem/UncheckItem(nID) as VO.</summary>
    public class Menu : VObject
    {
        internal readonly List<MenuItemDef> Items = new List<MenuItemDef>();
        internal Window Window;
        /// <summary>
        /// This stub ignores the arguments, unlike VO's Menu, which loads a menu from a resource
        /// when it is given a resource ID; here a menu has only the items that AddItem registers.
        /// </summary>
        public Menu(params __Usual[] args) { }

        public virtual __Usual AddItem(params __Usual[] a)
        {
            var it = new MenuItemDef
            {
                Id = U.Int(U.Arg(a, 0)), Name = U.Name(U.Arg(a, 1)), Caption = U.Str(U.Arg(a, 2)),
                Popup = U.Str(U.Arg(a, 3)), Menu = this
            };
            if (string.IsNullOrEmpty(it.Caption)) it.Caption = it.Name;
            var sc = U.Str(U.Arg(a, 4));
            if (sc.Length > 0) it.Keys = ParseKeys(sc);
            Items.Add(it);
            if (Window != null && U.Obj(Window.Menu) == this) Window.Menu = this;   // rebuild the shown menu
            return it.Id;
        }

        static WF.Keys ParseKeys(string s)
        {
            WF.Keys k = WF.Keys.None;
            foreach (var p in s.Split('+').Select(x => x.Trim()))
            {
                if (U.Same(p, "Ctrl")) k |= WF.Keys.Control;
                else if (U.Same(p, "Shift")) k |= WF.Keys.Shift;
                else if (U.Same(p, "Alt")) k |= WF.Keys.Alt;
                else if (Enum.TryParse<WF.Keys>(p, true, out var key)) k |= key;
            }
            return k;
        }

        MenuItemDef Item(__Usual[] a)
        {
            var o = U.ArgObj(a, 0);
            if (o is int id) return Items.FirstOrDefault(i => i.Id == id);
            var n = U.Name(o);
            return Items.FirstOrDefault(i => U.Same(i.Name, n)) ?? Items.FirstOrDefault(i => i.Id == U.Int(o, -1));
        }
        public virtual __Usual DisableItem(params __Usual[] a) { var i = Item(a); if (i != null) { i.Enabled = false; i.Sync(); } return __Usual._NIL; }
        public virtual __Usual EnableItem(params __Usual[] a) { var i = Item(a); if (i != null) { i.Enabled = true; i.Sync(); } return __Usual._NIL; }
        public bool IsItemEnabled(int id) => Items.FirstOrDefault(i => i.Id == id)?.Enabled ?? false;

        internal WF.MenuStrip Build(Window w)
        {
            var strip = new WF.MenuStrip();
            Fill(w, strip.Items);
            return strip;
        }
        /// <summary>The menu as a right-click (context) menu of the window.</summary>
        internal WF.ContextMenuStrip BuildContext(Window w)
        {
            var strip = new WF.ContextMenuStrip();
            Fill(w, strip.Items);
            return strip;
        }
        void Fill(Window w, WF.ToolStripItemCollection top)
        {
            Window = w;
            var popups = new Dictionary<string, WF.ToolStripMenuItem>();
            foreach (var it in Items)
            {
                var mi = new WF.ToolStripMenuItem(it.Caption) { Enabled = it.Enabled, Checked = it.Checked, Tag = it };
                if (it.Keys != WF.Keys.None) try { mi.ShortcutKeys = it.Keys; } catch (ArgumentException) { }
                var item = it;
                mi.Click += (o, e) => { if (item.Enabled) w.DispatchMenu(item); };
                it.Natives.Add(mi);
                if (string.IsNullOrEmpty(it.Popup)) { if (it.Caption == "-") top.Add(new WF.ToolStripSeparator()); else top.Add(mi); }
                else
                {
                    WF.ToolStripMenuItem parent = null;
                    string path = "";
                    foreach (var level in it.Popup.Split('|'))
                    {
                        path += "|" + level;
                        if (!popups.TryGetValue(path, out var p))
                        {
                            p = new WF.ToolStripMenuItem(level);
                            popups[path] = p;
                            if (parent == null) top.Add(p); else parent.DropDownItems.Add(p);
                        }
                        parent = p;
                    }
                    if (it.Caption == "-") parent.DropDownItems.Add(new WF.ToolStripSeparator());
                    else parent.DropDownItems.Add(mi);
                }
            }
        }
    }
}
