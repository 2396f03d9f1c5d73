// Stand-in for the external menu program that the soft panel starts beside itself (MenuManager.StartMenu):
// one titled main window, which the soft panel places and sets topmost, and a file version, which it reads
// for its own title. None of the menu's own work is here.
using System;
using System.Windows.Forms;

namespace SwitcherMenu
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form { Text = "Switcher Menu" });
        }
    }
}
