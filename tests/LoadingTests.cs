/*
 * Starts at loading with graphics setting 1 and checks that it maps to quality level 0, that the
 * bar shows about a third of the progress early on, and that the main menu's home screen opens
 * soon after.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoadingTests : Play
    {
        [Fact]
        public void LoadingScreenAppliesTheGraphicsChoiceShowsProgressAndOpensTheMenu()
        {
            PlayerPrefs.SetInt("GraphicsSettings", 1);
            Do("wait 0.04");
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            Assert.InRange(Get<UnityEngine.UI.Slider>("LoadingBar").value, 0.3f, 0.4f);

            Do("wait 0.1");
            Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(Shown("HomeScreen"));
        }
    }
}
