/*
 * Maps each summary type to its shown title; TOTAL is the only entry, so indexing any other type
 * throws KeyNotFoundException.
 */
using OrdersManager.Summaries;
using System.Collections.Generic;

namespace OrdersManager.Utilities
{
    public static class SummariesHelper
    {
        public static readonly Dictionary<SummaryType, string> SummaryName = new Dictionary<SummaryType, string>
        {
            { SummaryType.TOTAL, "Ukupna prodaja" }
        };
    }
}
