/*
 * Drives the unit converter dialog through its controls and checks what it shows, copies and
 * returns. Each test registers its steps with Ui.WhenOpen before opening the dialog with
 * ShowConverter. The steps therefore run while the dialog is up, and the assertions run after
 * ShowConverter has returned.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BaseCode6;
using Xunit;

namespace Planner.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// Picks the unit type and both units by their display text, types the amount and presses
        /// Convert. The caller reads txtResults afterwards.
        /// </summary>
        private static void Convert(dlgConverter dlg, string type, string from, string to, string number)
        {
            dlg.cboType.Text = type;
            dlg.cboFrom.Text = from;
            dlg.cboTo.Text = to;
            dlg.txtNumber.Text = number;
            dlg.btnConvert.PerformClick();
        }

        [Fact]
        public void KilometerToMeterGivesTheResultAndCloseReturnsIt()
        {
            Fresh.Settings();
            string shown = "", copied = "";
            Ui.WhenOpen<dlgConverter>(dlg =>
            {
                Convert(dlg, "Length", "Kilometer(s)", "Meter(s)", "1");
                shown = dlg.txtResults.Text;
                // Pressing Convert also puts the result on the clipboard, and OK then makes
                // ShowConverter return the same text.
                copied = Clipboard.GetText();
                dlg.btnOK.PerformClick();
            });

            string returned = new dlgConverter().ShowConverter();

            Assert.Equal("1000", shown);
            Assert.Equal("1000", copied);
            Assert.Equal("1000", returned);
        }

        [Fact]
        public void VolumesConvertByTheirOwnSize()
        {
            Fresh.Settings();
            var shown = new List<string>();
            Ui.WhenOpen<dlgConverter>(dlg =>
            {
                // Each pair converts 1 of the first unit. The expected values below follow these
                // pairs in order, so 1 quart gives 946.4 millilitres, and each value has four
                // significant figures.
                foreach (var pair in new[] { new[] { "Quart(s)", "Milliliter(s)" }, new[] { "Cup(s)", "Liter(s)" }, new[] { "Cup(s)", "Cubic Centimeter(s)" },
                    new[] { "Cubic Feet", "Fluid Ounce(s)" }, new[] { "Cubic Feet", "Cup(s)" } })
                {
                    Convert(dlg, "Volume", pair[0], pair[1], "1");
                    shown.Add(dlg.txtResults.Text);
                }
                dlg.btnCancel.PerformClick();
            });

            new dlgConverter().ShowConverter();

            Assert.Equal(new[] { "946.4", "0.2366", "236.6", "957.5", "119.7" }, shown);
        }

        [Fact]
        public void CancelReturnsNothing()
        {
            Fresh.Settings();
            Ui.WhenOpen<dlgConverter>(dlg =>
            {
                Convert(dlg, "Length", "Kilometer(s)", "Meter(s)", "1");
                dlg.btnCancel.PerformClick();
            });

            // Cancel discards the converted value even after a successful conversion, so the empty
            // string comes back.
            Assert.Equal("", new dlgConverter().ShowConverter());
        }

        [Fact]
        public void AnEmptyNumberIsAskedFor()
        {
            Fresh.Settings();
            string message = "";
            Ui.WhenOpen<dlgConverter>(dlg =>
            {
                // The message box handler is set before Convert so that the prompt for the missing
                // number is captured by the test.
                Ui.WhenMessageBox(text => message = text);
                Convert(dlg, "Length", "Kilometer(s)", "Meter(s)", "");
                Assert.Equal("", dlg.txtResults.Text);
                dlg.btnCancel.PerformClick();
            });

            new dlgConverter().ShowConverter();

            Assert.Contains("Please enter a number to convert.", message);
        }
    }
}
