/*
 * Lets the user pick a contiguous block of target numbers from a grid of toggle buttons, one per
 * number from TargetFrom to TargetTo inclusive, all checked at first. TargetFrom and TargetTo must
 * be set before the window loads, because the buttons are built in the Loaded handler. On close,
 * the checked numbers are checked for validity and their lowest and highest values are written to
 * FirstSelectedTarget and LastSelectedTarget, with DialogResult set to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FsaDataRecorderStyx.Views
{
    /// <summary>
    /// Interaktionslogik für DialogTargetSelect.xaml
    /// </summary>
    public partial class DialogTargetSelect : Window
    {
        public int TargetFrom { get; set; }
        public int TargetTo { get; set; }
        public int FirstSelectedTarget { get; set; }

        public int LastSelectedTarget { get; set; }
        public DialogTargetSelect()
        {
            InitializeComponent();
            Loaded += DialogTargetSelect_Loaded;
        }

        private void DialogTargetSelect_Loaded(object sender, RoutedEventArgs e)
        {
            Title = "Scheibenauswahl";

            for (int i = this.TargetFrom; i <= this.TargetTo; i++)
            {
                // The offset from TargetFrom gives ten buttons per row; for example, with
                // TargetFrom 1 and i = 13 the offset is 12, so the row is 1 and the column is 2,
                // which gives x = 180 and y = 120.
                int zeile = (i - this.TargetFrom) / 10;
                int spalte = (i - this.TargetFrom) % 10;

                var x = 20 + spalte * 80;
                var y = 40 + zeile * 80;

                var toggleButton = new ToggleButton
                {
                    Content = i.ToString(),
                    IsChecked = true,
                    FontSize = 30,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Width = 60,
                    Height = 60,
                    Margin = new Thickness(x, y, 60, 60),
                    Style = (Style)(localGrid.Resources["ToggleButtonStyle"])
                };
                localGrid.Children.Add(toggleButton);
            }
        }

        private void OnBtClose(object sender, RoutedEventArgs e)
        {
            var selecteds = new List<int>();
            foreach (var one in localGrid.Children)
            {
                // Only toggle buttons count; any other children of the grid are skipped, and each
                // button's content is its number as text.
                if (one is ToggleButton)
                {
                    var toggle = one as ToggleButton;
                    if (toggle.IsChecked.GetValueOrDefault())
                    {
                        selecteds.Add(Convert.ToInt32(toggle.Content));
                    }
                }
            }
            if (!selecteds.Any())
            {
                MessageBox.Show("Es muss mindestens eine Scheibe ausgewählt sein.", "Scheibenauswahl", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The list is sorted so that neighbours can be compared; for 3, 4 and 6 the check
            // fails at 4 against 6, and the dialog stays open.
            selecteds = selecteds.OrderBy(o => o).ToList();
            for (var i = 0; i < selecteds.Count; i++)
            {
                if (i < selecteds.Count - 1)
                {
                    if (selecteds[i] != selecteds[i + 1] - 1)
                    {
                        MessageBox.Show("Die Scheiben müssen zusammenhängend sein, d.h. ein einziger Block.", "Scheibenauswahl", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
            }
            // After sorting, the first and last entries are the minimum and maximum of the block.
            this.FirstSelectedTarget = selecteds.First();
            this.LastSelectedTarget = selecteds.Last();
            DialogResult = true;
            Close();
        }
    }
}
