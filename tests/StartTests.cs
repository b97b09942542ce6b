using Xunit;

namespace Brirofen.Tests
{
    // The start runs the client from its first scene against the game server stand-in.
    public class StartTests
    {
        [Fact]
        public void StartChecksVersionSignsInAndShowsTheRecommendedCards()
        {
            using (var run = new ClientRun())
            {
                run.Play("wait 3", "show");
                string screen = run.After("show");
                // Exactly one version check (ty 0) per start, and the sign-in (ty 1) uses the
                // visitor id 11.
                Assert.Single(run.Sent("0"));
                Assert.Equal("11", run.Sent("1")[0]["uId"]);
                // The title is wrapped in colour markup.
                Assert.Contains("RecommendWindow/myUIScrollView/myUIWrapContent/0/mainTitle: [000000]深海里的灯[-]", screen);
                Assert.Contains("myUIWrapContent/2/userName: 九命猫", screen);
                // the hot carousels show the title of the item they centre on
                Assert.Contains("RecommendWindow/officeTitleLabel: 官方活动", screen);
                Assert.Contains("RecommendWindow/storyTitleLabel: 《小鱼的海》", screen);
            }
        }
    }
}
