/*
 * Code-behind for a registration window; the constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace belmerel.license {
    public partial class RtlRegWindow : Window
    {
        public RtlRegWindow()
        {
            InitializeComponent();
        }
    }
}
