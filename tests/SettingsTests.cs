/*
 * Saves a licence list to the user settings, reloads it from storage, and checks the order id and
 * both StandardRel entries in order. The Settings collection keeps it from running alongside the
 * network test, which also changes the settings.
 */
using iClass.Models;
using iClass.Properties;
using System.Collections.Generic;
using Xunit;

// LoadLicense keeps the licence list in the user settings, which the Settings screen lists as
// packages.
[Collection("Settings")]
public class SettingsTests
{
    [Fact]
    public void ASavedLicenceListReadsBackWithItsStandards()
    {
        Settings.Default.DKLic = new List<DemoKeyLic>
        {
            new DemoKeyLic
            {
                OrderId = "ORDER-1",
                LicDescription = "Standard 6 package",
                SubjectIds = new List<StandardRel> { new StandardRel(50, 343, "GSEB-50"), new StandardRel(50, 344, "GSEB-50") }
            }
        };
        try
        {
            Settings.Default.Save();
            // Reload discards the in-memory values, so the asserts see only what Save actually
            // stored.
            Settings.Default.Reload();

            DemoKeyLic license = Assert.Single(Settings.Default.DKLic);
            Assert.Equal("ORDER-1", license.OrderId);
            Assert.Collection(license.SubjectIds,
                s => Assert.Equal((50, 343, "GSEB-50"), (s.StandardId, s.SubjectId, s.StandardCode)),
                s => Assert.Equal((50, 344, "GSEB-50"), (s.StandardId, s.SubjectId, s.StandardCode)));
        }
        finally
        {
            // Reset restores the defaults even when an assert fails, so later tests start from
            // clean settings.
            Settings.Default.Reset();
        }
    }
}
