/*
 * Checks that AppSettings.SaveToFile and ReadFromFile round-trip the days, shops, main shop,
 * window size and column order, and that a bad column-order line is replaced by the default order.
 * Each test points XDG_CONFIG_HOME at a new random temp folder, and Dispose restores the old value
 * and deletes the folder, so the user's own settings file is left alone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using OrdersManager.Tools;
using Xunit;

namespace OrdersManager.Tests
{
    /// <summary>
    /// Job 10: the DatePicker's choice, saved with AppSettings.SaveToFile, is read back at the next
    /// start. ApplicationData points at a temp folder (under Mono it is $XDG_CONFIG_HOME).
    /// </summary>
    public class AppSettingsTests : IDisposable
    {
        private readonly string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with its own folder.
        /// </summary>
        public AppSettingsTests() => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            if (Directory.Exists(config))
                Directory.Delete(config, true);
        }

        [Fact]
        public void DatePickerChoiceIsReadBackAtNextStart()
        {
            var order = AppSettings.BaseOrder();
            // One column is changed from the default, so the assert can tell a read-back order
            // from a freshly built BaseOrder.
            order[0].AfterData = true;
            AppSettings.CheckedDays = new[] { 0, 2, 6 };
            AppSettings.SelectedConnections = new List<string> { "Shop A", "Shop B" };
            AppSettings.MainShop = "Shop B";
            AppSettings.WarehouseSize = new Size(1000, 600);
            AppSettings.ColumnOrder = order;
            AppSettings.SaveToFile();

            // Every value is overwritten before reading, so the asserts pass only if ReadFromFile
            // restores them.
            AppSettings.CheckedDays = new[] { 0, 1, 2, 3, 4, 5, 6 };
            AppSettings.SelectedConnections = new List<string>();
            AppSettings.MainShop = null;
            AppSettings.WarehouseSize = new Size(900, 500);
            AppSettings.ColumnOrder = AppSettings.BaseOrder();
            AppSettings.ReadFromFile();

            Assert.Equal(new[] { 0, 2, 6 }, AppSettings.CheckedDays);
            Assert.Equal(new[] { "Shop A", "Shop B" }, AppSettings.SelectedConnections);
            Assert.Equal("Shop B", AppSettings.MainShop);
            Assert.Equal(new Size(1000, 600), AppSettings.WarehouseSize);
            Assert.Equal(order.Select(c => c.ToString()), AppSettings.ColumnOrder.Select(c => c.ToString()));
        }

        [Fact]
        public void BadColumnOrderLineFallsBackToTheBaseOrder()
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ConstantValues.ApplicationDirectoryName);
            Directory.CreateDirectory(dir);
            // The last line holds seven '-'-joined entries, as many as FirstDataColumn requires,
            // so the count does not rule it out and the unparsable "notabool" part is what is
            // tested.
            File.WriteAllLines(Path.Combine(dir, ConstantValues.FilePath), new[] { "10", "", "200", "True", "0-1", "60", string.Join("-", Enumerable.Repeat("Pozice;notabool;0", 7)) });
            // ColumnOrder is emptied first, so the base order can only come from ReadFromFile's
            // fallback.
            AppSettings.ColumnOrder = new List<DGVColumnOrder>();

            AppSettings.ReadFromFile();

            Assert.Equal(AppSettings.BaseOrder().Select(c => c.ToString()), AppSettings.ColumnOrder.Select(c => c.ToString()));
        }
    }
}
