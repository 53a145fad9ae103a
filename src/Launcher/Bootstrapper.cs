using System;
using System.Windows.Forms;

#nullable disable

namespace Launcher
{
    internal static class Bootstrapper
    {
    	[STAThread]
    	private static void Main()
    	{
    		Application.EnableVisualStyles();
    		// Must run before any form is created, otherwise WinForms throws
    		// InvalidOperationException.
    		Application.SetCompatibleTextRenderingDefault(defaultValue: false);
    		Support.Startup.Initialize();
    		// Runs the message loop and blocks until this form closes; Main then returns.
    		Application.Run(new EvvaVia.EvvaVia());
    	}
    }
}
