/*
 * Code-behind for another registration window, which only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace belmerel.license {
    public partial class VolRegWindow : Window
    {

        public VolRegWindow()
        {
            InitializeComponent();
        }
    }
}
