/*
 * Checks the formatting and store-header helpers that templates call, each built on a business
 * rule from the test database. FormatHlp turns numbers, currency IDs and option values into
 * strings, and returns null for values that should print blank. StoreHlp gives the store's name
 * and joined address lines.
 */
using System;
using System.Globalization;
using MELDADEX.POP.BO;
using Xunit;

namespace MELDADEX.POP.RP.Tests
{
    /// <summary>
    /// The helpers report templates call: FormatHlp (numbers, currencies, option texts) and
    /// StoreHlp (the store's header lines).
    /// </summary>
    public class TemplateHelperTests
    {
        [Fact]
        public void FormatHlpFormatsNumbersCurrenciesAndOptions()
        {
            FormatHlp format = new FormatHlp(TestEnvironment.CreateBusinessRule());

            // Number must match string.Format in the current culture for the given format string.
            Assert.Equal(string.Format("{0:N2}", 1234.5), format.Number(1234.5, "N2"));
            Assert.Equal("7", format.NumberBlank(7));
            Assert.Null(format.NumberBlank(null));
            Assert.Null(format.NumberBlank(DBNull.Value));
            // Zero counts as blank, just like null and DBNull.
            Assert.Null(format.NumberBlank(0m));

            // Currency IDs 1 (USD), 2 (EUR), 3 (GBP) of the store database, alternating: each
            // amount is written in its own currency's culture.
            Assert.Equal("$12.50", format.Currency(1, 12.5m));
            string euro = format.Currency(2, 12.5m);
            Assert.Contains("\u20ac", euro);
            Assert.Contains("12", euro);
            // Repeating USD after EUR checks that the EUR call leaves no culture behind.
            Assert.Equal("$12.50", format.Currency(1, 12.5m));
            Assert.Equal("\u00a38.00", format.CurrencyBlank(3, 8));
            // CurrencyBlank gives null for zero and DBNull instead of a formatted zero.
            Assert.Null(format.CurrencyBlank(1, 0));
            Assert.Null(format.CurrencyBlank(1, DBNull.Value));
            // No such currency: the invariant culture.
            Assert.Equal(string.Format(CultureInfo.InvariantCulture, "{0:c}", 5m), format.Currency(99, 5m));

            // OptionText maps an option set name and a value to a caption; a value with no
            // caption, such as DocType 9, comes back as the number itself.
            Assert.Equal("Transfer In", format.OptionText("DocType", 2, 0));
            Assert.Equal("Charge", format.OptionText("EntryType", 3, 0));
            Assert.Equal("Transferred Out", format.OptionText("SerialStatus", 2, 0));
            Assert.Equal("9", format.OptionText("DocType", 9, 0));
        }

        [Fact]
        public void StoreHlpJoinsTheAddressLinesThatAreSet()
        {
            BusinessRule br = TestEnvironment.CreateBusinessRule();
            br.Session.Store.Name = "Main Street Store";
            br.Session.Store.Address = new recAddress { Address1 = "12 Main St", Address2 = "Unit 4", City = "Town", State = "ST", Zip = "12345" };
            StoreHlp store = new StoreHlp(br);

            Assert.Equal("Main Street Store", store.Name);
            // Title1 joins the address lines with a comma; Title2 is City and a comma, then State
            // and Zip separated by a space.
            Assert.Equal("12 Main St, Unit 4", store.Title1);
            Assert.Equal("Town, ST 12345", store.Title2);

            br.Session.Store.Address = new recAddress { Address2 = "Unit 4", State = "ST", Zip = "12345" };
            // The helper is built before this change, so its lines follow the session's current
            // address; unset parts drop out together with their separators.
            Assert.Equal("Unit 4", store.Title1);
            Assert.Equal("ST 12345", store.Title2);

            br.Session.Store.Address = null;
            // A null address gives null for both lines.
            Assert.Null(store.Title1);
            Assert.Null(store.Title2);
        }
    }
}
