using System.Linq;
using System.Threading;
using Example;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class AdsTests
{
    [Fact]
    public void BannerFromTheAdServerSlidesInAndOpensItsLinkBehindTheParentLock()
    {
        var server = new AdServer();
        WWW.HostMap["ads.example"] = server.Url;
        try
        {
            Host.Open("Menu");
            PlayerPrefs.SetInt("RateNotShow", 1); // no rate popup on the third start
            EngineHost.Run(3);
            Assert.Equal(1, MenuTests.Saved("OurAdsEventsCount"));
            Assert.Empty(server.Queries);
            Assert.Null(Object.FindObjectOfType<AdsObject>());

            // Next start: short frames at real pace while the reply comes, so the download takes little game
            // time however slow it is (the HTTP client and the server are warmed up first).
            for (var warm = new WWW(server.Url + "/"); !warm.isDone;) Thread.Sleep(10);
            Host.Open("Menu", restart: true);
            var wait = System.Diagnostics.Stopwatch.StartNew();
            while (Object.FindObjectOfType<AdsObject>() == null && wait.Elapsed.TotalSeconds < 10) { Thread.Sleep(20); EngineHost.Step(0.001f); }
            Assert.Equal(new[] { "platform=Android&lang=en&fromapp=com.sample.teethgame" }, server.Queries);
            AdsObject banner = Object.FindObjectOfType<AdsObject>();
            var show = new Vector2(Scenes.CameraSize * Camera.main.aspect - AdServer.Width / 2, Scenes.CameraSize - AdServer.Height / 2);
            EngineHost.Run(1.95f - Time.time);
            Assert.Equal(show.x + AdServer.Width, banner.transform.position.x, 1);
            EngineHost.Run(1);
            Assert.Equal(show, (Vector2)banner.transform.position);

            Host.Tap(banner.transform.position);
            MenuTests.AnswerParentLock(true);
            Assert.Equal(new[] { AdServer.Link }, Application.OpenedUrls);

            server.Dispose();
            Host.Open("Menu", restart: true);
            // The refused request takes real time: frames at real pace until it is logged.
            Assert.True(EngineHost.RunUntil(() => { Thread.Sleep(20); return Debug.Messages.Any(m => m.StartsWith("OurAds - ")); }, 10));
            EngineHost.Run(3);
            Assert.Null(Object.FindObjectOfType<AdsObject>());
        }
        finally
        {
            server.Dispose();
            WWW.HostMap.Remove("ads.example");
        }
        Assert.Empty(EngineHost.Exceptions);
    }
}
