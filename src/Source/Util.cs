using System.Windows;

namespace InstallerWpfApp.Source {
public static class Util {
  // Opens an external hyperlink in the system's default web browser.
  public static void OpenUrlInDefaultBrowser(string url) {
    // Process.Start with a URL starts the shell's handler for it.
    System.Diagnostics.Process.Start(url);
  }

}
}
