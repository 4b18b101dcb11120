/*
 * Plays three tooth scenes and checks what the teeth show, play and sound. The first builds a test
 * scene by hand and checks a row of eight dressed teeth plus one tooth that turns happy. The
 * second plays one FindItem round by dragging each picture to the tooth that wears it, and ends in
 * the Clean loading level. The third plays three ExtraItem rounds by tapping the odd costume, and
 * ends in Image. The static helpers read everything from each tooth's skin animation: the bounds
 * centre is used as the tap target, clip variants are checked together, costumes are read from
 * atlas names, and arrival is judged on x and y.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class TeethTests
{
    /// <summary>
    /// The centre of the renderer bounds is used as the point for taps and drags.
    /// </summary>
    static Vector3 Centre(Teeth_General tooth) => tooth.script_Teeth_Skin.selfAnim.mRenderer.bounds.center;

    /// <summary>
    /// A clip counts as playing if any of its variants "_1" to "_4" plays.
    /// </summary>
    static bool Plays(Teeth_General tooth, string clip) =>
        Enumerable.Range(1, 4).Any(n => tooth.script_Teeth_Skin.selfAnim.IsPlaying(clip + "_" + n));

    /// <summary>The costume a tooth shows: the skin atlases of its visible swapped bones.</summary>
    static string Costume(Teeth_General tooth)
    {
        var anim = tooth.script_Teeth_Skin.selfAnim;
        // Hidden looks and the base "Teeth" atlas are skipped, and Distinct merges bones that
        // share an atlas, so two bones on "Flowers" give "Flowers"; a bare tooth gives "".
        return string.Join(",", anim.mBoneSource.Select(b => anim.Look(b.boneName)).Where(l => !l.Hidden && l.Atlas != null && l.Atlas.name != "Teeth")
                                    .Select(l => l.Atlas.name).Distinct());
    }

    /// <summary>
    /// The Vector2 casts ignore z, so a tooth counts as arrived once it is idle at ShowPos's x and
    /// y.
    /// </summary>
    static bool Arrived(Teeth_General tooth) =>
        tooth.script_Teeth_Action.CurrentAction == Teeth_Action.ACTION_TYPE.none && (Vector2)tooth.transform.position == (Vector2)tooth.ShowPos;

    [Fact]
    public void TestSceneDressesEightTeethAndTtestMakesOneHappy()
    {
        EngineHost.Reset();
        Teeth_General single = null;
        EngineHost.Build(() =>
        {
            Scenes.MainCamera();
            Scenes.SkinInformation();
            Teeth_General prefab = Scenes.ToothPrefab();
            // Ttest gets this live instance, while TestTest gets the prefab, from which it builds
            // the row.
            single = Object.Instantiate(prefab);
            Scenes.Obj<Ttest>("Ttest").prefab_T = single;
            Scenes.Obj<TestTest>("TestTest").prefab_T = prefab;
        });
        EngineHost.Step();

        // Leaves out the Ttest tooth and sorts by x so that the index matches the placement.
        var row = Object.FindObjectsOfType<Teeth_General>().Where(t => t != single).OrderBy(t => t.transform.position.x).ToList();
        string[] kinds = { "Suits", "Vegetables", "Flowers", "Animals" };
        Assert.Equal(8, row.Count);
        for (int i = 0; i < 8; i++)
        {
            // For example, i = 3 gives (-40, -200, 3): the spacing is 120 and z equals the index.
            Assert.Equal(new Vector3(-400 + 120 * i, -200, i), row[i].transform.position);
            // Kinds cycle every four teeth, so i = 5 expects "Vegetables".
            Assert.Contains(Costume(row[i]), new[] { kinds[i % 4], "" });   // "" when the draw was none
        }

        Assert.True(Plays(single, "Happy"));
        Assert.True(AudioController.Instance.IsSoundPlayNow(SOUND_TYPE.EMOTION_YES));
        EngineHost.Run(2.1f);
        Assert.True(Plays(single, "Normal"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FeedingEachToothItsPictureEndsFindItemWithClean()
    {
        Host.Open("FindItem");
        // A fixed seed keeps the draws repeatable, and one round makes the game end after this set
        // of items.
        Random.InitState(2);
        var game = Object.FindObjectOfType<FindItem_General>();
        game.MAX_ROUND_COUNT = 1;
        Assert.True(EngineHost.RunUntil(() => game.List_Items.Count > 0 && game.List_Items.All(i => (Vector2)i.transform.position == (Vector2)i.ShowPos), 20));
        var items = game.List_Items.Cast<FindItem_Item>().ToList();
        var teeth = game.List_Teeths.ToList();
        // Pairs an item with the tooth whose Skin1 texture, followed by "_pattern", names the
        // item's sprite; Single fails unless exactly one tooth matches.
        Teeth_General Wearer(FindItem_Item item) =>
            teeth.Single(t => t.script_Teeth_Skin.selfAnim.Look("Skin1").Texture + "_pattern" == item.selfSprite.TextureName);

        // A tapped tooth laughs.
        Host.Tap(Centre(teeth[0]));
        Assert.True(teeth[0].script_Teeth_Skin.selfAnim.IsPlaying("Think_3"));
        Assert.True(AudioController.Instance.IsSoundPlayNow(SOUND_TYPE.LAUGH));

        // On a wrong tooth the item goes back to its place and the tooth is sad.
        FindItem_Item first = items[0];
        Teeth_General wrong = teeth.First(t => t != Wearer(first));
        Host.Drag(first.transform.position, Centre(wrong));
        Assert.Equal((Vector2)first.ShowPos, (Vector2)first.transform.position);
        Assert.True(Plays(wrong, "Sad"));
        Assert.True(AudioController.Instance.IsSoundPlayNow(SOUND_TYPE.EMOTION_NO));

        foreach (FindItem_Item item in items)
        {
            Teeth_General wearer = Wearer(item);
            Host.Drag(item.transform.position, Centre(wearer));
            // Unity's equality makes a destroyed item compare equal to null.
            Assert.True(EngineHost.RunUntil(() => item == null, 5));   // eaten
            Assert.True(EngineHost.RunUntil(() => Plays(wearer, "Happy"), 3));
        }

        // The teeth leave: upward with a jump, sideways or down walking.
        Assert.True(EngineHost.RunUntil(() => teeth.Any(t => t.script_Teeth_Action.CurrentAction == Teeth_Action.ACTION_TYPE.move), 5));
        var up = teeth.Select(t => t.HidePos.y > t.ShowPos.y).ToList();
        // MoveStart must play for exactly the teeth that leave sideways or down, and for none that
        // go up.
        Assert.Equal(up.Select(u => !u), teeth.Select(t => Plays(t, "MoveStart")));
        // With this seed both exit paths have to occur.
        Assert.Contains(true, up);
        Assert.Contains(false, up);

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 30));
        Assert.Equal(GAMES_LEVEL.Clean, Loading_General.loadingLevel);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TappingTheOddCostumeEndsEachExtraItemRoundWithoutRepeatingKinds()
    {
        Host.Open("ExtraItem");
        Random.InitState(1);
        var game = Object.FindObjectOfType<FindExtra_General>();
        game.MAX_ROUND_COUNT = 3;
        var rightKinds = new List<string>();
        var extraKinds = new List<string>();
        var previous = new List<Teeth_General>();
        for (int round = 0; round < 3; round++)
        {
            // Waits for a fresh set in which no tooth is left from the last round and every tooth
            // has arrived.
            Assert.True(EngineHost.RunUntil(() => game.List_Teeths.Count > 0 && game.List_Teeths.All(t => !previous.Contains(t) && Arrived(t)), 20));
            EngineHost.Step();
            var teeth = game.List_Teeths.ToList();
            // The odd tooth is the one whose costume no other tooth shares; Single fails unless
            // there is exactly one.
            Teeth_General odd = teeth.Single(t => teeth.Count(o => Costume(o) == Costume(t)) == 1);
            Teeth_General right = teeth.First(t => t != odd);
            // The wrong tap is checked in the first round only.
            if (round == 0)
            {
                Host.Tap(Centre(right));
                Assert.True(Plays(right, "Sad"));
                Assert.True(AudioController.Instance.IsSoundPlayNow(SOUND_TYPE.EMOTION_NO));
            }
            rightKinds.Add(Costume(right));
            extraKinds.Add(Costume(odd));

            Host.Tap(Centre(odd));
            Assert.True(Plays(odd, "Happy"));
            // The odd tooth first fades below half alpha and is then destroyed.
            Assert.True(EngineHost.RunUntil(() => odd.script_Teeth_Skin.selfAnim.MeshColor.a < 0.5f, 5));   // fading
            Assert.True(EngineHost.RunUntil(() => odd == null, 5));
            // Keeps this set so that the next round waits for new teeth.
            previous = teeth;
        }

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 30));
        Assert.Equal(GAMES_LEVEL.Image, Loading_General.loadingLevel);
        // The last two kinds chosen are not chosen again.
        Assert.Equal(3, rightKinds.Distinct().Count());
        Assert.Equal(3, extraKinds.Distinct().Count());
        Assert.Empty(EngineHost.Exceptions);
    }
}
