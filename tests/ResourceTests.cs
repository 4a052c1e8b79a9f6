/*
 * Checks, inside ServoDomain.Run, that the program's resources resolve. The string table and each
 * listed form's layout must have their own entries in all four cultures, and the named images and
 * icons must load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Resources;
using Xunit;

namespace ServoSelection.Tests
{
    /// <summary>Each resource family under the manifest name the code asks for, in every language.</summary>
    public class ResourceTests
    {
        /// <summary>
        /// The four cultures every resource family must cover; Own maps "zh-CN" to the invariant
        /// set.
        /// </summary>
        static readonly string[] Cultures = { "zh-CN", "en-US", "tr", "ru" };

        // Chinese is the neutral language, kept in the program itself; the others are satellites.
        static ResourceSet Own(ResourceManager resources, string culture)
        {
            // tryParents is false, so a culture without its own set returns null instead of
            // falling back to the neutral one, which is what makes a missing translation fail.
            return resources.GetResourceSet(culture == "zh-CN" ? CultureInfo.InvariantCulture : new CultureInfo(culture), true, false);
        }

        [Fact]
        public void StringTableHasEveryKeyInEveryLanguage()
        {
            ServoDomain.Run(() =>
            {
                // Reflection over the non-public static string properties of Resource gives the
                // key list, and the count of 86 pins it, so adding or removing a key makes the
                // test fail until the number is changed.
                string[] keys = typeof(Resource).GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                    .Where(p => p.PropertyType == typeof(string)).Select(p => p.Name).ToArray();
                Assert.Equal(86, keys.Length);
                ResourceManager strings = new ResourceManager("ServoSelection.Resource", typeof(Resource).Assembly);
                foreach (string culture in Cultures)
                {
                    ResourceSet own = Own(strings, culture);
                    Assert.True(own != null, culture);
                    Assert.All(keys, k => Assert.False(string.IsNullOrEmpty(own.GetString(k)), culture + " " + k));
                }
                // These two lookups go through normal culture fallback, checking one translated
                // value end to end.
                Assert.Equal("Tip", strings.GetString("TIPS_STR", new CultureInfo("en-US")));
                Assert.Equal("Подсказка", strings.GetString("TIPS_STR", new CultureInfo("ru")));
            });
        }

        [Fact]
        public void EveryFormHasItsLayoutAndTextsInEveryLanguage()
        {
            ServoDomain.Run(() =>
            {
                foreach (Type form in new[] { typeof(MainForm), typeof(SelectionForm), typeof(DetailForm), typeof(InterverForm), typeof(ResistorForm), typeof(MotorModelText) })
                {
                    ComponentResourceManager resources = new ComponentResourceManager(form);
                    Assert.True(resources.GetResourceSet(CultureInfo.InvariantCulture, true, false) != null, form.Name);
                    // A form without its own set for a culture yields a null title through ?. and
                    // fails the check below.
                    string[] titles = Cultures.Select(c => Own(resources, c)?.GetString("$this.Text")).ToArray();
                    // Four distinct titles means no language reuses another's text, such as an
                    // untranslated Chinese title.
                    Assert.True(titles.All(t => !string.IsNullOrEmpty(t)) && titles.Distinct().Count() == 4, form.Name + ": " + string.Join("|", titles));
                }
                // Read with the current UI culture, these check a text containing a parenthesis
                // and an exact group-box size stored as resources.
                Assert.Contains("(", new ComponentResourceManager(typeof(MainForm)).GetString("MotorGroupBox.Text"));
                Assert.Equal(new Size(880, 88), new ComponentResourceManager(typeof(InterverForm)).GetObject("groupBox1.Size"));
            });
        }

        [Fact]
        public void ImagesAndIconsLoad()
        {
            ServoDomain.Run(() =>
            {
                Assert.All(new Image[] { Properties.Resources.delete, Properties.Resources.download, Properties.Resources.drawing,
                    Properties.Resources.modify, Properties.Resources.setting, Properties.Resources.view }, Assert.NotNull);
                Assert.All(new Icon[] { Properties.Resources.Programmer, Properties.Resources.Programmer_HW, Properties.Resources.Programmer_MSG,
                    Properties.Resources.Programmer_RENNETIA, Properties.Resources.Programmer_JALVONOR }, Assert.NotNull);
                ComponentResourceManager upgrade = new ComponentResourceManager(typeof(UpgradeSoft.FrmUpgrade));
                // FrmUpgrade keeps these images and its icon in its own resources rather than
                // Properties.Resources, so they are checked by resource name.
                Assert.All(new[] { "pictureBox3.Image", "btnUpdate.Image", "pictureBoxLang.Image" }, n => Assert.IsAssignableFrom<Image>(upgrade.GetObject(n)));
                Assert.IsType<Icon>(upgrade.GetObject("$this.Icon"));
            });
        }
    }
}
