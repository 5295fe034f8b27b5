/*
 * Runs the cross-promotion list end to end. A head controller downloads a list file and makes a
 * tile from a prefab for each listed game except the current one. Each tile gets its title, button
 * text and icon in the system language, and the scroll area slides in. Play writes the list and
 * icons to a folder served by a local PromoServer, routes HttpClient through it as the default
 * proxy, builds the scene and steps frames until a condition holds. The tests cover parsing,
 * language fallback, icons, store links, the one-open-panel rule and failed or empty lists.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using GarriLin;
using PromoStandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrossPromoTests : GameTest
{
    // Blank 1x1 and 2x3 PNG icons.
    const string IconA = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABAQAAAAA3bvkkAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg==";
    const string IconB = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAADAQAAAACRkeMsAAAAC0lEQVR4nGNgAAEAAAYAAf6MZ8gAAAAASUVORK5CYII=";

    CrossHeadController head;
    GameObject content;

    // The promo panel as its scene holds it; the stand-in server gives the list (if any) and
    // the icons, also for the fixed icon host through the proxy. Frames run until done.
    void Play(string list, Func<bool> done)
    {
        // The list lives at cross/list.txt and the icons in cross/icon under the promo folder,
        // matching the URL given to the head.
        string folder = Path.Combine(SaveFolder, "promo"), icons = Path.Combine(folder, "cross", "icon");
        Directory.CreateDirectory(icons);
        if (list != null) File.WriteAllText(Path.Combine(folder, "cross", "list.txt"), list);
        File.WriteAllBytes(Path.Combine(icons, "a.png"), Convert.FromBase64String(IconA));
        File.WriteAllBytes(Path.Combine(icons, "b.png"), Convert.FromBase64String(IconB));
        // The default proxy is process-wide, so it is restored in finally even when a step throws.
        IWebProxy saved = HttpClient.DefaultProxy;
        using var server = new PromoServer(folder);
        HttpClient.DefaultProxy = new WebProxy(server.Url);
        try
        {
            var tile = EngineHost.Prefab(() =>
            {
                var t = Make("Tile", typeof(RectTransform), typeof(CrossElementController), typeof(AudioSource));
                ((RectTransform)t.transform).sizeDelta = new Vector2(200, 80);
                Make("Icon", typeof(RectTransform), typeof(Image)).transform.SetParent(t.transform);
                var panel = Make("InfoPanel", typeof(RectTransform), typeof(TweenPosition));
                panel.transform.SetParent(t.transform);
                panel.GetComponent<TweenPosition>().to = new Vector3(100, 0, 0);
                panel.GetComponent<TweenPosition>().duration = 0.5f;
                Make("Title", typeof(RectTransform), typeof(Text)).transform.SetParent(panel.transform);
                Make("PlayButton", typeof(RectTransform), typeof(Text)).transform.SetParent(panel.transform);
                // Inactive in the prefab; the tiles made from it are active, as J37 checks.
                t.SetActive(false);
                return t;
            });
            StartScene("Menu", () =>
            {
                var scroll = Make("Scroll", typeof(RectTransform));
                content = Make("Content", typeof(RectTransform), typeof(VerticalLayoutGroup));
                content.transform.SetParent(scroll.transform);
                content.GetComponent<VerticalLayoutGroup>().spacing = 10;
                head = Make("Cross", typeof(CrossHeadController)).GetComponent<CrossHeadController>();
                // This game's bundle, whose row gets no tile.
                head.currentAppBundle = "com.me.escape";
                head.url = server.Url + "cross/list.txt";
                head.crossElement = tile;
                head.contentList = content;
                head.rope = Make("Rope", typeof(RectTransform));
                head.scrollRect = (RectTransform)scroll.transform;
            });
            // Up to 500 frames 10 ms apart give the download at least five seconds; the loop ends
            // as soon as done holds.
            for (int i = 0; i < 500 && !done(); i++)
            {
                EngineHost.Step();
                Thread.Sleep(10);
            }
        }
        finally { HttpClient.DefaultProxy = saved; }
    }

    static Transform Part(CrossElementController c, string path) { return c.transform.Find(path); }

    [Fact]
    public void J37_EachOtherGameGetsATileThatOpensOneAtATime()
    {
        EngineHost.SetSystemLanguage(SystemLanguage.German);
        // The header starts with #; the columns are seven languages, then icon, bundle and store
        // id. The Broken row has only two fields.
        Play("# en|ru|de|es|pt|fr|cn|icon|bundle|store id\n" +
             "Cave|Пещера||Cueva|Caverna|Grotte|洞|a.png|com.me.cave|11\n" +
             "Escape|Побег|Flucht|Fuga|Fuga|Fuite|逃|a.png|com.me.escape|12\n" +
             "Tower|Башня|Turm|Torre|Torre|Tour|塔|b.png|com.me.tower|13\nBroken|Сломано", () => content.transform.childCount == 2);
        // Three rows are kept and the two-field row is not; the Escape row is kept but gets no
        // tile because it is this game's bundle.
        Assert.Equal(3, EngineHost.Get<System.Collections.IList>(head, "appid").Count);
        // The scroll area starts offset and slides to 0 within 1.5 s.
        Assert.True(head.scrollRect.offsetMax.y > 0);
        EngineHost.Run(1.5f);
        Assert.Equal(0, head.scrollRect.offsetMax.y);
        Assert.Equal(0, head.scrollRect.offsetMin.y);

        // Tower is the first child and Cave the second.
        var tower = content.transform.GetChild(0).GetComponent<CrossElementController>();
        var cave = content.transform.GetChild(1).GetComponent<CrossElementController>();
        Assert.True(tower.gameObject.activeSelf);
        Assert.Equal("Turm", Part(tower, "InfoPanel/Title").GetComponent<Text>().text);
        Assert.Equal("SPIELEN", Part(tower, "InfoPanel/PlayButton").GetComponent<Text>().text);
        // Cave has no German title, so the English one is used.
        Assert.Equal("Cave", Part(cave, "InfoPanel/Title").GetComponent<Text>().text);
        // Tower uses b.png and Cave a.png, told apart here by texture height.
        Assert.Equal(3, Part(tower, "Icon").GetComponent<Image>().overrideSprite.texture.height);
        Assert.Equal(1, Part(cave, "Icon").GetComponent<Image>().overrideSprite.texture.height);
        tower.LinkPress();
        // LinkPress opens the Play Store page for the tile's bundle.
        Assert.Equal("https://play.google.com/store/apps/details?id=com.me.tower", EngineHost.OpenedUrls.Single());

        // Opening one tile's panel closes the one already open: only the newest stays at x = 100
        // and becomes activeElement.
        tower.IconPress();
        EngineHost.Run(1);
        Assert.Equal(100, Part(tower, "InfoPanel").localPosition.x);
        cave.IconPress();
        EngineHost.Run(1);
        Assert.Equal(0, Part(tower, "InfoPanel").localPosition.x);
        Assert.Equal(100, Part(cave, "InfoPanel").localPosition.x);
        Assert.False(tower.isActive);
        Assert.Same(cave.gameObject, head.activeElement);
    }

    [Fact]
    public void J37_AFailedDownloadLeavesTheListEmptyAndLogsTheError()
    {
        // With no list file the server answers 404, the error is logged and no tiles are made.
        Play(null, () => EngineHost.Log.Contains("404 Not Found"));
        Assert.Contains("404 Not Found", EngineHost.Log);
        Assert.Equal(0, content.transform.childCount);
        // A list holding only a comment line yields no tiles either.
        Play("# no games yet\n", () => EngineHost.Log.Contains("resultText = "));
        Assert.Equal(0, content.transform.childCount);
    }
}
