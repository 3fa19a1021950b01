using System.Collections.Generic;
using System.Drawing;

namespace OrdersManager.Tools
{
    public static class ConstantValues
    {
        public const string ApplicationDirectoryName = "OrdersManager";
        public const string FilePath = "settings.txt";
        /// <summary>
        /// What AppSettings.ReadFromFile splits the saved lists on.
        /// </summary>
        public const string Joiner = "-";
        /// <summary>
        /// Empty, so AppSettings.BaseOrder returns its own default column list.
        /// </summary>
        public const string BaseOrder = "";
        /// <summary>
        /// Columns before the shops' data: a saved column order with fewer is not used.
        /// </summary>
        public const int FirstDataColumn = 7;
        public static readonly Color BackgroundColor = Color.WhiteSmoke;

        /// <summary>
        /// Keys are the DatePicker's weekday positions, Monday first.
        /// </summary>
        public static readonly Dictionary<int, string> DaysOfWeek = new Dictionary<int, string>
        {
            { 0, "ponedjeljak" }, { 1, "utorak" }, { 2, "srijeda" }, { 3, "četvrtak" },
            { 4, "petak" }, { 5, "subota" }, { 6, "nedjelja" }
        };

        private static readonly Color[] chartColors =
        {
            Color.LightSkyBlue, Color.LightGreen, Color.Khaki, Color.LightSalmon,
            Color.Plum, Color.PaleTurquoise, Color.Wheat, Color.LightPink
        };

        /// <summary>
        /// Endless: the colours repeat once every one has been given.
        /// </summary>
        public static IEnumerable<Color> ChartColors()
        {
            for (int i = 0; ; i = (i + 1) % chartColors.Length)
                yield return chartColors[i];
        }
    }
}
