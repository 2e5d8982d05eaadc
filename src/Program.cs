/*
 * Registers the listed toolkit DLLs as embedded resources named by this namespace plus each file
 * name, then creates and runs the WPF application.
 */
using System;
using System.Collections.Generic;

namespace Fallout4ConfigTool {
  static class Program {
    [STAThread]
    static void Main(string[] args) {
      EmbeddedAssembly.initialize(typeof(Program).Namespace, new List<string>() {
        "Xceed.Wpf.Toolkit.dll", "WPFToolkit.dll", "System.Windows.Controls.Layout.Toolkit.dll", "System.Windows.Controls.Input.Toolkit.dll"
       });
      var application = new App();
      application.InitializeComponent();
      application.Run();
    }

  }

}
