/*
 * Plays the HillsKing and Memory levels through taps on screen positions. The HillsKing tests
 * shoot germs until the level claps and moves on to ExtraItem, and separately watch an unshot
 * germ's jumps slow down until it disappears. The Memory test enters through the Loading scene,
 * plays four rounds of growing size by tapping matching houses in pairs, and expects to return to
 * the Menu through Loading.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class HillsKingMemoryTests
{
    /// <summary>
    /// Returns the first active germ whose Move animation is not playing, meaning it has arrived
    /// and can be shot, or null if there is none. FindObjectsOfType skips inactive objects by
    /// default.
    /// </summary>
    static HillsKing_Microbe ArrivedGerm() =>
        Object.FindObjectsOfType<HillsKing_Microbe>().FirstOrDefault(g => !g.selfAnim.IsPlaying("Move"));

    [Fact]
    public void HillsKing_ShootingEveryGermEndsTheGameOnceAndGoesToExtraItem()
    {
        Host.Open("HillsKing");
        HillsKing_Microbe germ = null;
        Assert.True(EngineHost.RunUntil(() => (germ = ArrivedGerm()) != null, 30));
        var tooth = Object.FindObjectOfType<HillsKing_General>().script_Teeth_General;
        // A germ left of the tooth is expected to be shot by the left hand, and one on the right
        // by the right hand.
        var side = germ.transform.position.x < tooth.transform.position.x ? HillsKing_Hands.HAND_TYPE.left : HillsKing_Hands.HAND_TYPE.right;
        // The germs are collected before the tap, so the shot germ, now inactive, is still in this
        // array.
        var germs = Object.FindObjectsOfType<HillsKing_Microbe>();
        Host.Tap(germ.selfAnim.mRenderer.bounds.center);
        // The shot germ's coming jump or throw is called off.
        Assert.All(germs.Where(g => !g.gameObject.activeSelf), g => Assert.False(g.IsInvoking()));
        HillsKing_Hands[] hands = Object.FindObjectsOfType<HillsKing_Hands>();
        // Exactly one hand shows its puff (alpha above 0), and it must be the one on the germ's
        // side.
        Assert.Equal(side, hands.Single(h => h.script_Puf.spritePuf.color.a > 0).HandType);
        Assert.Single(Object.FindObjectsOfType<LANVODOR_ExplosionController>());

        // The set gathers clapping sources across frames. A source seen in many frames counts only
        // once, so its final size tells how many clapping sounds were started.
        var claps = new HashSet<AudioSource>();
        bool Clapping()
        {
            claps.UnionWith(Object.FindObjectsOfType<AudioSource>().Where(a => a.clip != null && a.clip.name.StartsWith("clapping")));
            return claps.Count > 0;
        }
        // Each frame, any germ that has arrived is shot, until clapping begins, within 120 s.
        Assert.True(EngineHost.RunUntil(() =>
        {
            if ((germ = ArrivedGerm()) != null) Host.Tap(germ.selfAnim.mRenderer.bounds.center);
            return Clapping();
        }, 120));
        Assert.All(hands, h => Assert.False(h.spriteGun.gameObject.activeSelf));
        Assert.True(EngineHost.RunUntil(() => Clapping() && SceneManager.GetActiveScene().name == "Loading", 10));
        // A single clapping source over the whole ending shows the game-complete step ran only
        // once.
        Assert.Single(claps);
        Assert.Equal(GAMES_LEVEL.ExtraItem, Loading_General.loadingLevel);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HillsKing_AnUnshotGermJumpsSlowerEachTimeAndVanishesAfterThreeJumps()
    {
        Host.Open("HillsKing");
        HillsKing_Microbe jumper = null;
        // The jumping germ is recognized by its name prefix.
        Assert.True(EngineHost.RunUntil(() => (jumper = Object.FindObjectsOfType<HillsKing_Microbe>().FirstOrDefault(g => g.name.StartsWith("Microbe_Jump"))) != null, 30));
        var speeds = new List<float>();
        Assert.True(EngineHost.RunUntil(() =>
        {
            // Rounding to two places keeps tiny float differences from looking like a new speed.
            float speed = (float)System.Math.Round(jumper.selfAnim["Jump"].speed, 2);
            // A speed is recorded only while Jump plays, below 1, and different from the last one
            // recorded, so the many frames of one jump add it once.
            if (jumper.selfAnim.IsPlaying("Jump") && speed < 1 && (speeds.Count == 0 || speeds[^1] != speed)) speeds.Add(speed);
            return jumper.selfAnim.IsPlaying("Disappearance");
        }, 60));
        // Each jump is 0.11 slower than the one before: 0.9, 0.79, 0.68, 0.57.
        Assert.Equal(new[] { 0.9f, 0.79f, 0.68f, 0.57f }, speeds);
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectsOfType<LANVODOR_ExplosionController>().Length > 0, 1));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Taps the center of the house sprite's mesh bounds.
    /// </summary>
    static void Tap(Memory_House house) => Host.Tap(house.spriteHouse._meshRenderer.bounds.center);

    [Fact]
    public void Memory_PairsStayOpenOthersCloseAndFourRoundsLeadBackToTheMenu()
    {
        // Chosen from the Menu: through Loading.
        Host.Open("Loading");
        // The level is set after Loading opens, and Loading then switches to Memory.
        Loading_General.loadingLevel = GAMES_LEVEL.Memory;
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Memory", 5));
        var touch = Object.FindObjectOfType<TouchableObjectController>();
        // Four rounds with 4, 6, 8 and 10 houses.
        foreach (int count in new[] { 4, 6, 8, 10 })
        {
            Memory_House[] houses = null;
            // The exact house count and an idle touch controller mark the start of a round.
            Assert.True(EngineHost.RunUntil(() => (houses = Object.FindObjectsOfType<Memory_House>()).Length == count && !touch.IsWait, 30));
            Assert.Equal(count, touch.List_objects.Count);
            // Each house has its own tooth.
            Assert.Equal(count, houses.Select(h => h.Script_Teeth_General).Distinct().Count());
            // Houses are grouped by skin type and sub-skin, and each group is a matching pair.
            var pairs = houses.GroupBy(h => (h.SkinInfo.skinType, h.SkinInfo.iSubSkin)).Select(g => g.ToArray()).ToList();
            // In the first round only, two houses from different pairs are opened. They show their
            // backs with sad teeth, and after a further 1.5 s both turn back to front.
            if (count == 4)
            {
                Memory_House a = pairs[0][0], b = pairs[1][0];
                Tap(a); Tap(b);
                EngineHost.Run(0.6f);
                Assert.All(new[] { a, b }, h => Assert.Equal(("home_back", Teeth_Skin_Emotion.EMOTION_TYPE.sad), (h.spriteHouse.TextureName, h.Script_Teeth_General.script_Teeth_Skin.CurrentEmotion)));
                EngineHost.Run(1.5f);
                Assert.All(new[] { a, b }, h => Assert.Equal("home_front", h.spriteHouse.TextureName));
            }
            foreach (Memory_House[] pair in pairs)
            {
                Tap(pair[0]);
                EngineHost.Run(0.6f);
                Tap(pair[1]);
                EngineHost.Run(0.6f);
                Assert.All(pair, h => Assert.Equal(("home_back", Teeth_Skin_Emotion.EMOTION_TYPE.happy), (h.spriteHouse.TextureName, h.Script_Teeth_General.script_Teeth_Skin.CurrentEmotion)));
            }
            // Unity's == makes destroyed houses equal null, so the round ends once every house of
            // it is gone.
            Assert.True(EngineHost.RunUntil(() => !houses.Any(h => h != null), 10));
        }
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 20));
        // With COUNT as the level, Loading goes on to the Menu.
        Assert.Equal(GAMES_LEVEL.COUNT, Loading_General.loadingLevel);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 5));
        Assert.Empty(EngineHost.Exceptions);
    }
}
