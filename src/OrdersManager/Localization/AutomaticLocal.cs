namespace OrdersManager.Localization
{
    /// <summary>
    /// The DatePicker's "automatic" shop entry: Text is shown in the list, DB is the value kept in
    /// the settings.
    /// </summary>
    public static class AutomaticLocal
    {
        public const string Text = "(auto)";
        public const string DB = "AUTO";
    }
}
