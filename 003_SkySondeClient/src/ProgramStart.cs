using System;
using System.Windows.Forms;

namespace SkySonde_Client
  {
  static class ProgramStart
    {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
      {
      // Both calls must come before any form is created; the second one throws otherwise.
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.Run(new MainClientForm());
      }
    }
  }
