using System.Windows;

using Microsoft.Win32;  // for registry

using System.Runtime.Versioning;
using System.Windows.Controls;

namespace DelOrfIfNoJpg {
    /// <summary>
    /// Interaktionslogik für "App.xaml"
    /// </summary>
    public partial class App : Application {
 
    }
}
