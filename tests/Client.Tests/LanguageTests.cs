/*
 * Loads the en-US texts for both the client and the updater. It then checks a plain text, an array
 * text, the foreign-version flag and a text that the file leaves out.
 */
using Client.Basic;
using Update.Entry;
using Update.Entry.Base;
using Xunit;

namespace Client.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void LanguageFileFillsTextsByNameAndLeavesTheRestAtDefault()
        {
            LanguageManager.Load("en-US");
            UpdateLanguageManager.Init(new UpdateEntryParas { UILang = "en-US", IsForeignVersion = true });

            Assert.Equal("Not logged in", LanguageManager.Lang.StringLogin_Unlogin);
            Assert.Equal(new[] { "CL", "Client" }, LanguageManager.Lang.ReplaceStrs);
            Assert.Equal("Downloading update", UpdateLanguageManager.Lang.StringLabel_DownTitle);
            Assert.True(UpdateLanguageManager.IsForeignVersion);
            // A property the file does not name keeps its null default.
            Assert.Null(LanguageManager.Lang.StringWindow_SelectPdf);
        }
    }
}
